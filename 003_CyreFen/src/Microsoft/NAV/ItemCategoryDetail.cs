namespace Microsoft.NAV
{
    /// <summary>
    /// There are no comments for itemCategoryDetailSingle in the schema.
    /// </summary>
    /// <summary>
    /// The context does not contain an EntitySet for elements of type NAV.itemCategoryDetailSingle.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("itemCategoryDetailSingle")]
    public partial class ItemCategoryDetailSingle : Microsoft.OData.Client.DataServiceQuerySingle<ItemCategoryDetail>
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ItemCategoryDetailSingle _ItemCategoryDetail;

        /// <summary>
        /// Initialize a new ItemCategoryDetailSingle object.
        /// </summary>
        public ItemCategoryDetailSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new ItemCategoryDetailSingle object.
        /// </summary>
        public ItemCategoryDetailSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new ItemCategoryDetailSingle object.
        /// </summary>
        public ItemCategoryDetailSingle(Microsoft.OData.Client.DataServiceQuerySingle<ItemCategoryDetail> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for itemCategoryDetail in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("itemCategoryDetail")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ItemCategoryDetailSingle ItemCategoryDetail
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ItemCategoryDetail == null))
                {
                    this._ItemCategoryDetail = new ItemCategoryDetailSingle(this.Context, this.GetPath("itemCategoryDetail"));
                }
                return this._ItemCategoryDetail;
            }
        }
    }

    /// <summary>
    /// There are no comments for Microsoft.NAV.itemCategoryDetail in the schema.
    /// </summary>
    /// <KeyProperties>
    /// SystemGUID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("systemGUID")]
    [Microsoft.OData.Client.EntitySetAttribute("itemCategoryList")]
    [Microsoft.OData.Client.OriginalNameAttribute("itemCategoryDetail")]
    public partial class ItemCategoryDetail : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Create a new ItemCategoryDetail object.
        /// </summary>
        /// <param name="systemGUID">Initial value of systemGUID.</param>
        /// <param name="code">Initial value of code.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ItemCategoryDetail CreateItemCategoryDetail(System.Guid systemGUID, string code)
        {
            return new ItemCategoryDetail
            {
                SystemGUID = systemGUID,
                Code = code,
            };
        }

        /// <summary>
        /// There are no comments for SystemGUID in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("systemGUID")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "SystemGUID is required.")]
        public virtual System.Guid SystemGUID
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
        private System.Guid _SystemGUID;
        partial void OnSystemGUIDChanging(System.Guid value);
        partial void OnSystemGUIDChanged();

        /// <summary>
        /// There are no comments for Code in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("code")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.StringLength(20, ErrorMessage = "Code cannot be longer than 20 characters.")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "Code is required.")]
        public virtual string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                this.OnCodeChanging(value);
                this._Code = value;
                this.OnCodeChanged();
                this.OnPropertyChanged("code");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Code;
        partial void OnCodeChanging(string value);
        partial void OnCodeChanged();

        /// <summary>
        /// There are no comments for Description in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("description")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "Description cannot be longer than 100 characters.")]
        public virtual string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this.OnDescriptionChanging(value);
                this._Description = value;
                this.OnDescriptionChanged();
                this.OnPropertyChanged("description");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Description;
        partial void OnDescriptionChanging(string value);
        partial void OnDescriptionChanged();

        /// <summary>
        /// There are no comments for ParentCode in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("parentCode")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.StringLength(20, ErrorMessage = "ParentCode cannot be longer than 20 characters.")]
        public virtual string ParentCode
        {
            get
            {
                return this._ParentCode;
            }
            set
            {
                this.OnParentCodeChanging(value);
                this._ParentCode = value;
                this.OnParentCodeChanged();
                this.OnPropertyChanged("parentCode");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ParentCode;
        partial void OnParentCodeChanging(string value);
        partial void OnParentCodeChanged();

        /// <summary>
        /// There are no comments for LastModifiedDate in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("lastModifiedDate")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> LastModifiedDate
        {
            get
            {
                return this._LastModifiedDate;
            }
            set
            {
                this.OnLastModifiedDateChanging(value);
                this._LastModifiedDate = value;
                this.OnLastModifiedDateChanged();
                this.OnPropertyChanged("lastModifiedDate");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _LastModifiedDate;
        partial void OnLastModifiedDateChanging(System.Nullable<System.DateTimeOffset> value);
        partial void OnLastModifiedDateChanged();

        /// <summary>
        /// There are no comments for ItemCategoryDetail in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("itemCategoryDetail")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ItemCategoryDetail ItemCategoryDetail1
        {
            get
            {
                return this._ItemCategoryDetail1;
            }
            set
            {
                this.OnItemCategoryDetail1Changing(value);
                this._ItemCategoryDetail1 = value;
                this.OnItemCategoryDetail1Changed();
                this.OnPropertyChanged("itemCategoryDetail");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ItemCategoryDetail _ItemCategoryDetail1;
        partial void OnItemCategoryDetail1Changing(ItemCategoryDetail value);
        partial void OnItemCategoryDetail1Changed();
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
