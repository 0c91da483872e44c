namespace Microsoft.NAV
{
    [Microsoft.OData.Client.KeyAttribute("systemGUID")]
    [Microsoft.OData.Client.EntitySetAttribute("incomingTransferOrderLines")]
    [Microsoft.OData.Client.OriginalNameAttribute("incomingTransferOrderLine")]
    public class IncomingTransferOrderLine : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Guid _SystemGUID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _LineNo;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ItemNo;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _UnitOfMeasure;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _Quantity;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _ShippedQuantity;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<decimal> _QuantityToReceive;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<Microsoft.OData.Edm.Date> _ShipmentDate;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SolranexItem _SolranexItem;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static IncomingTransferOrderLine CreateIncomingTransferOrderLine(System.Guid systemGUID)
        {
            IncomingTransferOrderLine incomingTransferOrderLine = new IncomingTransferOrderLine();
            incomingTransferOrderLine.SystemGUID = systemGUID;
            return incomingTransferOrderLine;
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
        [Microsoft.OData.Client.OriginalNameAttribute("lineNo")]
        public virtual System.Nullable<int> LineNo
        {
            get
            {
                return this._LineNo;
            }
            set
            {
                this._LineNo = value;
                this.OnPropertyChanged("lineNo");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("itemNo")]
        [System.ComponentModel.DataAnnotations.StringLength(20, ErrorMessage="ItemNo cannot be longer than 20 characters.")]
        public virtual string ItemNo
        {
            get
            {
                return this._ItemNo;
            }
            set
            {
                this._ItemNo = value;
                this.OnPropertyChanged("itemNo");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("unitOfMeasure")]
        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage="UnitOfMeasure cannot be longer than 50 characters.")]
        public virtual string UnitOfMeasure
        {
            get
            {
                return this._UnitOfMeasure;
            }
            set
            {
                this._UnitOfMeasure = value;
                this.OnPropertyChanged("unitOfMeasure");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("quantity")]
        public virtual System.Nullable<decimal> Quantity
        {
            get
            {
                return this._Quantity;
            }
            set
            {
                this._Quantity = value;
                this.OnPropertyChanged("quantity");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("shippedQuantity")]
        public virtual System.Nullable<decimal> ShippedQuantity
        {
            get
            {
                return this._ShippedQuantity;
            }
            set
            {
                this._ShippedQuantity = value;
                this.OnPropertyChanged("shippedQuantity");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("quantityToReceive")]
        public virtual System.Nullable<decimal> QuantityToReceive
        {
            get
            {
                return this._QuantityToReceive;
            }
            set
            {
                this._QuantityToReceive = value;
                this.OnPropertyChanged("quantityToReceive");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("shipmentDate")]
        public virtual System.Nullable<Microsoft.OData.Edm.Date> ShipmentDate
        {
            get
            {
                return this._ShipmentDate;
            }
            set
            {
                this._ShipmentDate = value;
                this.OnPropertyChanged("shipmentDate");
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Microsoft.OData.Client.OriginalNameAttribute("solranexItem")]
        public virtual SolranexItem SolranexItem
        {
            get
            {
                return this._SolranexItem;
            }
            set
            {
                this._SolranexItem = value;
                this.OnPropertyChanged("solranexItem");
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
