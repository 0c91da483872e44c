namespace Microsoft.NAV
{
    /// <summary>
    /// There are no comments for Microsoft.NAV.ItemAttributeValue in the schema.
    /// </summary>
    /// <KeyProperties>
    /// SystemGUID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("systemGUID")]
    [Microsoft.OData.Client.EntitySetAttribute("itemAttributeValues")]
    [Microsoft.OData.Client.OriginalNameAttribute("itemAttributeValue")]
    public partial class ItemAttributeValue : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Create a new ItemAttributeValue object.
        /// </summary>
        /// <param name="systemGUID">Initial value of systemGUID.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ItemAttributeValue CreateItemAttributeValue(System.Guid systemGUID)
        {
            return new ItemAttributeValue
            {
                SystemGUID = systemGUID,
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
        /// There are no comments for ValueID in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("valueID")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ValueID
        {
            get
            {
                return this._ValueID;
            }
            set
            {
                this.OnValueIDChanging(value);
                this._ValueID = value;
                this.OnValueIDChanged();
                this.OnPropertyChanged("valueID");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ValueID;
        partial void OnValueIDChanging(System.Nullable<int> value);
        partial void OnValueIDChanged();

        /// <summary>
        /// There are no comments for Value in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("value")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.StringLength(250, ErrorMessage = "Value cannot be longer than 250 characters.")]
        public virtual string Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                this.OnValueChanging(value);
                this._Value = value;
                this.OnValueChanged();
                this.OnPropertyChanged("value");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Value;
        partial void OnValueChanging(string value);
        partial void OnValueChanged();

        /// <summary>
        /// There are no comments for Blocked in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("blocked")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> Blocked
        {
            get
            {
                return this._Blocked;
            }
            set
            {
                this.OnBlockedChanging(value);
                this._Blocked = value;
                this.OnBlockedChanged();
                this.OnPropertyChanged("blocked");
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _Blocked;
        partial void OnBlockedChanging(System.Nullable<bool> value);
        partial void OnBlockedChanged();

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
