namespace Microsoft.NAV
{
    [Microsoft.OData.Client.OriginalNameAttribute("receiptTransferOrderSingle")]
    public class ReceiptTransferOrderSingle : Microsoft.OData.Client.DataServiceQuerySingle<ReceiptTransferOrder>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private IncomingTransferOrderSingle _IncomingTransferOrder;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SolranexLocationSingle _SolranexLocation;
        
        public ReceiptTransferOrderSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        public ReceiptTransferOrderSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        public ReceiptTransferOrderSingle(Microsoft.OData.Client.DataServiceQuerySingle<ReceiptTransferOrder> query) : 
                base(query)
        {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("incomingTransferOrder")]
        public virtual IncomingTransferOrderSingle IncomingTransferOrder
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._IncomingTransferOrder == null))
                {
                    this._IncomingTransferOrder = new IncomingTransferOrderSingle(this.Context, this.GetPath("incomingTransferOrder"));
                }
                return this._IncomingTransferOrder;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("solranexLocation")]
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
    }
}
