namespace Microsoft.NAV
{
    /// <summary>
    /// There are no comments for revenueRefundRegistrationSingle in the schema.
    /// </summary>
    /// <summary>
    /// The context does not contain an EntitySet for elements of type NAV.revenueRefundRegistrationSingle.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("revenueRefundRegistrationSingle")]
    public partial class RevenueRefundRegistrationSingle : Microsoft.OData.Client.DataServiceQuerySingle<RevenueRefundRegistration>
    {

        /// <summary>
        /// Initialize a new RevenueRefundRegistrationSingle object.
        /// </summary>
        public RevenueRefundRegistrationSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new RevenueRefundRegistrationSingle object.
        /// </summary>
        public RevenueRefundRegistrationSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new RevenueRefundRegistrationSingle object.
        /// </summary>
        public RevenueRefundRegistrationSingle(Microsoft.OData.Client.DataServiceQuerySingle<RevenueRefundRegistration> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for SolranexLocation in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("solranexLocation")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual SolranexLocationSingle SolranexLocation
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._SolranexLocation == null))
                {
                    this._SolranexLocation = new SolranexLocationSingle(this.Context, this.GetPath("solranexLocation"));
                }
                return this._SolranexLocation;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SolranexLocationSingle _SolranexLocation;

        /// <summary>
        /// There are no comments for RevenueRefundDetails in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("revenueRefundDetails")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<RevenueRefundDetail> RevenueRefundDetails
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._RevenueRefundDetails == null))
                {
                    this._RevenueRefundDetails = this.Context.CreateQuery<RevenueRefundDetail>(this.GetPath("revenueRefundDetails"));
                }
                return this._RevenueRefundDetails;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<RevenueRefundDetail> _RevenueRefundDetails;

        /// <summary>
        /// There are no comments for AppliedDocuments in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("appliedDocuments")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AppliedDocument> AppliedDocuments
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AppliedDocuments == null))
                {
                    this._AppliedDocuments = this.Context.CreateQuery<AppliedDocument>(this.GetPath("appliedDocuments"));
                }
                return this._AppliedDocuments;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AppliedDocument> _AppliedDocuments;
    }

    /// <summary>
    /// There are no comments for Microsoft.NAV.revenueRefundRegistration in the schema.
    /// </summary>
    /// <KeyProperties>
    /// IntegrationGUID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("integrationGUID")]
    [Microsoft.OData.Client.EntitySetAttribute("revenueRefundRegistrations")]
    [Microsoft.OData.Client.OriginalNameAttribute("revenueRefundRegistration")]
    public partial class RevenueRefundRegistration : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<RevenueRefundDetail> _RevenueRefundDetails = new Microsoft.OData.Client.DataServiceCollection<RevenueRefundDetail>(null, Microsoft.OData.Client.TrackingMode.None);

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<AppliedDocument> _AppliedDocuments = new Microsoft.OData.Client.DataServiceCollection<AppliedDocument>(null, Microsoft.OData.Client.TrackingMode.None);

        /// <summary>
        /// Create a new RevenueRefundRegistration object.
        /// </summary>
        /// <param name="integrationGUID">Initial value of integrationGUID.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static RevenueRefundRegistration CreateRevenueRefundRegistration(System.Guid integrationGUID)
        {
            return new RevenueRefundRegistration
            {
                IntegrationGUID = integrationGUID,
            };
        }

        /// <summary>
        /// There are no comments for IntegrationGUID in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("integrationGUID")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "IntegrationGUID is required.")]
        public virtual System.Guid IntegrationGUID
        {
            get
            {
                return this._IntegrationGUID;
            }
            set
            {
                this.OnIntegrationGUIDChanging(value);
                this._IntegrationGUID = value;
                this.OnIntegrationGUIDChanged();
                this.OnPropertyChanged("integrationGUID");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Guid _IntegrationGUID;
        partial void OnIntegrationGUIDChanging(System.Guid value);
        partial void OnIntegrationGUIDChanged();

        /// <summary>
        /// There are no comments for SystemGUID in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("systemGUID")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.Guid> SystemGUID
        {
            get
            {
                return this._SystemGUID;
            }
            set
            {
                this.OnSystemGUIDChanging(value);
                this._SystemGUID = value;
                this.OnSystemGUIDChanged();
                this.OnPropertyChanged("systemGUID");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.Guid> _SystemGUID;
        partial void OnSystemGUIDChanging(System.Nullable<System.Guid> value);
        partial void OnSystemGUIDChanged();

        /// <summary>
        /// There are no comments for PointOfSalesCode in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("pointOfSalesCode")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.StringLength(10, ErrorMessage = "PointOfSalesCode cannot be longer than 10 characters.")]
        public virtual string PointOfSalesCode
        {
            get
            {
                return this._PointOfSalesCode;
            }
            set
            {
                this.OnPointOfSalesCodeChanging(value);
                this._PointOfSalesCode = value;
                this.OnPointOfSalesCodeChanged();
                this.OnPropertyChanged("pointOfSalesCode");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PointOfSalesCode;
        partial void OnPointOfSalesCodeChanging(string value);
        partial void OnPointOfSalesCodeChanged();

        /// <summary>
        /// There are no comments for PostingDate in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("postingDate")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<Microsoft.OData.Edm.Date> PostingDate
        {
            get
            {
                return this._PostingDate;
            }
            set
            {
                this.OnPostingDateChanging(value);
                this._PostingDate = value;
                this.OnPostingDateChanged();
                this.OnPropertyChanged("postingDate");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<Microsoft.OData.Edm.Date> _PostingDate;
        partial void OnPostingDateChanging(System.Nullable<Microsoft.OData.Edm.Date> value);
        partial void OnPostingDateChanged();

        /// <summary>
        /// There are no comments for SolranexLocation in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("solranexLocation")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual SolranexLocation SolranexLocation
        {
            get
            {
                return this._SolranexLocation;
            }
            set
            {
                this.OnSolranexLocationChanging(value);
                this._SolranexLocation = value;
                this.OnSolranexLocationChanged();
                this.OnPropertyChanged("solranexLocation");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SolranexLocation _SolranexLocation;
        partial void OnSolranexLocationChanging(SolranexLocation value);
        partial void OnSolranexLocationChanged();

        /// <summary>
        /// There are no comments for RevenueRefundDetails in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("revenueRefundDetails")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceCollection<RevenueRefundDetail> RevenueRefundDetails
        {
            get
            {
                return this._RevenueRefundDetails;
            }
            set
            {
                this._RevenueRefundDetails = value;
                this.OnPropertyChanged("revenueRefundDetails");
            }
        }

        /// <summary>
        /// There are no comments for AppliedDocuments in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("appliedDocuments")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceCollection<AppliedDocument> AppliedDocuments
        {
            get
            {
                return this._AppliedDocuments;
            }
            set
            {
                this._AppliedDocuments = value;
                this.OnPropertyChanged("appliedDocuments");
            }
        }
        #region INotifyPropertyChanged Members

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        protected virtual void OnPropertyChanged(string property)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        #endregion
    }
}
