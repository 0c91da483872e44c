namespace Microsoft.NAV
{
    [Microsoft.OData.Client.KeyAttribute("systemGUID")]
    [Microsoft.OData.Client.EntitySetAttribute("incomingTransferOrders")]
    [Microsoft.OData.Client.OriginalNameAttribute("incomingTransferOrder")]
    public class IncomingTransferOrder : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Guid _SystemGUID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _DocumentNo;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TransferFromCode;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TransferFromName;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TransferToCode;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TransferToName;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ShippingStatus;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Status;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.DateTime _creationDate;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SolranexLocation _SolranexLocation;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<IncomingTransferOrderLine> _IncomingTransferOrderLines = new Microsoft.OData.Client.DataServiceCollection<IncomingTransferOrderLine>(null, Microsoft.OData.Client.TrackingMode.None);
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ReceiptTransferOrder _ReceiptTransferOrder;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static IncomingTransferOrder CreateIncomingTransferOrder(System.Guid systemGUID)
        {
            IncomingTransferOrder incomingTransferOrder = new IncomingTransferOrder();
            incomingTransferOrder.SystemGUID = systemGUID;
            return incomingTransferOrder;
        }
        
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("documentNo")]
        [System.ComponentModel.DataAnnotations.StringLength(20, ErrorMessage="DocumentNo cannot be longer than 20 characters.")]
        public virtual string DocumentNo
        {
            get
            {
                return this._DocumentNo;
            }
            set
            {
                this._DocumentNo = value;
                this.OnPropertyChanged("documentNo");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("transferFromCode")]
        [System.ComponentModel.DataAnnotations.StringLength(10, ErrorMessage="TransferFromCode cannot be longer than 10 characters.")]
        public virtual string TransferFromCode
        {
            get
            {
                return this._TransferFromCode;
            }
            set
            {
                this._TransferFromCode = value;
                this.OnPropertyChanged("transferFromCode");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("transferFromName")]
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage="TransferFromName cannot be longer than 100 characters.")]
        public virtual string TransferFromName
        {
            get
            {
                return this._TransferFromName;
            }
            set
            {
                this._TransferFromName = value;
                this.OnPropertyChanged("transferFromName");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("transferToCode")]
        [System.ComponentModel.DataAnnotations.StringLength(10, ErrorMessage="TransferToCode cannot be longer than 10 characters.")]
        public virtual string TransferToCode
        {
            get
            {
                return this._TransferToCode;
            }
            set
            {
                this._TransferToCode = value;
                this.OnPropertyChanged("transferToCode");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("transferToName")]
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage="TransferToName cannot be longer than 100 characters.")]
        public virtual string TransferToName
        {
            get
            {
                return this._TransferToName;
            }
            set
            {
                this._TransferToName = value;
                this.OnPropertyChanged("transferToName");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("shippingStatus")]
        public virtual string ShippingStatus
        {
            get
            {
                return this._ShippingStatus;
            }
            set
            {
                this._ShippingStatus = value;
                this.OnPropertyChanged("shippingStatus");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("status")]
        public virtual string Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
                this.OnPropertyChanged("status");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("creationDate")]
        public virtual System.DateTime creationDate
        {
            get
            {
                return this._creationDate;
            }
            set
            {
                this._creationDate = value;
                this.OnPropertyChanged("creationDate");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("solranexLocation")]
        public virtual SolranexLocation SolranexLocation
        {
            get
            {
                return this._SolranexLocation;
            }
            set
            {
                this._SolranexLocation = value;
                this.OnPropertyChanged("solranexLocation");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("incomingTransferOrderLines")]
        public virtual Microsoft.OData.Client.DataServiceCollection<IncomingTransferOrderLine> IncomingTransferOrderLines
        {
            get
            {
                return this._IncomingTransferOrderLines;
            }
            set
            {
                this._IncomingTransferOrderLines = value;
                this.OnPropertyChanged("incomingTransferOrderLines");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("receiptTransferOrder")]
        public virtual ReceiptTransferOrder ReceiptTransferOrder
        {
            get
            {
                return this._ReceiptTransferOrder;
            }
            set
            {
                this._ReceiptTransferOrder = value;
                this.OnPropertyChanged("receiptTransferOrder");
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
}
