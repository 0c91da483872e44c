namespace Microsoft.NAV
{
    /// <summary>
    /// There are no comments for salesPriceSingle in the schema.
    /// </summary>
    /// <summary>
    /// The context does not contain an EntitySet for elements of type NAV.salesPriceSingle.
    /// </summary>
    [Microsoft.OData.Client.OriginalNameAttribute("salesPriceSingle")]
    public partial class SalesPriceSingle : Microsoft.OData.Client.DataServiceQuerySingle<SalesPrice>
    {

        /// <summary>
        /// Initialize a new SalesPriceSingle object.
        /// </summary>
        public SalesPriceSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new SalesPriceSingle object.
        /// </summary>
        public SalesPriceSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new SalesPriceSingle object.
        /// </summary>
        public SalesPriceSingle(Microsoft.OData.Client.DataServiceQuerySingle<SalesPrice> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for SolranexItem in the schema.
        /// </summary>
        [Microsoft.OData.Client.OriginalNameAttribute("solranexItem")]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual SolranexItemSingle SolranexItem
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._SolranexItem == null))
                {
                    this._SolranexItem = new SolranexItemSingle(this.Context, this.GetPath("solranexItem"));
                }
                return this._SolranexItem;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SolranexItemSingle _SolranexItem;
    }

}
