namespace Microsoft.NAV
{
    [Microsoft.OData.Client.KeyAttribute("systemGUID")]
    [Microsoft.OData.Client.EntitySetAttribute("receiptTransferOrders")]
    [Microsoft.OData.Client.OriginalNameAttribute("receiptTransferOrder")]
    public class ReceiptTransferOrder : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Guid _SystemGUID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _PointOfSalesCode;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<Microsoft.OData.Edm.Date> _ReceiptDate;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private IncomingTransferOrder _IncomingTransferOrder;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SolranexLocation _SolranexLocation;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ReceiptTransferOrder CreateReceiptTransferOrder(System.Guid systemGUID)
        {
            ReceiptTransferOrder receiptTransferOrder = new ReceiptTransferOrder();
            receiptTransferOrder.SystemGUID = systemGUID;
            return receiptTransferOrder;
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
        [Microsoft.OData.Client.OriginalNameAttribute("pointOfSalesCode")]
        [System.ComponentModel.DataAnnotations.StringLength(10, ErrorMessage="PointOfSalesCode cannot be longer than 10 characters.")]
        public virtual string PointOfSalesCode
        {
            get
            {
                return this._PointOfSalesCode;
            }
            set
            {
                this._PointOfSalesCode = value;
                this.OnPropertyChanged("pointOfSalesCode");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("receiptDate")]
        public virtual System.Nullable<Microsoft.OData.Edm.Date> ReceiptDate
        {
            get
            {
                return this._ReceiptDate;
            }
            set
            {
                this._ReceiptDate = value;
                this.OnPropertyChanged("receiptDate");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("incomingTransferOrder")]
        public virtual IncomingTransferOrder IncomingTransferOrder
        {
            get
            {
                return this._IncomingTransferOrder;
            }
            set
            {
                this._IncomingTransferOrder = value;
                this.OnPropertyChanged("incomingTransferOrder");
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
