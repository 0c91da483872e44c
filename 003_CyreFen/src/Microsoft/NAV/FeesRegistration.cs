namespace Microsoft.NAV
{
    /// <summary>
    /// There are no comments for feesRegistrationSingle in the schema.
    /// </summary>
    /// <summary>
    /// The context does not contain an EntitySet for elements of type NAV.feesRegistrationSingle.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("feesRegistrationSingle")]
    public partial class FeesRegistrationSingle : Microsoft.OData.Client.DataServiceQuerySingle<FeesRegistration>
    {

        /// <summary>
        /// Initialize a new FeesRegistrationSingle object.
        /// </summary>
        public FeesRegistrationSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new FeesRegistrationSingle object.
        /// </summary>
        public FeesRegistrationSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new FeesRegistrationSingle object.
        /// </summary>
        public FeesRegistrationSingle(Microsoft.OData.Client.DataServiceQuerySingle<FeesRegistration> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for FeesDetails in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("feesDetails")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FeesDetail> FeesDetails
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FeesDetails == null))
                {
                    this._FeesDetails = this.Context.CreateQuery<FeesDetail>(this.GetPath("feesDetails"));
                }
                return this._FeesDetails;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<FeesDetail> _FeesDetails;
    }

    /// <summary>
    /// There are no comments for Microsoft.NAV.feesRegistration in the schema.
    /// </summary>
    /// <KeyProperties>
    /// IntegrationGUID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("integrationGUID")]
    [Microsoft.OData.Client.EntitySetAttribute("feesRegistrations")]
    [Microsoft.OData.Client.OriginalNameAttribute("feesRegistration")]
    public partial class FeesRegistration : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceCollection<FeesDetail> _FeesDetails = new Microsoft.OData.Client.DataServiceCollection<FeesDetail>(null, Microsoft.OData.Client.TrackingMode.None);

        /// <summary>
        /// Create a new FeesRegistration object.
        /// </summary>
        /// <param name="integrationGUID">Initial value of integrationGUID.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static FeesRegistration CreateFeesRegistration(System.Guid integrationGUID)
        {
            return new FeesRegistration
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
        /// There are no comments for FeesDetails in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("feesDetails")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceCollection<FeesDetail> FeesDetails
        {
            get
            {
                return this._FeesDetails;
            }
            set
            {
                this._FeesDetails = value;
                this.OnPropertyChanged("feesDetails");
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
