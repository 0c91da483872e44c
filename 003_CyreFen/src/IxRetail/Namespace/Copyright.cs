using System;

namespace IxRetail.Namespace
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerOrderForDeliveryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerOrderForPickupType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExchangeType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LayawayType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreviousLayawayType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReturnType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SaleForDeliveryType))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("SaleType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class SaleType {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<IxRetail.Namespace.MerchandiseHierarchyType> _merchandiseHierarchy;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<IxRetail.Namespace.AssociateType> _associate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<Xstore.PercentageOfItemType> _percentageOfItem;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<IxRetail.Namespace.RetailPriceModifierType> _retailPriceModifier;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<IxRetail.Namespace.TaxType> _tax;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<IxRetail.Namespace.KitType> _kit;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<Xstore.LineItemPropertyType> _lineItemProperty;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<Xstore.LineItemAssociation> _lineItemAssociation;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ItemID")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string ItemId {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public string Description {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FiscalItemID", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string FiscalItemId {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FiscalItemDescription", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string FiscalItemDescription {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UnitCostPrice")]
        public decimal UnitCostPrice {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitCostPriceSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UnitListPrice")]
        public decimal UnitListPrice {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitListPriceSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RegularSalesUnitPrice")]
        public decimal RegularSalesUnitPrice {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RegularSalesUnitPriceSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ActualSalesUnitPrice")]
        public decimal ActualSalesUnitPrice {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActualSalesUnitPriceSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OriginalActualSalesUnitPrice")]
        public decimal OriginalActualSalesUnitPrice {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OriginalActualSalesUnitPriceSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ExtendedAmount")]
        public decimal ExtendedAmount {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExtendedAmountSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Quantity")]
        public decimal Quantity {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantitySpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UnitOfMeasureCode", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string UnitOfMeasureCode {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MeasurementRequired", Namespace="http://www.datavantagecorp.com/xstore/")]
        public bool MeasurementRequired {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MeasurementRequiredSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("WeightEntryMethodCode", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string WeightEntryMethodCode {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TareValue", Namespace="http://www.datavantagecorp.com/xstore/")]
        public decimal TareValue {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TareValueSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TareType", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string TareType {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TareUnitOfMeasureCode", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string TareUnitOfMeasureCode {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SellingLocation")]
        public StoreStructure SellingLocation {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MerchandiseHierarchy")]
        public System.Collections.ObjectModel.Collection<IxRetail.Namespace.MerchandiseHierarchyType> MerchandiseHierarchy {
            get {
                return this._merchandiseHierarchy;
            }
            private set {
                this._merchandiseHierarchy = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MerchandiseHierarchySpecified {
            get {
                return this.MerchandiseHierarchy.Count != 0;
            }
        }
        
        /// <remarks/>
        public SaleType() {
            this._merchandiseHierarchy = new System.Collections.ObjectModel.Collection<IxRetail.Namespace.MerchandiseHierarchyType>();
            this._associate = new System.Collections.ObjectModel.Collection<IxRetail.Namespace.AssociateType>();
            this._percentageOfItem = new System.Collections.ObjectModel.Collection<Xstore.PercentageOfItemType>();
            this._retailPriceModifier = new System.Collections.ObjectModel.Collection<IxRetail.Namespace.RetailPriceModifierType>();
            this._tax = new System.Collections.ObjectModel.Collection<IxRetail.Namespace.TaxType>();
            this._kit = new System.Collections.ObjectModel.Collection<IxRetail.Namespace.KitType>();
            this._lineItemProperty = new System.Collections.ObjectModel.Collection<Xstore.LineItemPropertyType>();
            this._lineItemAssociation = new System.Collections.ObjectModel.Collection<Xstore.LineItemAssociation>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ScannedItemID", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string ScannedItemId {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AuthorizationCode", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string AuthorizationCode {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SerialNumber")]
        public string SerialNumber {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GiftReceiptFlag")]
        public bool GiftReceiptFlag {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GiftReceiptFlagSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("VoidReason", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string VoidReason {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Associate")]
        public System.Collections.ObjectModel.Collection<IxRetail.Namespace.AssociateType> Associate {
            get {
                return this._associate;
            }
            private set {
                this._associate = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AssociateSpecified {
            get {
                return this.Associate.Count != 0;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PercentageOfItem", Namespace="http://www.datavantagecorp.com/xstore/")]
        public System.Collections.ObjectModel.Collection<Xstore.PercentageOfItemType> PercentageOfItem {
            get {
                return this._percentageOfItem;
            }
            private set {
                this._percentageOfItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PercentageOfItemSpecified {
            get {
                return this.PercentageOfItem.Count != 0;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RetailPriceModifier")]
        public System.Collections.ObjectModel.Collection<IxRetail.Namespace.RetailPriceModifierType> RetailPriceModifier {
            get {
                return this._retailPriceModifier;
            }
            private set {
                this._retailPriceModifier = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RetailPriceModifierSpecified {
            get {
                return this.RetailPriceModifier.Count != 0;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Tax")]
        public System.Collections.ObjectModel.Collection<IxRetail.Namespace.TaxType> Tax {
            get {
                return this._tax;
            }
            private set {
                this._tax = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxSpecified {
            get {
                return this.Tax.Count != 0;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Kit")]
        public System.Collections.ObjectModel.Collection<IxRetail.Namespace.KitType> Kit {
            get {
                return this._kit;
            }
            private set {
                this._kit = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KitSpecified {
            get {
                return this.Kit.Count != 0;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TransactionLink")]
        public TransactionLinkType TransactionLink {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LineItemProperty", Namespace="http://www.datavantagecorp.com/xstore/")]
        public System.Collections.ObjectModel.Collection<Xstore.LineItemPropertyType> LineItemProperty {
            get {
                return this._lineItemProperty;
            }
            private set {
                this._lineItemProperty = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineItemPropertySpecified {
            get {
                return this.LineItemProperty.Count != 0;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LineItemAssociation", Namespace="http://www.datavantagecorp.com/xstore/")]
        public System.Collections.ObjectModel.Collection<Xstore.LineItemAssociation> LineItemAssociation {
            get {
                return this._lineItemAssociation;
            }
            private set {
                this._lineItemAssociation = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineItemAssociationSpecified {
            get {
                return this.LineItemAssociation.Count != 0;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("ItemType")]
        public string ItemType {
            get;
            set;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("StoreStructure", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class StoreStructure {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("Level")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Level {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get;
            set;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("MerchandiseHierarchyType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class MerchandiseHierarchyType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("Level")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Level {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get;
            set;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("AssociateType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class AssociateType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AssociateID")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string AssociateId {
            get;
            set;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("RetailPriceModifierType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class RetailPriceModifierType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SequenceNumber")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string SequenceNumber {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Delta")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public decimal Delta {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Amount")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public AmountType Amount {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PromotionID")]
        public string PromotionId {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ReasonCode")]
        public string ReasonCode {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SerialNumber", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string SerialNumber {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DiscountReasonCode", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string DiscountReasonCode {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Coupon")]
        public CouponType Coupon {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PreviousPrice")]
        public decimal PreviousPrice {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PreviousPriceSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NewPrice")]
        public decimal NewPrice {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NewPriceSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DiscountReasonCodeComment", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string DiscountReasonCodeComment {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("MethodCode")]
        public string MethodCode {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("VoidFlag")]
        public bool VoidFlag {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VoidFlagSpecified {
            get;
            set;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("CouponType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class CouponType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PrimaryLabel")]
        public string PrimaryLabel {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ScanCode")]
        public string ScanCode {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ExpirationDate", DataType="date")]
        public System.DateTime ExpirationDate {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpirationDateSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ManufacturerID")]
        public string ManufacturerId {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FamilyCode")]
        public string FamilyCode {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PromotionCode")]
        public string PromotionCode {
            get;
            set;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("TaxType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class TaxType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TaxAuthority")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string TaxAuthority {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TaxableAmount")]
        public decimal TaxableAmount {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxableAmountSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Amount")]
        public decimal Amount {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AmountSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Percent")]
        public decimal Percent {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PercentSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RawTaxPercentage", Namespace="http://www.datavantagecorp.com/xstore/")]
        public decimal RawTaxPercentage {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RawTaxPercentageSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TaxExemption")]
        public IxRetail.Namespace.TaxExemptionType TaxExemption {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TaxOverride")]
        public IxRetail.Namespace.TaxOverrideType TaxOverride {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TaxLocationId", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string TaxLocationId {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TaxGroupId", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string TaxGroupId {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("TaxType")]
        public string TaxTypeProperty {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("VoidFlag", Namespace="http://www.datavantagecorp.com/xstore/", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public bool VoidFlag {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VoidFlagSpecified {
            get;
            set;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("TaxExemptionType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class TaxExemptionType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CustomerExemptionID")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string CustomerExemptionId {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ExemptTaxAmount")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public decimal ExemptTaxAmount {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ExemptTaxableAmount")]
        public decimal ExemptTaxableAmount {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExemptTaxableAmountSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ReasonCode")]
        public string ReasonCode {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CertificateNumber")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string CertificateNumber {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CertificateHolderName")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string CertificateHolderName {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DiplomaticTitle", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string DiplomaticTitle {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Address1", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string Address1 {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Address2", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string Address2 {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Address3", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string Address3 {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Address4", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string Address4 {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("City", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string City {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Territory", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string Territory {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PostalCode", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string PostalCode {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Country", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string Country {
            get;
            set;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("TaxOverrideType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class TaxOverrideType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OriginalTaxPercent")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public decimal OriginalTaxPercent {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OriginalTaxAmount")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public decimal OriginalTaxAmount {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NewTaxPercent")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public decimal NewTaxPercent {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NewTaxAmount")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public decimal NewTaxAmount {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ReasonCode")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string ReasonCode {
            get;
            set;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("KitType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class KitType {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<IxRetail.Namespace.MemberType> _member;
        
        /// <remarks/>
        public KitType() {
            this._member = new System.Collections.ObjectModel.Collection<IxRetail.Namespace.MemberType>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Member")]
        public System.Collections.ObjectModel.Collection<IxRetail.Namespace.MemberType> Member {
            get {
                return this._member;
            }
            private set {
                this._member = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MemberSpecified {
            get {
                return this.Member.Count != 0;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("MemberType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class MemberType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Return")]
        public IxRetail.Namespace.ReturnType Return {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Sale")]
        public IxRetail.Namespace.SaleType Sale {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SaleForPickup")]
        public SaleForPickupType SaleForPickup {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("Action")]
        public string Action {
            get;
            set;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("ReturnType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class ReturnType : IxRetail.Namespace.SaleType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Disposal")]
        public DisposalType Disposal {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Reason")]
        public string Reason {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ReturnType", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string ReturnTypeProperty {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ReasonComment", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string ReasonComment {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Disposition", Namespace="http://www.datavantagecorp.com/xstore/")]
        public Xstore.Disposition Disposition {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PostVoidReasonCode", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string PostVoidReasonCode {
            get;
            set;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("DisposalType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class DisposalType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("Method")]
        public string Method {
            get;
            set;
        }
    }
}
