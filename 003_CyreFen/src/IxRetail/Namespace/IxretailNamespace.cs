namespace IxRetail.Namespace
{
    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("SaleForPickupType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class SaleForPickupType {
        
        private string itemIdField;
        
        private System.Collections.ObjectModel.Collection<MerchandiseHierarchyType> merchandiseHierarchyField;
        
        private string descriptionField;
        
        private decimal unitCostPriceField;
        
        private bool unitCostPriceFieldSpecified;
        
        private decimal extendedAmountField;
        
        private decimal quantityField;
        
        private string itemTypeField;
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("ItemID")]
        public string ItemId {
            get {
                return this.itemIdField;
            }
            set {
                this.itemIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MerchandiseHierarchy")]
        public System.Collections.ObjectModel.Collection<MerchandiseHierarchyType> MerchandiseHierarchy {
            get {
                return this.merchandiseHierarchyField;
            }
            private set {
                this.merchandiseHierarchyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MerchandiseHierarchySpecified {
            get {
                return (this.MerchandiseHierarchy.Count != 0);
            }
        }
        
        public SaleForPickupType() {
            this.merchandiseHierarchyField = new System.Collections.ObjectModel.Collection<MerchandiseHierarchyType>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UnitCostPrice")]
        public decimal UnitCostPrice {
            get {
                return this.unitCostPriceField;
            }
            set {
                this.unitCostPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitCostPriceSpecified {
            get {
                return this.unitCostPriceFieldSpecified;
            }
            set {
                this.unitCostPriceFieldSpecified = value;
            }
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("ExtendedAmount")]
        public decimal ExtendedAmount {
            get {
                return this.extendedAmountField;
            }
            set {
                this.extendedAmountField = value;
            }
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Quantity")]
        public decimal Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlAttributeAttribute("ItemType")]
        public string ItemType {
            get {
                return this.itemTypeField;
            }
            set {
                this.itemTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("TransactionLinkType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class TransactionLinkType {
        
        private string retailStoreIDField;
        
        private string workstationIDField;
        
        private string sequenceNumberField;
        
        private string lineItemSequenceNumberField;
        
        private System.DateTime businessDayDateField;
        
        private string linkTypeCodeField;
        
        private string reasonCodeField;
        
        private string entryMethodField;
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("RetailStoreID")]
        public string RetailStoreId {
            get {
                return this.retailStoreIDField;
            }
            set {
                this.retailStoreIDField = value;
            }
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("WorkstationID")]
        public string WorkstationId {
            get {
                return this.workstationIDField;
            }
            set {
                this.workstationIDField = value;
            }
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("SequenceNumber")]
        public string SequenceNumber {
            get {
                return this.sequenceNumberField;
            }
            set {
                this.sequenceNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LineItemSequenceNumber")]
        public string LineItemSequenceNumber {
            get {
                return this.lineItemSequenceNumberField;
            }
            set {
                this.lineItemSequenceNumberField = value;
            }
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("BusinessDayDate", DataType="date")]
        public System.DateTime BusinessDayDate {
            get {
                return this.businessDayDateField;
            }
            set {
                this.businessDayDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LinkTypeCode", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string LinkTypeCode {
            get {
                return this.linkTypeCodeField;
            }
            set {
                this.linkTypeCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("ReasonCode")]
        public string ReasonCode {
            get {
                return this.reasonCodeField;
            }
            set {
                this.reasonCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("EntryMethod")]
        public string EntryMethod {
            get {
                return this.entryMethodField;
            }
            set {
                this.entryMethodField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("PreviousLayawayType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class PreviousLayawayType : SaleType {
        
        private string orderTypeField;
        
        private string accountNumberField;
        
        private string actionField;
        
        private string statusField;
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("OrderType", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string OrderType {
            get {
                return this.orderTypeField;
            }
            set {
                this.orderTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AccountNumber")]
        public string AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("Action")]
        public string Action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("Status", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.datavantagecorp.com/xstore/")]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("PreviousCustomerOrderType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class PreviousCustomerOrderType {
        
        private string itemIdField;
        
        private string descriptionField;
        
        private string fiscalItemIdField;
        
        private string fiscalItemDescriptionField;
        
        private decimal unitCostPriceField;
        
        private bool unitCostPriceFieldSpecified;
        
        private decimal unitListPriceField;
        
        private bool unitListPriceFieldSpecified;
        
        private decimal regularSalesUnitPriceField;
        
        private bool regularSalesUnitPriceFieldSpecified;
        
        private decimal actualSalesUnitPriceField;
        
        private bool actualSalesUnitPriceFieldSpecified;
        
        private decimal extendedAmountField;
        
        private bool extendedAmountFieldSpecified;
        
        private decimal quantityField;
        
        private bool quantityFieldSpecified;
        
        private string unitOfMeasureCodeField;
        
        private bool measurementRequiredField;
        
        private bool measurementRequiredFieldSpecified;
        
        private string weightEntryMethodCodeField;
        
        private decimal tareValueField;
        
        private bool tareValueFieldSpecified;
        
        private string tareTypeField;
        
        private string tareUnitOfMeasureCodeField;
        
        private StoreStructure sellingLocationField;
        
        private System.Collections.ObjectModel.Collection<MerchandiseHierarchyType> merchandiseHierarchyField;
        
        private string scannedItemIDField;
        
        private string authorizationCodeField;
        
        private string serialNumberField;
        
        private bool giftReceiptFlagField;
        
        private bool giftReceiptFlagFieldSpecified;
        
        private string voidReasonField;
        
        private System.Collections.ObjectModel.Collection<AssociateType> associateField;
        
        private System.Collections.ObjectModel.Collection<Xstore.PercentageOfItemType> percentageOfItemField;
        
        private System.Collections.ObjectModel.Collection<RetailPriceModifierType> retailPriceModifierField;
        
        private System.Collections.ObjectModel.Collection<TaxType> taxField;
        
        private TransactionLinkType transactionLinkField;
        
        private System.Collections.ObjectModel.Collection<Xstore.LineItemPropertyType> lineItemPropertyField;
        
        private System.Collections.ObjectModel.Collection<Xstore.LineItemAssociation> lineItemAssociationField;
        
        private string inventoryReservationIDField;
        
        private System.Collections.ObjectModel.Collection<KitType> kitField;
        
        private string orderTypeField;
        
        private string accountNumberField;
        
        private PickupType pickupField;
        
        private string actionField;
        
        private string itemTypeField;
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("ItemID")]
        public string ItemId {
            get {
                return this.itemIdField;
            }
            set {
                this.itemIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FiscalItemID", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string FiscalItemId {
            get {
                return this.fiscalItemIdField;
            }
            set {
                this.fiscalItemIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FiscalItemDescription", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string FiscalItemDescription {
            get {
                return this.fiscalItemDescriptionField;
            }
            set {
                this.fiscalItemDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UnitCostPrice")]
        public decimal UnitCostPrice {
            get {
                return this.unitCostPriceField;
            }
            set {
                this.unitCostPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitCostPriceSpecified {
            get {
                return this.unitCostPriceFieldSpecified;
            }
            set {
                this.unitCostPriceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UnitListPrice")]
        public decimal UnitListPrice {
            get {
                return this.unitListPriceField;
            }
            set {
                this.unitListPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitListPriceSpecified {
            get {
                return this.unitListPriceFieldSpecified;
            }
            set {
                this.unitListPriceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RegularSalesUnitPrice")]
        public decimal RegularSalesUnitPrice {
            get {
                return this.regularSalesUnitPriceField;
            }
            set {
                this.regularSalesUnitPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RegularSalesUnitPriceSpecified {
            get {
                return this.regularSalesUnitPriceFieldSpecified;
            }
            set {
                this.regularSalesUnitPriceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ActualSalesUnitPrice")]
        public decimal ActualSalesUnitPrice {
            get {
                return this.actualSalesUnitPriceField;
            }
            set {
                this.actualSalesUnitPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActualSalesUnitPriceSpecified {
            get {
                return this.actualSalesUnitPriceFieldSpecified;
            }
            set {
                this.actualSalesUnitPriceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ExtendedAmount")]
        public decimal ExtendedAmount {
            get {
                return this.extendedAmountField;
            }
            set {
                this.extendedAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExtendedAmountSpecified {
            get {
                return this.extendedAmountFieldSpecified;
            }
            set {
                this.extendedAmountFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Quantity")]
        public decimal Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantitySpecified {
            get {
                return this.quantityFieldSpecified;
            }
            set {
                this.quantityFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UnitOfMeasureCode", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string UnitOfMeasureCode {
            get {
                return this.unitOfMeasureCodeField;
            }
            set {
                this.unitOfMeasureCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MeasurementRequired", Namespace="http://www.datavantagecorp.com/xstore/")]
        public bool MeasurementRequired {
            get {
                return this.measurementRequiredField;
            }
            set {
                this.measurementRequiredField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MeasurementRequiredSpecified {
            get {
                return this.measurementRequiredFieldSpecified;
            }
            set {
                this.measurementRequiredFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("WeightEntryMethodCode", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string WeightEntryMethodCode {
            get {
                return this.weightEntryMethodCodeField;
            }
            set {
                this.weightEntryMethodCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TareValue", Namespace="http://www.datavantagecorp.com/xstore/")]
        public decimal TareValue {
            get {
                return this.tareValueField;
            }
            set {
                this.tareValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TareValueSpecified {
            get {
                return this.tareValueFieldSpecified;
            }
            set {
                this.tareValueFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TareType", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string TareType {
            get {
                return this.tareTypeField;
            }
            set {
                this.tareTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TareUnitOfMeasureCode", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string TareUnitOfMeasureCode {
            get {
                return this.tareUnitOfMeasureCodeField;
            }
            set {
                this.tareUnitOfMeasureCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SellingLocation")]
        public StoreStructure SellingLocation {
            get {
                return this.sellingLocationField;
            }
            set {
                this.sellingLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MerchandiseHierarchy")]
        public System.Collections.ObjectModel.Collection<MerchandiseHierarchyType> MerchandiseHierarchy {
            get {
                return this.merchandiseHierarchyField;
            }
            private set {
                this.merchandiseHierarchyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MerchandiseHierarchySpecified {
            get {
                return (this.MerchandiseHierarchy.Count != 0);
            }
        }
        
        public PreviousCustomerOrderType() {
            this.merchandiseHierarchyField = new System.Collections.ObjectModel.Collection<MerchandiseHierarchyType>();
            this.associateField = new System.Collections.ObjectModel.Collection<AssociateType>();
            this.percentageOfItemField = new System.Collections.ObjectModel.Collection<Xstore.PercentageOfItemType>();
            this.retailPriceModifierField = new System.Collections.ObjectModel.Collection<RetailPriceModifierType>();
            this.taxField = new System.Collections.ObjectModel.Collection<TaxType>();
            this.lineItemPropertyField = new System.Collections.ObjectModel.Collection<Xstore.LineItemPropertyType>();
            this.lineItemAssociationField = new System.Collections.ObjectModel.Collection<Xstore.LineItemAssociation>();
            this.kitField = new System.Collections.ObjectModel.Collection<KitType>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ScannedItemID", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string ScannedItemId {
            get {
                return this.scannedItemIDField;
            }
            set {
                this.scannedItemIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AuthorizationCode", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string AuthorizationCode {
            get {
                return this.authorizationCodeField;
            }
            set {
                this.authorizationCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SerialNumber")]
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("GiftReceiptFlag")]
        public bool GiftReceiptFlag {
            get {
                return this.giftReceiptFlagField;
            }
            set {
                this.giftReceiptFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GiftReceiptFlagSpecified {
            get {
                return this.giftReceiptFlagFieldSpecified;
            }
            set {
                this.giftReceiptFlagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("VoidReason", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string VoidReason {
            get {
                return this.voidReasonField;
            }
            set {
                this.voidReasonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Associate")]
        public System.Collections.ObjectModel.Collection<AssociateType> Associate {
            get {
                return this.associateField;
            }
            private set {
                this.associateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AssociateSpecified {
            get {
                return (this.Associate.Count != 0);
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PercentageOfItem", Namespace="http://www.datavantagecorp.com/xstore/")]
        public System.Collections.ObjectModel.Collection<Xstore.PercentageOfItemType> PercentageOfItem {
            get {
                return this.percentageOfItemField;
            }
            private set {
                this.percentageOfItemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PercentageOfItemSpecified {
            get {
                return (this.PercentageOfItem.Count != 0);
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RetailPriceModifier")]
        public System.Collections.ObjectModel.Collection<RetailPriceModifierType> RetailPriceModifier {
            get {
                return this.retailPriceModifierField;
            }
            private set {
                this.retailPriceModifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RetailPriceModifierSpecified {
            get {
                return (this.RetailPriceModifier.Count != 0);
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Tax")]
        public System.Collections.ObjectModel.Collection<TaxType> Tax {
            get {
                return this.taxField;
            }
            private set {
                this.taxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxSpecified {
            get {
                return (this.Tax.Count != 0);
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TransactionLink")]
        public TransactionLinkType TransactionLink {
            get {
                return this.transactionLinkField;
            }
            set {
                this.transactionLinkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LineItemProperty", Namespace="http://www.datavantagecorp.com/xstore/")]
        public System.Collections.ObjectModel.Collection<Xstore.LineItemPropertyType> LineItemProperty {
            get {
                return this.lineItemPropertyField;
            }
            private set {
                this.lineItemPropertyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineItemPropertySpecified {
            get {
                return (this.LineItemProperty.Count != 0);
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LineItemAssociation", Namespace="http://www.datavantagecorp.com/xstore/")]
        public System.Collections.ObjectModel.Collection<Xstore.LineItemAssociation> LineItemAssociation {
            get {
                return this.lineItemAssociationField;
            }
            private set {
                this.lineItemAssociationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineItemAssociationSpecified {
            get {
                return (this.LineItemAssociation.Count != 0);
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InventoryReservationID")]
        public string InventoryReservationId {
            get {
                return this.inventoryReservationIDField;
            }
            set {
                this.inventoryReservationIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Kit")]
        public System.Collections.ObjectModel.Collection<KitType> Kit {
            get {
                return this.kitField;
            }
            private set {
                this.kitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KitSpecified {
            get {
                return (this.Kit.Count != 0);
            }
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("OrderType", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string OrderType {
            get {
                return this.orderTypeField;
            }
            set {
                this.orderTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AccountNumber")]
        public string AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Pickup")]
        public PickupType Pickup {
            get {
                return this.pickupField;
            }
            set {
                this.pickupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("Action")]
        public string Action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("ItemType")]
        public string ItemType {
            get {
                return this.itemTypeField;
            }
            set {
                this.itemTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("PickupType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class PickupType {
        
        private string accountNumberField;
        
        [System.Xml.Serialization.XmlElementAttribute("AccountNumber")]
        public string AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("CustomerOrderForDeliveryType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class CustomerOrderForDeliveryType : SaleType {
        
        private string orderTypeField;
        
        private DeliveryType deliveryField;
        
        private string inventoryReservationIDField;
        
        private string fromField;
        
        private string accountNumberField;
        
        private string orderStatusField;
        
        [System.Xml.Serialization.XmlElementAttribute("OrderType", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string OrderType {
            get {
                return this.orderTypeField;
            }
            set {
                this.orderTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Delivery")]
        public DeliveryType Delivery {
            get {
                return this.deliveryField;
            }
            set {
                this.deliveryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InventoryReservationID")]
        public string InventoryReservationId {
            get {
                return this.inventoryReservationIDField;
            }
            set {
                this.inventoryReservationIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("From")]
        public string From {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AccountNumber")]
        public string AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("OrderStatus")]
        public string OrderStatus {
            get {
                return this.orderStatusField;
            }
            set {
                this.orderStatusField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("DeliveryType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class DeliveryType {
        
        private string nameField;
        
        private PoslogAddressType addressField;
        
        private string telephoneNumberField;
        
        private string trackingNumberField;
        
        private string methodField;
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Address")]
        public PoslogAddressType Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TelephoneNumber")]
        public string TelephoneNumber {
            get {
                return this.telephoneNumberField;
            }
            set {
                this.telephoneNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TrackingNumber")]
        public string TrackingNumber {
            get {
                return this.trackingNumberField;
            }
            set {
                this.trackingNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Method")]
        public string Method {
            get {
                return this.methodField;
            }
            set {
                this.methodField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("PoslogAddressType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class PoslogAddressType {
        
        private string addressLineField;
        
        private string cityField;
        
        private string stateField;
        
        private string postalCodeField;
        
        private string neighborhoodField;
        
        private string countyField;
        
        private bool primaryFlagField;
        
        private bool primaryFlagFieldSpecified;
        
        private string typeCodeField;
        
        [System.Xml.Serialization.XmlElementAttribute("AddressLine")]
        public string AddressLine {
            get {
                return this.addressLineField;
            }
            set {
                this.addressLineField = value;
            }
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("City")]
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("State")]
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PostalCode")]
        public string PostalCode {
            get {
                return this.postalCodeField;
            }
            set {
                this.postalCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Neighborhood", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string Neighborhood {
            get {
                return this.neighborhoodField;
            }
            set {
                this.neighborhoodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("County", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string County {
            get {
                return this.countyField;
            }
            set {
                this.countyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("PrimaryFlag")]
        public bool PrimaryFlag {
            get {
                return this.primaryFlagField;
            }
            set {
                this.primaryFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryFlagSpecified {
            get {
                return this.primaryFlagFieldSpecified;
            }
            set {
                this.primaryFlagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("TypeCode")]
        public string TypeCode {
            get {
                return this.typeCodeField;
            }
            set {
                this.typeCodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("CustomerOrderForPickupType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class CustomerOrderForPickupType : SaleType {
        
        private string orderTypeField;
        
        private string inventoryReservationIDField;
        
        private string fromField;
        
        private string accountNumberField;
        
        private PickupType pickupField;
        
        private string orderStatusField;
        
        [System.Xml.Serialization.XmlElementAttribute("OrderType", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string OrderType {
            get {
                return this.orderTypeField;
            }
            set {
                this.orderTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InventoryReservationID")]
        public string InventoryReservationId {
            get {
                return this.inventoryReservationIDField;
            }
            set {
                this.inventoryReservationIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("From")]
        public string From {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AccountNumber")]
        public string AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Pickup")]
        public PickupType Pickup {
            get {
                return this.pickupField;
            }
            set {
                this.pickupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("OrderStatus")]
        public string OrderStatus {
            get {
                return this.orderStatusField;
            }
            set {
                this.orderStatusField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("SaleForDeliveryType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class SaleForDeliveryType : SaleType {
        
        private string orderTypeField;
        
        private string accountNumberField;
        
        private DeliveryType deliveryField;
        
        private string orderStatusField;
        
        [System.Xml.Serialization.XmlElementAttribute("OrderType", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string OrderType {
            get {
                return this.orderTypeField;
            }
            set {
                this.orderTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AccountNumber")]
        public string AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Delivery")]
        public DeliveryType Delivery {
            get {
                return this.deliveryField;
            }
            set {
                this.deliveryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("OrderStatus")]
        public string OrderStatus {
            get {
                return this.orderStatusField;
            }
            set {
                this.orderStatusField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("ExchangeType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class ExchangeType : SaleType {
        
        private string newSerialNumberField;
        
        private string originalSerialNumberField;
        
        private string reasonField;
        
        private string reasonCommentField;
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("NewSerialNumber", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string NewSerialNumber {
            get {
                return this.newSerialNumberField;
            }
            set {
                this.newSerialNumberField = value;
            }
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("OriginalSerialNumber", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string OriginalSerialNumber {
            get {
                return this.originalSerialNumberField;
            }
            set {
                this.originalSerialNumberField = value;
            }
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Reason")]
        public string Reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("ReasonComment", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string ReasonComment {
            get {
                return this.reasonCommentField;
            }
            set {
                this.reasonCommentField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("TenderType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class TenderType {
        
        private string tenderIdField;
        
        private ForeignCurrencyType foreignCurrencyField;
        
        private AmountType amountField;
        
        private string fiscalTenderIDField;
        
        private AuthorizationType authorizationField;
        
        private CustomerVerificationType customerVerificationField;
        
        private CreditDebitType creditDebitField;
        
        private GiftCardType giftCardField;
        
        private VoucherType voucherField;
        
        private Xstore.PayDeductType payDeductField;
        
        private CheckType checkField;
        
        private CouponType couponField;
        
        private Xstore.AccountCredit accountCreditField;
        
        private TravelersCheckType travelersCheckField;
        
        private AddressType addressField;
        
        private SendCheckType sendCheckField;
        
        private TenderAccountInfo storeAccountField;
        
        private string userNameField;
        
        private string pONumberField;
        
        private System.Collections.ObjectModel.Collection<Xstore.LineItemPropertyType> lineItemPropertyField;
        
        private string serialNumberField;
        
        private string tenderTypeField;
        
        private string typeCodeField;
        
        private bool changeFlagField;
        
        private bool changeFlagFieldSpecified;
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("TenderID")]
        public string TenderId {
            get {
                return this.tenderIdField;
            }
            set {
                this.tenderIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ForeignCurrency")]
        public ForeignCurrencyType ForeignCurrency {
            get {
                return this.foreignCurrencyField;
            }
            set {
                this.foreignCurrencyField = value;
            }
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Amount")]
        public AmountType Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FiscalTenderID", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string FiscalTenderId {
            get {
                return this.fiscalTenderIDField;
            }
            set {
                this.fiscalTenderIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Authorization")]
        public AuthorizationType Authorization {
            get {
                return this.authorizationField;
            }
            set {
                this.authorizationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CustomerVerification")]
        public CustomerVerificationType CustomerVerification {
            get {
                return this.customerVerificationField;
            }
            set {
                this.customerVerificationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CreditDebit")]
        public CreditDebitType CreditDebit {
            get {
                return this.creditDebitField;
            }
            set {
                this.creditDebitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("GiftCard")]
        public GiftCardType GiftCard {
            get {
                return this.giftCardField;
            }
            set {
                this.giftCardField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Voucher")]
        public VoucherType Voucher {
            get {
                return this.voucherField;
            }
            set {
                this.voucherField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PayDeduct", Namespace="http://www.datavantagecorp.com/xstore/")]
        public Xstore.PayDeductType PayDeduct {
            get {
                return this.payDeductField;
            }
            set {
                this.payDeductField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Check")]
        public CheckType Check {
            get {
                return this.checkField;
            }
            set {
                this.checkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Coupon")]
        public CouponType Coupon {
            get {
                return this.couponField;
            }
            set {
                this.couponField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AccountCredit", Namespace="http://www.datavantagecorp.com/xstore/")]
        public Xstore.AccountCredit AccountCredit {
            get {
                return this.accountCreditField;
            }
            set {
                this.accountCreditField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TravelersCheck")]
        public TravelersCheckType TravelersCheck {
            get {
                return this.travelersCheckField;
            }
            set {
                this.travelersCheckField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Address")]
        public AddressType Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SendCheck")]
        public SendCheckType SendCheck {
            get {
                return this.sendCheckField;
            }
            set {
                this.sendCheckField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StoreAccount")]
        public TenderAccountInfo StoreAccount {
            get {
                return this.storeAccountField;
            }
            set {
                this.storeAccountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UserName", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PONumber", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string PoNumber {
            get {
                return this.pONumberField;
            }
            set {
                this.pONumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LineItemProperty", Namespace="http://www.datavantagecorp.com/xstore/")]
        public System.Collections.ObjectModel.Collection<Xstore.LineItemPropertyType> LineItemProperty {
            get {
                return this.lineItemPropertyField;
            }
            private set {
                this.lineItemPropertyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineItemPropertySpecified {
            get {
                return (this.LineItemProperty.Count != 0);
            }
        }
        
        public TenderType() {
            this.lineItemPropertyField = new System.Collections.ObjectModel.Collection<Xstore.LineItemPropertyType>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SerialNumber", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("TenderType")]
        public string TenderTypeProperty {
            get {
                return this.tenderTypeField;
            }
            set {
                this.tenderTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("TypeCode")]
        public string TypeCode {
            get {
                return this.typeCodeField;
            }
            set {
                this.typeCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("ChangeFlag", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.datavantagecorp.com/xstore/")]
        public bool ChangeFlag {
            get {
                return this.changeFlagField;
            }
            set {
                this.changeFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChangeFlagSpecified {
            get {
                return this.changeFlagFieldSpecified;
            }
            set {
                this.changeFlagFieldSpecified = value;
            }
        }
    }
    
    #pragma warning restore 1591
}
