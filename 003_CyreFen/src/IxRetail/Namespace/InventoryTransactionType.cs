namespace IxRetail.Namespace
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.DataAnnotations;
    using System.Xml.Serialization;
    using System.Collections.ObjectModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("InventoryTransactionType", Namespace = "http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class InventoryTransactionType {
        
        [System.Xml.Serialization.XmlElementAttribute("ShippingDefectiveReturn")]
        public InventoryMovementType ShippingDefectiveReturn {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ReturnToVendor")]
        public InventoryMovementType ReturnToVendor {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CountID")]
        public string CountId {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CountType")]
        public string CountType {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CountStatus")]
        public string CountStatus {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DocumentID")]
        public string DocumentId {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DocumentType")]
        public string DocumentType {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ReceivingOrder")]
        public InventoryMovementType ReceivingOrder {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ReceivingReplenishment")]
        public InventoryMovementType ReceivingReplenishment {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ReceivingSpecialOrder")]
        public InventoryMovementType ReceivingSpecialOrder {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ReceivingWorkOrder")]
        public InventoryMovementType ReceivingWorkOrder {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ShippingOrder")]
        public InventoryMovementType ShippingOrder {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ShippingSale")]
        public InventoryMovementType ShippingSale {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ShippingWorkOrder")]
        public InventoryMovementType ShippingWorkOrder {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InventoryCount")]
        public InventoryCountType InventoryCount {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ReceiveInventory")]
        public InventoryMovementType ReceiveInventory {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ReplenishmentOrder")]
        public ReplenishmentOrderType ReplenishmentOrder {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TransferOut")]
        public InventoryMovementType TransferOut {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemTransfer")]
        public InventoryMovementType ItemTransfer {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ReasonCode")]
        public string ReasonCode {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemCount")]
        public System.Collections.ObjectModel.Collection<ItemCountType> ItemCount {
            get {
                return _itemCount;
            }
            private set {
                _itemCount = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ItemCountSpecified {
            get {
                return (this.ItemCount.Count != 0);
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("Version")]
        public decimal Version {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VersionSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<ItemCountType> _itemCount;
        
        public InventoryTransactionType()
        {
            this._itemCount = new System.Collections.ObjectModel.Collection<ItemCountType>();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("InventoryMovementType", Namespace = "http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class InventoryMovementType {
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("DocumentStatus")]
        public string DocumentStatus {
            get;
            set;
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("DocumentID")]
        public string DocumentId {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RetailStoreID")]
        public string RetailStoreId {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OriginatorID")]
        public string OriginatorId {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OriginatorName")]
        public string OriginatorName {
            get;
            set;
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("DocumentTypeDescription")]
        public string DocumentTypeDescription {
            get;
            set;
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("DocumentType")]
        public string DocumentType {
            get;
            set;
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("DocumentSubType")]
        public string DocumentSubType {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RecordCreationType")]
        public string RecordCreationType {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CreationTimestamp")]
        public string CreationTimestamp {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ExpectedDeliveryDate")]
        public string ExpectedDeliveryDate {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CompletionTimestamp")]
        public string CompletionTimestamp {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LastActivityTimestamp")]
        public string LastActivityTimestamp {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Note")]
        public System.Collections.ObjectModel.Collection<NoteType> Note {
            get {
                return _note;
            }
            private set {
                _note = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NoteSpecified {
            get {
                return (this.Note.Count != 0);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<NoteType> _note;
        
        public InventoryMovementType()
        {
            this._note = new System.Collections.ObjectModel.Collection<NoteType>();
            this._shipment = new System.Collections.ObjectModel.Collection<ShipmentType>();
            this._carton = new System.Collections.ObjectModel.Collection<CartonType>();
            this._lineItem = new System.Collections.ObjectModel.Collection<LineItemType>();
            this._itemTransferLine = new System.Collections.ObjectModel.Collection<ItemTransferLineType>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Shipment")]
        public System.Collections.ObjectModel.Collection<ShipmentType> Shipment {
            get {
                return _shipment;
            }
            private set {
                _shipment = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShipmentSpecified {
            get {
                return (this.Shipment.Count != 0);
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Carton")]
        public System.Collections.ObjectModel.Collection<CartonType> Carton {
            get {
                return _carton;
            }
            private set {
                _carton = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CartonSpecified {
            get {
                return (this.Carton.Count != 0);
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public string StatusCode {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LineItem")]
        public System.Collections.ObjectModel.Collection<LineItemType> LineItem {
            get {
                return _lineItem;
            }
            private set {
                _lineItem = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineItemSpecified {
            get {
                return (this.LineItem.Count != 0);
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemTransferLine")]
        public System.Collections.ObjectModel.Collection<ItemTransferLineType> ItemTransferLine {
            get {
                return _itemTransferLine;
            }
            private set {
                _itemTransferLine = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ItemTransferLineSpecified {
            get {
                return (this.ItemTransferLine.Count != 0);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<ShipmentType> _shipment;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<CartonType> _carton;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<LineItemType> _lineItem;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<ItemTransferLineType> _itemTransferLine;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("NoteType", Namespace = "http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class NoteType {
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("NoteID")]
        public string NoteId {
            get;
            set;
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("CreatorPartyID")]
        public string CreatorPartyId {
            get;
            set;
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("CreationTimestamp")]
        public string CreationTimestamp {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("NoteText")]
        public string NoteText {
            get;
            set;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("ShipmentType", Namespace = "http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class ShipmentType {
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("ShipmentSequence")]
        public string ShipmentSequence {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ExpectedDeliveryDate")]
        public string ExpectedDeliveryDate {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ActualDeliveryDate")]
        public string ActualDeliveryDate {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ExpectedShipDate")]
        public string ExpectedShipDate {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ActualShipDate")]
        public string ActualShipDate {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DestinationPartyID")]
        public string DestinationPartyId {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DestinationRetailLocationID")]
        public string DestinationRetailLocationId {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DestinationName")]
        public string DestinationName {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ShippingCarrier")]
        public string ShippingCarrier {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ShippingMethod")]
        public string ShippingMethod {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TrackingNumber")]
        public string TrackingNumber {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public string StatusCode {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Address")]
        public System.Collections.ObjectModel.Collection<AddressType> Address {
            get {
                return _address;
            }
            private set {
                _address = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AddressSpecified {
            get {
                return (this.Address.Count != 0);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<AddressType> _address;
        
        public ShipmentType()
        {
            this._address = new System.Collections.ObjectModel.Collection<AddressType>();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("CartonType", Namespace = "http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class CartonType {
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("CartonID")]
        public string CartonId {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public string StatusCode {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LineItem")]
        public System.Collections.ObjectModel.Collection<LineItemType> LineItem {
            get {
                return _lineItem;
            }
            private set {
                _lineItem = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineItemSpecified {
            get {
                return (this.LineItem.Count != 0);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<LineItemType> _lineItem;
        
        public CartonType()
        {
            this._lineItem = new System.Collections.ObjectModel.Collection<LineItemType>();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("ItemTransferLineType", Namespace = "http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class ItemTransferLineType {
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("LineSequence")]
        public string LineSequence {
            get;
            set;
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("ItemID")]
        public string ItemId {
            get;
            set;
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("SourceLocationId")]
        public string SourceLocationId {
            get;
            set;
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("SourceBucketId")]
        public string SourceBucketId {
            get;
            set;
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("DestinationLocationId")]
        public string DestinationLocationId {
            get;
            set;
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("DestinationBucketId")]
        public string DestinationBucketId {
            get;
            set;
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Quantity")]
        public string Quantity {
            get;
            set;
        }
    }
}
