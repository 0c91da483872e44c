namespace Microsoft.NAV
{
    [Microsoft.OData.Client.OriginalNameAttribute("outcomingTransferOrderSingle")]
    public class OutcomingTransferOrderSingle : Microsoft.OData.Client.DataServiceQuerySingle<OutcomingTransferOrder>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SolranexLocationSingle _SolranexLocation;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private WarehouseReasonSingle _WarehouseReason;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<OutcomingTransferOrderLine> _OutcomingTransferOrderLines;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ShipmentTransferOrderSingle _ShipmentTransferOrder;
        
        public OutcomingTransferOrderSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        public OutcomingTransferOrderSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        public OutcomingTransferOrderSingle(Microsoft.OData.Client.DataServiceQuerySingle<OutcomingTransferOrder> query) : 
                base(query)
        {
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("warehouseReason")]
        public virtual WarehouseReasonSingle WarehouseReason
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._WarehouseReason == null))
                {
                    this._WarehouseReason = new WarehouseReasonSingle(this.Context, this.GetPath("warehouseReason"));
                }
                return this._WarehouseReason;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("outcomingTransferOrderLines")]
        public virtual Microsoft.OData.Client.DataServiceQuery<OutcomingTransferOrderLine> OutcomingTransferOrderLines
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._OutcomingTransferOrderLines == null))
                {
                    this._OutcomingTransferOrderLines = this.Context.CreateQuery<OutcomingTransferOrderLine>(this.GetPath("outcomingTransferOrderLines"));
                }
                return this._OutcomingTransferOrderLines;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("shipmentTransferOrder")]
        public virtual ShipmentTransferOrderSingle ShipmentTransferOrder
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ShipmentTransferOrder == null))
                {
                    this._ShipmentTransferOrder = new ShipmentTransferOrderSingle(this.Context, this.GetPath("shipmentTransferOrder"));
                }
                return this._ShipmentTransferOrder;
            }
        }
    }
}
