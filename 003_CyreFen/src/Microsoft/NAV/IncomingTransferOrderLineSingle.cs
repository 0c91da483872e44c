namespace Microsoft.NAV
{
    [Microsoft.OData.Client.OriginalNameAttribute("incomingTransferOrderLineSingle")]
    public class IncomingTransferOrderLineSingle : Microsoft.OData.Client.DataServiceQuerySingle<IncomingTransferOrderLine>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SolranexItemSingle _SolranexItem;
        
        public IncomingTransferOrderLineSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        public IncomingTransferOrderLineSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        public IncomingTransferOrderLineSingle(Microsoft.OData.Client.DataServiceQuerySingle<IncomingTransferOrderLine> query) : 
                base(query)
        {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("solranexItem")]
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
    }
}
