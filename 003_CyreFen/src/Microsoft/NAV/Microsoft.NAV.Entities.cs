namespace Microsoft.NAV
{
    /// <summary>
    /// There are no comments for salesDocumentLine in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("integrationGUID")]
    [Microsoft.OData.Client.EntitySetAttribute("salesDocumentLines")]
    [Microsoft.OData.Client.OriginalNameAttribute("salesDocumentLine")]
    public class SalesDocumentLine : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Guid _IntegrationGUID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.Guid> _SystemGUID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.Guid> _SalesDocumentGUID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _LineNo;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Type;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AccountNo;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Description;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _Quantity;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _UnitPrice;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _LineDiscountPercentage;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _UnitDiscount;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _VatReasonCode;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _Amount;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _AmountIncludingVat;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SalesDocumentHeader _SalesDocumentHeader;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ItemVatReason _ItemVatReason;
        
        /// <summary>
        /// Create a new salesDocumentLine object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static SalesDocumentLine CreateSalesDocumentLine(System.Guid integrationGUID)
        {
            SalesDocumentLine salesDocumentLine = new SalesDocumentLine();
            salesDocumentLine.IntegrationGUID = integrationGUID;
            return salesDocumentLine;
        }
        /// <summary>
        /// There are no comments for Property integrationGUID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("integrationGUID")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="IntegrationGUID is required.")]
        public virtual System.Guid IntegrationGUID
        {
            get
            {
                return this._IntegrationGUID;
            }
            set
            {
                this._IntegrationGUID = value;
                this.OnPropertyChanged("integrationGUID");
            }
        }
        /// <summary>
        /// There are no comments for Property systemGUID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("systemGUID")]
        public virtual System.Nullable<System.Guid> SystemGUID
        {
            get
            {
                return this._SystemGUID;
            }
            set
            {
                this._SystemGUID = value;
                this.OnPropertyChanged("systemGUID");
            }
        }
        /// <summary>
        /// There are no comments for Property salesDocumentGUID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("salesDocumentGUID")]
        public virtual System.Nullable<System.Guid> SalesDocumentGUID
        {
            get
            {
                return this._SalesDocumentGUID;
            }
            set
            {
                this._SalesDocumentGUID = value;
                this.OnPropertyChanged("salesDocumentGUID");
            }
        }
        /// <summary>
        /// There are no comments for Property lineNo in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("lineNo")]
        public virtual System.Nullable<int> LineNo
        {
            get
            {
                return this._LineNo;
            }
            set
            {
                this._LineNo = value;
                this.OnPropertyChanged("lineNo");
            }
        }
        /// <summary>
        /// There are no comments for Property type in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("type")]
        public virtual System.Nullable<int> Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                this._Type = value;
                this.OnPropertyChanged("type");
            }
        }
        /// <summary>
        /// There are no comments for Property accountNo in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("accountNo")]
        [System.ComponentModel.DataAnnotations.StringLength(20, ErrorMessage="AccountNo cannot be longer than 20 characters.")]
        public virtual string AccountNo
        {
            get
            {
                return this._AccountNo;
            }
            set
            {
                this._AccountNo = value;
                this.OnPropertyChanged("accountNo");
            }
        }
        /// <summary>
        /// There are no comments for Property description in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("description")]
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage="Description cannot be longer than 100 characters.")]
        public virtual string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
                this.OnPropertyChanged("description");
            }
        }
        /// <summary>
        /// There are no comments for Property quantity in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("quantity")]
        public virtual System.Nullable<decimal> Quantity
        {
            get
            {
                return this._Quantity;
            }
            set
            {
                this._Quantity = value;
                this.OnPropertyChanged("quantity");
            }
        }
        /// <summary>
        /// There are no comments for Property unitPrice in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("unitPrice")]
        public virtual System.Nullable<decimal> UnitPrice
        {
            get
            {
                return this._UnitPrice;
            }
            set
            {
                this._UnitPrice = value;
                this.OnPropertyChanged("unitPrice");
            }
        }
        /// <summary>
        /// There are no comments for Property lineDiscountPercentage in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("lineDiscountPercentage")]
        public virtual System.Nullable<decimal> LineDiscountPercentage
        {
            get
            {
                return this._LineDiscountPercentage;
            }
            set
            {
                this._LineDiscountPercentage = value;
                this.OnPropertyChanged("lineDiscountPercentage");
            }
        }
        /// <summary>
        /// There are no comments for Property unitDiscount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("unitDiscount")]
        public virtual System.Nullable<decimal> UnitDiscount
        {
            get
            {
                return this._UnitDiscount;
            }
            set
            {
                this._UnitDiscount = value;
                this.OnPropertyChanged("unitDiscount");
            }
        }
        /// <summary>
        /// There are no comments for Property vatReasonCode in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("vatReasonCode")]
        [System.ComponentModel.DataAnnotations.StringLength(10, ErrorMessage="VatReasonCode cannot be longer than 10 characters.")]
        public virtual string VatReasonCode
        {
            get
            {
                return this._VatReasonCode;
            }
            set
            {
                this._VatReasonCode = value;
                this.OnPropertyChanged("vatReasonCode");
            }
        }
        /// <summary>
        /// There are no comments for Property amount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("amount")]
        public virtual System.Nullable<decimal> Amount
        {
            get
            {
                return this._Amount;
            }
            set
            {
                this._Amount = value;
                this.OnPropertyChanged("amount");
            }
        }
        /// <summary>
        /// There are no comments for Property amountIncludingVat in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("amountIncludingVat")]
        public virtual System.Nullable<decimal> AmountIncludingVat
        {
            get
            {
                return this._AmountIncludingVat;
            }
            set
            {
                this._AmountIncludingVat = value;
                this.OnPropertyChanged("amountIncludingVat");
            }
        }
        /// <summary>
        /// There are no comments for Property salesDocumentHeader in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("salesDocumentHeader")]
        public virtual SalesDocumentHeader SalesDocumentHeader
        {
            get
            {
                return this._SalesDocumentHeader;
            }
            set
            {
                this._SalesDocumentHeader = value;
                this.OnPropertyChanged("salesDocumentHeader");
            }
        }
        /// <summary>
        /// There are no comments for Property itemVatReason in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("itemVatReason")]
        public virtual ItemVatReason ItemVatReason
        {
            get
            {
                return this._ItemVatReason;
            }
            set
            {
                this._ItemVatReason = value;
                this.OnPropertyChanged("itemVatReason");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }
    /// <summary>
    /// There are no comments for appliedDocumentSingle.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("appliedDocumentSingle")]
    public class AppliedDocumentSingle : Microsoft.OData.Client.DataServiceQuerySingle<AppliedDocument>
    {
        public AppliedDocumentSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        public AppliedDocumentSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        public AppliedDocumentSingle(Microsoft.OData.Client.DataServiceQuerySingle<AppliedDocument> query) : 
                base(query)
        {
        }
    }
    /// <summary>
    /// There are no comments for appliedDocument in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("systemGUID")]
    [Microsoft.OData.Client.EntitySetAttribute("appliedDocuments")]
    [Microsoft.OData.Client.OriginalNameAttribute("appliedDocument")]
    public class AppliedDocument : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Guid _SystemGUID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AppliedDocType;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.Guid> _AppliedSalesDocumentGUID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.Guid> _AppliedIntegrationGUID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _AppliedAmount;
        
        /// <summary>
        /// Create a new appliedDocument object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AppliedDocument CreateAppliedDocument(System.Guid systemGUID)
        {
            AppliedDocument appliedDocument = new AppliedDocument();
            appliedDocument.SystemGUID = systemGUID;
            return appliedDocument;
        }
        /// <summary>
        /// There are no comments for Property systemGUID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("systemGUID")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="SystemGUID is required.")]
        public virtual System.Guid SystemGUID
        {
            get
            {
                return this._SystemGUID;
            }
            set
            {
                this._SystemGUID = value;
                this.OnPropertyChanged("systemGUID");
            }
        }
        /// <summary>
        /// There are no comments for Property appliedDocType in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("appliedDocType")]
        public virtual System.Nullable<int> AppliedDocType
        {
            get
            {
                return this._AppliedDocType;
            }
            set
            {
                this._AppliedDocType = value;
                this.OnPropertyChanged("appliedDocType");
            }
        }
        /// <summary>
        /// There are no comments for Property appliedSalesDocumentGUID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("appliedSalesDocumentGUID")]
        public virtual System.Nullable<System.Guid> AppliedSalesDocumentGUID
        {
            get
            {
                return this._AppliedSalesDocumentGUID;
            }
            set
            {
                this._AppliedSalesDocumentGUID = value;
                this.OnPropertyChanged("appliedSalesDocumentGUID");
            }
        }
        /// <summary>
        /// There are no comments for Property appliedIntegrationGUID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("appliedIntegrationGUID")]
        public virtual System.Nullable<System.Guid> AppliedIntegrationGUID
        {
            get
            {
                return this._AppliedIntegrationGUID;
            }
            set
            {
                this._AppliedIntegrationGUID = value;
                this.OnPropertyChanged("appliedIntegrationGUID");
            }
        }
        /// <summary>
        /// There are no comments for Property appliedAmount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("appliedAmount")]
        public virtual System.Nullable<decimal> AppliedAmount
        {
            get
            {
                return this._AppliedAmount;
            }
            set
            {
                this._AppliedAmount = value;
                this.OnPropertyChanged("appliedAmount");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }
    /// <summary>
    /// There are no comments for revenueRefundDetailSingle.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("revenueRefundDetailSingle")]
    public class RevenueRefundDetailSingle : Microsoft.OData.Client.DataServiceQuerySingle<RevenueRefundDetail>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private GeneralLedgerReasonSingle _GeneralLedgerReason;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private CustomerSingle _Customer;
        
        public RevenueRefundDetailSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        public RevenueRefundDetailSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        public RevenueRefundDetailSingle(Microsoft.OData.Client.DataServiceQuerySingle<RevenueRefundDetail> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for generalLedgerReason in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("generalLedgerReason")]
        public virtual GeneralLedgerReasonSingle GeneralLedgerReason
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._GeneralLedgerReason == null))
                {
                    this._GeneralLedgerReason = new GeneralLedgerReasonSingle(this.Context, this.GetPath("generalLedgerReason"));
                }
                return this._GeneralLedgerReason;
            }
        }
        /// <summary>
        /// There are no comments for customer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("customer")]
        public virtual CustomerSingle Customer
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Customer == null))
                {
                    this._Customer = new CustomerSingle(this.Context, this.GetPath("customer"));
                }
                return this._Customer;
            }
        }
    }
    /// <summary>
    /// There are no comments for revenueRefundDetail in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("integrationGUID")]
    [Microsoft.OData.Client.EntitySetAttribute("revenueRefundDetails")]
    [Microsoft.OData.Client.OriginalNameAttribute("revenueRefundDetail")]
    public class RevenueRefundDetail : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Guid _IntegrationGUID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.Guid> _SystemGUID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _GeneralLedgerReasonCode;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Description;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _Amount;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.Guid> _CustomerGUID;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private GeneralLedgerReason _GeneralLedgerReason;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Customer _Customer;
        
        /// <summary>
        /// Create a new revenueRefundDetail object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static RevenueRefundDetail CreateRevenueRefundDetail(System.Guid integrationGUID)
        {
            RevenueRefundDetail revenueRefundDetail = new RevenueRefundDetail();
            revenueRefundDetail.IntegrationGUID = integrationGUID;
            return revenueRefundDetail;
        }
        /// <summary>
        /// There are no comments for Property integrationGUID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("integrationGUID")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="IntegrationGUID is required.")]
        public virtual System.Guid IntegrationGUID
        {
            get
            {
                return this._IntegrationGUID;
            }
            set
            {
                this._IntegrationGUID = value;
                this.OnPropertyChanged("integrationGUID");
            }
        }
        /// <summary>
        /// There are no comments for Property systemGUID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("systemGUID")]
        public virtual System.Nullable<System.Guid> SystemGUID
        {
            get
            {
                return this._SystemGUID;
            }
            set
            {
                this._SystemGUID = value;
                this.OnPropertyChanged("systemGUID");
            }
        }
        /// <summary>
        /// There are no comments for Property generalLedgerReasonCode in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("generalLedgerReasonCode")]
        [System.ComponentModel.DataAnnotations.StringLength(10, ErrorMessage="GeneralLedgerReasonCode cannot be longer than 10 characters.")]
        public virtual string GeneralLedgerReasonCode
        {
            get
            {
                return this._GeneralLedgerReasonCode;
            }
            set
            {
                this._GeneralLedgerReasonCode = value;
                this.OnPropertyChanged("generalLedgerReasonCode");
            }
        }
        /// <summary>
        /// There are no comments for Property description in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("description")]
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage="Description cannot be longer than 100 characters.")]
        public virtual string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
                this.OnPropertyChanged("description");
            }
        }
        /// <summary>
        /// There are no comments for Property amount in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("amount")]
        public virtual System.Nullable<decimal> Amount
        {
            get
            {
                return this._Amount;
            }
            set
            {
                this._Amount = value;
                this.OnPropertyChanged("amount");
            }
        }
        /// <summary>
        /// There are no comments for Property customerGUID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("customerGUID")]
        public virtual System.Nullable<System.Guid> CustomerGUID
        {
            get
            {
                return this._CustomerGUID;
            }
            set
            {
                this._CustomerGUID = value;
                this.OnPropertyChanged("customerGUID");
            }
        }
        /// <summary>
        /// There are no comments for Property generalLedgerReason in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("generalLedgerReason")]
        public virtual GeneralLedgerReason GeneralLedgerReason
        {
            get
            {
                return this._GeneralLedgerReason;
            }
            set
            {
                this._GeneralLedgerReason = value;
                this.OnPropertyChanged("generalLedgerReason");
            }
        }
        /// <summary>
        /// There are no comments for Property customer in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("customer")]
        public virtual Customer Customer
        {
            get
            {
                return this._Customer;
            }
            set
            {
                this._Customer = value;
                this.OnPropertyChanged("customer");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }
    /// <summary>
    /// There are no comments for feesDetailSingle.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("feesDetailSingle")]
    public class FeesDetailSingle : Microsoft.OData.Client.DataServiceQuerySingle<FeesDetail>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private GeneralLedgerReasonSingle _GeneralLedgerReason;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ItemVatReasonSingle _ItemVatReason;
        
        public FeesDetailSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        public FeesDetailSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        public FeesDetailSingle(Microsoft.OData.Client.DataServiceQuerySingle<FeesDetail> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for generalLedgerReason in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("generalLedgerReason")]
        public virtual GeneralLedgerReasonSingle GeneralLedgerReason
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._GeneralLedgerReason == null))
                {
                    this._GeneralLedgerReason = new GeneralLedgerReasonSingle(this.Context, this.GetPath("generalLedgerReason"));
                }
                return this._GeneralLedgerReason;
            }
        }
        /// <summary>
        /// There are no comments for itemVatReason in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("itemVatReason")]
        public virtual ItemVatReasonSingle ItemVatReason
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ItemVatReason == null))
                {
                    this._ItemVatReason = new ItemVatReasonSingle(this.Context, this.GetPath("itemVatReason"));
                }
                return this._ItemVatReason;
            }
        }
    }
}
