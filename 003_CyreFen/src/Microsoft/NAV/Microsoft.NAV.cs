namespace Microsoft.NAV
{
    /// <summary>
    /// There are no comments for entityMetadataSingle in the schema.
    /// </summary>
    /// <KeyProperties></KeyProperties>
    [Microsoft.OData.Client.OriginalNameAttribute("entityMetadataSingle")]
    public class EntityMetadataSingle : Microsoft.OData.Client.DataServiceQuerySingle<EntityMetadata>
    {
        public EntityMetadataSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        public EntityMetadataSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        public EntityMetadataSingle(Microsoft.OData.Client.DataServiceQuerySingle<EntityMetadata> query) : 
                base(query)
        {
        }
    }
    /// <summary>
    /// There are no comments for entityMetadata in the schema.
    /// </summary>
    /// <KeyProperties>
    /// entityName
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("entityName")]
    [Microsoft.OData.Client.EntitySetAttribute("entityDefinitions")]
    [Microsoft.OData.Client.OriginalNameAttribute("entityMetadata")]
    public class EntityMetadata : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="entityName">Initial value of entityName.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static EntityMetadata CreateEntityMetadata(string entityName)
        {
            EntityMetadata entityMetadata = new EntityMetadata();
            entityMetadata.EntityName = entityName;
            return entityMetadata;
        }
        /// <summary>
        /// There are no comments for Property entityName in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _EntityName;
        /// <summary>
        /// There are no comments for Property entityName in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("entityName")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="EntityName is required.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string EntityName
        {
            get
            {
                return _EntityName;
            }
            set
            {
                _EntityName = value;
                OnPropertyChanged("entityName");
            }
        }
        /// <summary>
        /// There are no comments for Property entitySetName in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _EntitySetName;
        /// <summary>
        /// There are no comments for Property entitySetName in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("entitySetName")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string EntitySetName
        {
            get
            {
                return _EntitySetName;
            }
            set
            {
                _EntitySetName = value;
                OnPropertyChanged("entitySetName");
            }
        }
        /// <summary>
        /// There are no comments for Property entityCaptions in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.ObservableCollection<EntityMetadataLabel> _EntityCaptions = new System.Collections.ObjectModel.ObservableCollection<EntityMetadataLabel>();
        /// <summary>
        /// There are no comments for Property entityCaptions in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("entityCaptions")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.ObservableCollection<EntityMetadataLabel> EntityCaptions
        {
            get
            {
                return _EntityCaptions;
            }
            set
            {
                _EntityCaptions = value;
                OnPropertyChanged("entityCaptions");
            }
        }
        /// <summary>
        /// There are no comments for Property entitySetCaptions in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.ObservableCollection<EntityMetadataLabel> _EntitySetCaptions = new System.Collections.ObjectModel.ObservableCollection<EntityMetadataLabel>();
        /// <summary>
        /// There are no comments for Property entitySetCaptions in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("entitySetCaptions")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.ObservableCollection<EntityMetadataLabel> EntitySetCaptions
        {
            get
            {
                return _EntitySetCaptions;
            }
            set
            {
                _EntitySetCaptions = value;
                OnPropertyChanged("entitySetCaptions");
            }
        }
        /// <summary>
        /// There are no comments for Property properties in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.ObservableCollection<EntityMetadataField> _Properties = new System.Collections.ObjectModel.ObservableCollection<EntityMetadataField>();
        /// <summary>
        /// There are no comments for Property properties in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("properties")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.ObservableCollection<EntityMetadataField> Properties
        {
            get
            {
                return _Properties;
            }
            set
            {
                _Properties = value;
                OnPropertyChanged("properties");
            }
        }
        /// <summary>
        /// There are no comments for Property actions in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.ObservableCollection<EntityMetadataAction> _Actions = new System.Collections.ObjectModel.ObservableCollection<EntityMetadataAction>();
        /// <summary>
        /// There are no comments for Property actions in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("actions")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.ObservableCollection<EntityMetadataAction> Actions
        {
            get
            {
                return _Actions;
            }
            set
            {
                _Actions = value;
                OnPropertyChanged("actions");
            }
        }
        /// <summary>
        /// There are no comments for Property enumMembers in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.ObservableCollection<EntityMetadataEnumMember> _EnumMembers = new System.Collections.ObjectModel.ObservableCollection<EntityMetadataEnumMember>();
        /// <summary>
        /// There are no comments for Property enumMembers in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("enumMembers")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.ObservableCollection<EntityMetadataEnumMember> EnumMembers
        {
            get
            {
                return _EnumMembers;
            }
            set
            {
                _EnumMembers = value;
                OnPropertyChanged("enumMembers");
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
    /// There are no comments for entityMetadataLabel in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("entityMetadataLabel")]
    public class EntityMetadataLabel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="languageCode">Initial value of languageCode.</param>
        /// <param name="caption">Initial value of caption.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static EntityMetadataLabel CreateEntityMetadataLabel(int languageCode, string caption)
        {
            EntityMetadataLabel entityMetadataLabel = new EntityMetadataLabel();
            entityMetadataLabel.LanguageCode = languageCode;
            entityMetadataLabel.Caption = caption;
            return entityMetadataLabel;
        }
        /// <summary>
        /// There are no comments for Property languageCode in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _LanguageCode;
        /// <summary>
        /// There are no comments for Property languageCode in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("languageCode")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="LanguageCode is required.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int LanguageCode
        {
            get
            {
                return _LanguageCode;
            }
            set
            {
                _LanguageCode = value;
                OnPropertyChanged("languageCode");
            }
        }
        /// <summary>
        /// There are no comments for Property caption in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Caption;
        /// <summary>
        /// There are no comments for Property caption in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("caption")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Caption is required.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Caption
        {
            get
            {
                return _Caption;
            }
            set
            {
                _Caption = value;
                OnPropertyChanged("caption");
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
    /// There are no comments for entityMetadataField in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("entityMetadataField")]
    public class EntityMetadataField : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="name">Initial value of name.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static EntityMetadataField CreateEntityMetadataField(string name)
        {
            EntityMetadataField entityMetadataField = new EntityMetadataField();
            entityMetadataField.Name = name;
            return entityMetadataField;
        }
        /// <summary>
        /// There are no comments for Property name in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;
        /// <summary>
        /// There are no comments for Property name in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("name")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Name is required.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                OnPropertyChanged("name");
            }
        }
        /// <summary>
        /// There are no comments for Property captions in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.ObservableCollection<EntityMetadataLabel> _Captions = new System.Collections.ObjectModel.ObservableCollection<EntityMetadataLabel>();
        /// <summary>
        /// There are no comments for Property captions in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("captions")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.ObservableCollection<EntityMetadataLabel> Captions
        {
            get
            {
                return _Captions;
            }
            set
            {
                _Captions = value;
                OnPropertyChanged("captions");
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
    /// There are no comments for entityMetadataAction in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("entityMetadataAction")]
    public class EntityMetadataAction : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="name">Initial value of name.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static EntityMetadataAction CreateEntityMetadataAction(string name)
        {
            EntityMetadataAction entityMetadataAction = new EntityMetadataAction();
            entityMetadataAction.Name = name;
            return entityMetadataAction;
        }
        /// <summary>
        /// There are no comments for Property name in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;
        /// <summary>
        /// There are no comments for Property name in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("name")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Name is required.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                OnPropertyChanged("name");
            }
        }
        /// <summary>
        /// There are no comments for Property captions in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.ObservableCollection<EntityMetadataLabel> _Captions = new System.Collections.ObjectModel.ObservableCollection<EntityMetadataLabel>();
        /// <summary>
        /// There are no comments for Property captions in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("captions")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.ObservableCollection<EntityMetadataLabel> Captions
        {
            get
            {
                return _Captions;
            }
            set
            {
                _Captions = value;
                OnPropertyChanged("captions");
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
    /// There are no comments for entityMetadataEnumMember in the schema.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("entityMetadataEnumMember")]
    public class EntityMetadataEnumMember : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="name">Initial value of name.</param>
        /// <param name="value">Initial value of value.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static EntityMetadataEnumMember CreateEntityMetadataEnumMember(string name, int value)
        {
            EntityMetadataEnumMember entityMetadataEnumMember = new EntityMetadataEnumMember();
            entityMetadataEnumMember.Name = name;
            entityMetadataEnumMember.Value = value;
            return entityMetadataEnumMember;
        }
        /// <summary>
        /// There are no comments for Property name in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;
        /// <summary>
        /// There are no comments for Property name in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("name")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Name is required.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                OnPropertyChanged("name");
            }
        }
        /// <summary>
        /// There are no comments for Property value in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _Value;
        /// <summary>
        /// There are no comments for Property value in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("value")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Value is required.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                OnPropertyChanged("value");
            }
        }
        /// <summary>
        /// There are no comments for Property captions in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.ObservableCollection<EntityMetadataLabel> _Captions = new System.Collections.ObjectModel.ObservableCollection<EntityMetadataLabel>();
        /// <summary>
        /// There are no comments for Property captions in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("captions")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.ObservableCollection<EntityMetadataLabel> Captions
        {
            get
            {
                return _Captions;
            }
            set
            {
                _Captions = value;
                OnPropertyChanged("captions");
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
    /// There are no comments for solranexItemSingle in the schema.
    /// </summary>
    /// <KeyProperties></KeyProperties>
    [Microsoft.OData.Client.OriginalNameAttribute("solranexItemSingle")]
    public class SolranexItemSingle : Microsoft.OData.Client.DataServiceQuerySingle<SolranexItem>
    {
        /// <summary>
        /// There are no comments for solranexBrand in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SolranexBrandSingle _SolranexBrand;
        /// <summary>
        /// There are no comments for itemCategoryDetail in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ItemCategoryDetailSingle _ItemCategoryDetail;
        /// <summary>
        /// There are no comments for itemAttributes in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<ItemAttribute> _ItemAttributes;
        /// <summary>
        /// There are no comments for itemBarcodes in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<ItemBarcode> _ItemBarcodes;
        /// <summary>
        /// There are no comments for itemVatReasons in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<ItemVatReason> _ItemVatReasons;
        public SolranexItemSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        public SolranexItemSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        public SolranexItemSingle(Microsoft.OData.Client.DataServiceQuerySingle<SolranexItem> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for solranexBrand in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("solranexBrand")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual SolranexBrandSingle SolranexBrand
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._SolranexBrand == null))
                {
                    this._SolranexBrand = new SolranexBrandSingle(this.Context, this.GetPath("solranexBrand"));
                }
                return this._SolranexBrand;
            }
        }
        /// <summary>
        /// There are no comments for itemCategoryDetail in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("itemCategoryDetail")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        /// <summary>
        /// There are no comments for itemAttributes in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("itemAttributes")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<ItemAttribute> ItemAttributes
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ItemAttributes == null))
                {
                    this._ItemAttributes = this.Context.CreateQuery<ItemAttribute>(this.GetPath("itemAttributes"));
                }
                return this._ItemAttributes;
            }
        }
        /// <summary>
        /// There are no comments for itemBarcodes in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("itemBarcodes")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<ItemBarcode> ItemBarcodes
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ItemBarcodes == null))
                {
                    this._ItemBarcodes = this.Context.CreateQuery<ItemBarcode>(this.GetPath("itemBarcodes"));
                }
                return this._ItemBarcodes;
            }
        }
        /// <summary>
        /// There are no comments for itemVatReasons in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("itemVatReasons")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<ItemVatReason> ItemVatReasons
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ItemVatReasons == null))
                {
                    this._ItemVatReasons = this.Context.CreateQuery<ItemVatReason>(this.GetPath("itemVatReasons"));
                }
                return this._ItemVatReasons;
            }
        }
    }
}
