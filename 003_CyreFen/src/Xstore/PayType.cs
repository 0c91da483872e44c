using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Xstore {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("PercentageOfItem", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [System.Xml.Serialization.XmlTypeAttribute("PercentageOfItemType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class PercentageOfItemType {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AssociateID")]
        public string AssociateId { get; set; }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("Percentage")]
        public decimal Percentage { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("LineItemProperty", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [System.Xml.Serialization.XmlTypeAttribute("LineItemPropertyType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class LineItemPropertyType {

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("LineItemPropertyCode")]
        public string LineItemPropertyCode { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LineItemPropertyType")]
        public string LineItemPropertyTypeProperty { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LineItemPropertyValue")]
        public string LineItemPropertyValue { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LineItemPropertyDate", DataType = "dateTime")]
        public System.DateTime LineItemPropertyDate { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineItemPropertyDateSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LineItemPropertyDecimal")]
        public decimal LineItemPropertyDecimal { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineItemPropertyDecimalSpecified { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("PosTransactionProperties", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [System.Xml.Serialization.XmlTypeAttribute("PosTransactionPropertiesType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class PosTransactionPropertiesType {

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("PosTransactionPropertyCode")]
        public string PosTransactionPropertyCode { get; set; }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("PosTransactionPropertyValue")]
        public string PosTransactionPropertyValue { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("PayDeduct", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [System.Xml.Serialization.XmlTypeAttribute("PayDeductType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class PayDeductType {

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("PayrollDeductEmployee")]
        public PayrollDeductEmployeeType PayrollDeductEmployee { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("PayrollDeductEmployeeType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class PayrollDeductEmployeeType {

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("EmployeeId")]
        public string EmployeeId { get; set; }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("EmployeeName")]
        public string EmployeeName { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("TillCountType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AssignTillTenderTransfer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BankDeposit))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BeginTillCount))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CashTransfer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeclareSafeBag))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EndRemoteCount))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocalCurrencyDeposit))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocalCurrencyPickup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MidDayTillDeposit))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SafeBagAddFunds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StartRemoteCount))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StoreBankAudit))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TillAudit))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TillClosingCount))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TillReconcileCount))]
    public class TillCountType {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("InboundTillID")]
        public string InboundTillId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("InboundTillEmployeePartyID")]
        public string InboundTillEmployeePartyId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OutboundTillID")]
        public string OutboundTillId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OutboundTillEmployeePartyID")]
        public string OutboundTillEmployeePartyId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CashRemainedInTill")]
        public System.Collections.ObjectModel.Collection<CashRemainedInTillType> CashRemainedInTill {
            get {
                return this._cashRemainedInTill;
            }
            private set {
                this._cashRemainedInTill = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CashRemainedInTillSpecified => CashRemainedInTill.Count != 0;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<CashRemainedInTillType> _cashRemainedInTill;

        public TillCountType() {
            this._cashRemainedInTill = new System.Collections.ObjectModel.Collection<CashRemainedInTillType>();
            this._safeBagTransactionLink = new System.Collections.ObjectModel.Collection<SafeBagTransactionType>();
            this._tenderTypeCount = new System.Collections.ObjectModel.Collection<TenderTypeCountType>();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SafeBagTransactionLink")]
        public System.Collections.ObjectModel.Collection<SafeBagTransactionType> SafeBagTransactionLink {
            get {
                return this._safeBagTransactionLink;
            }
            private set {
                this._safeBagTransactionLink = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SafeBagTransactionLinkSpecified => SafeBagTransactionLink.Count != 0;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<SafeBagTransactionType> _safeBagTransactionLink;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TenderTypeCount")]
        public System.Collections.ObjectModel.Collection<TenderTypeCountType> TenderTypeCount {
            get {
                return this._tenderTypeCount;
            }
            private set {
                this._tenderTypeCount = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TenderTypeCountSpecified => TenderTypeCount.Count != 0;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<TenderTypeCountType> _tenderTypeCount;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("CashRemainedInTillType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class CashRemainedInTillType {

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("Currency")]
        public string Currency { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("SafeBagTransactionType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class SafeBagTransactionType {

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("TransactionID")]
        public string TransactionId { get; set; }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("SafeBagId")]
        public string SafeBagId { get; set; }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("Amount")]
        public DtvAmountType Amount { get; set; }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("Currency")]
        public string Currency { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("DtvAmountType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class DtvAmountType {

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("Action")]
        public string Action { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("Currency")]
        public string Currency { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("ForeignAmount")]
        public decimal ForeignAmount { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForeignAmountSpecified { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("TenderTypeCountType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class TenderTypeCountType {

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("TenderTypeTotal")]
        public TenderTotalType TenderTypeTotal { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TenderCount")]
        public System.Collections.ObjectModel.Collection<TenderCountType> TenderCount {
            get {
                return this._tenderCount;
            }
            private set {
                this._tenderCount = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TenderCountSpecified => TenderCount.Count != 0;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<TenderCountType> _tenderCount;

        public TenderTypeCountType() {
            this._tenderCount = new System.Collections.ObjectModel.Collection<TenderCountType>();
            this._tenderTypeSerializedCount = new System.Collections.ObjectModel.Collection<TenderTypeSerializedCountType>();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TenderTypeSerializedCount")]
        public System.Collections.ObjectModel.Collection<TenderTypeSerializedCountType> TenderTypeSerializedCount {
            get {
                return this._tenderTypeSerializedCount;
            }
            private set {
                this._tenderTypeSerializedCount = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TenderTypeSerializedCountSpecified => TenderTypeSerializedCount.Count != 0;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<TenderTypeSerializedCountType> _tenderTypeSerializedCount;

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlAttributeAttribute("TenderType")]
        public string TenderType { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("TenderTotalType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class TenderTotalType {

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("Amount")]
        public DtvAmountType Amount { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LocalCurrencyAmount")]
        public decimal LocalCurrencyAmount { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocalCurrencyAmountSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DifferenceAmount")]
        public decimal DifferenceAmount { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DifferenceAmountSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LocalCurrencyDifferenceAmount")]
        public decimal LocalCurrencyDifferenceAmount { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocalCurrencyDifferenceAmountSpecified { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("TenderCountType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class TenderCountType {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TenderTypeSerializedTotal")]
        public TenderTypeSerializedTotalType TenderTypeSerializedTotal { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TenderTotal")]
        public TenderTotalType TenderTotal { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TenderDenominationCount")]
        public System.Collections.ObjectModel.Collection<TenderDenominationCountType> TenderDenominationCount {
            get {
                return this._tenderDenominationCount;
            }
            private set {
                this._tenderDenominationCount = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TenderDenominationCountSpecified => TenderDenominationCount.Count != 0;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<TenderDenominationCountType> _tenderDenominationCount;

        public TenderCountType() {
            this._tenderDenominationCount = new System.Collections.ObjectModel.Collection<TenderDenominationCountType>();
        }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlAttributeAttribute("TenderId")]
        public string TenderId { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("TenderTypeSerializedTotalType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class TenderTypeSerializedTotalType {

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("Amount")]
        public DtvAmountType Amount { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("TenderDenominationCountType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class TenderDenominationCountType {

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("TenderDenominationTotal")]
        public TenderDenominationTotalType TenderDenominationTotal { get; set; }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlAttributeAttribute("TenderDenominationId")]
        public string TenderDenominationId { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("TenderDenominationTotalType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class TenderDenominationTotalType {

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("Amount")]
        public DtvAmountType Amount { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DifferenceAmount")]
        public decimal DifferenceAmount { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DifferenceAmountSpecified { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("TenderTypeSerializedCountType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class TenderTypeSerializedCountType {

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("TenderCount")]
        public TenderCountType TenderCount { get; set; }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlAttributeAttribute("TenderType")]
        public string TenderType { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("SafeBag", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [System.Xml.Serialization.XmlTypeAttribute("SafeBagType", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class SafeBagType {

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("SafeBagId")]
        public string SafeBagId { get; set; }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("Amount")]
        public DtvAmountType Amount { get; set; }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("ReasonCode")]
        public string ReasonCode { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("ForeignCurrencyExchangeRate", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [System.Xml.Serialization.XmlTypeAttribute("ForeignCurrencyExchangeRate", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    public class ForeignCurrencyExchangeRate {

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("BaseCurrency")]
        public string BaseCurrency { get; set; }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("TargetCurrency")]
        public string TargetCurrency { get; set; }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("OldRate")]
        public decimal OldRate { get; set; }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("NewRate")]
        public decimal NewRate { get; set; }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("Comment")]
        public string Comment { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("Disposition", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [System.Xml.Serialization.XmlTypeAttribute("Disposition", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    public class Disposition {

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlAttributeAttribute("BucketId", Namespace = "http://www.datavantagecorp.com/xstore/", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string BucketId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("GlAccountNumber", Namespace = "http://www.datavantagecorp.com/xstore/", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string GlAccountNumber { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("InventoryActionCode", Namespace = "http://www.datavantagecorp.com/xstore/", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string InventoryActionCode { get; set; }

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlAttributeAttribute("LocationId", Namespace = "http://www.datavantagecorp.com/xstore/", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string LocationId { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("LineItemAssociation", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [System.Xml.Serialization.XmlTypeAttribute("LineItemAssociation", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    public class LineItemAssociation {

        /// <remarks/>
        [Required(AllowEmptyStrings = true)]
        [System.Xml.Serialization.XmlElementAttribute("LineItemAssociationModifierSequence")]
        public string LineItemAssociationModifierSequence { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ChildRetailLocationId")]
        public string ChildRetailLocationId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ChildBusinessDate", DataType = "dateTime")]
        public System.DateTime ChildBusinessDate { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChildBusinessDateSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ChildWorkstationId")]
        public string ChildWorkstationId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ChildTransactionSequence")]
        public string ChildTransactionSequence { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ChildRetailTransactionLineItemSequence")]
        public string ChildRetailTransactionLineItemSequence { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LineItemAssociationTypeCodeString")]
        public string LineItemAssociationTypeCodeString { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("TimeClockTransaction", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [System.Xml.Serialization.XmlTypeAttribute("TimeClockTransaction", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    public class TimeClockTransaction {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EntryCode")]
        public string EntryCode { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("WorkCode")]
        public string WorkCode { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TimecardEmployeeId")]
        public string TimecardEmployeeId { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ClockInTime", DataType = "dateTime")]
        public System.DateTime ClockInTime { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClockInTimeSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ClockOutTime", DataType = "dateTime")]
        public System.DateTime ClockOutTime { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClockOutTimeSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DeleteFlag")]
        public bool DeleteFlag { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeleteFlagSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Comment")]
        public string Comment { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SellingFlag")]
        public bool SellingFlag { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SellingFlagSpecified { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TimecardEntryId")]
        public string TimecardEntryId { get; set; }
    }
}
