using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.Xml;
using System.Xml.Serialization;
namespace Xstore {
    [Serializable()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    [XmlType("AssociateAdvance", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    [XmlRoot("AssociateAdvance", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    public class AssociateAdvance {
        [XmlElement("AssociateID")]
        public string AssociateId {
            get;
            set;
        }
        [XmlElement("Amount")]
        public DtvAmountType Amount {
            get;
            set;
        }
        [XmlElement("OutboundTillID")]
        public string OutboundTillId {
            get;
            set;
        }
        [XmlElement("OutboundTillEmployeePartyID")]
        public string OutboundTillEmployeePartyId {
            get;
            set;
        }
        [XmlIgnore()]
        private System.Collections.ObjectModel.Collection<CashRemainedInTillType> _cashRemainedInTill;
        [XmlElement("CashRemainedInTill")]
        public System.Collections.ObjectModel.Collection<CashRemainedInTillType> CashRemainedInTill {
            get {
                return _cashRemainedInTill;
            }
            private set {
                this._cashRemainedInTill = value; 
            }
        }
        [XmlIgnore()]
        public bool CashRemainedInTillSpecified {
            get {
                return CashRemainedInTill.Count != 0;
            }
        }
        public AssociateAdvance() {
            this._cashRemainedInTill = new System.Collections.ObjectModel.Collection<CashRemainedInTillType>();
        }
    }
    
    [Serializable()]
    [XmlType("AssignTill", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    [XmlRoot("AssignTill", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    public class AssignTill {
        [Required(AllowEmptyStrings = true)]
        [XmlElement("TillID")]
        public string TillId {
            get;
            set;
        }
    }
    [Serializable()]
    [XmlType("AttachTill", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    [XmlRoot("AttachTill", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    public class AttachTill {
        [Required(AllowEmptyStrings = true)]
        [XmlElement("TillID")]
        public string TillId {
            get;
            set;
        }
        [Required(AllowEmptyStrings = true)]
        [XmlElement("WorkstationID")]
        public string WorkstationId {
            get;
            set;
        }
        [XmlElement("CashDrawer")]
        public string CashDrawer {
            get;
            set;
        }
    }
    [Serializable()]
    [XmlType("RemoveTill", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    [XmlRoot("RemoveTill", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    public class RemoveTill {
        [Required(AllowEmptyStrings = true)]
        [XmlElement("TillID")]
        public string TillId {
            get;
            set;
        }
        [Required(AllowEmptyStrings = true)]
        [XmlElement("WorkstationID")]
        public string WorkstationId {
            get;
            set;
        }
        [Required(AllowEmptyStrings = true)]
        [XmlElement("CashDrawer")]
        public string CashDrawer {
            get;
            set;
        }
    }
    [Serializable()]
    [XmlType("TransactionDeal", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    [XmlRoot("TransactionDeal", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    public class TransactionDeal {
        [Required(AllowEmptyStrings = true)]
        [XmlElement("Amount")]
        public DtvAmountType Amount {
            get;
            set;
        }
        [Required(AllowEmptyStrings = true)]
        [XmlElement("PromotionID")]
        public string PromotionId {
            get;
            set;
        }
        [Required(AllowEmptyStrings = true)]
        [XmlElement("ReasonCode")]
        public string ReasonCode {
            get;
            set;
        }
        [Required(AllowEmptyStrings = true)]
        [XmlAttribute("MethodCode")]
        public string MethodCode {
            get;
            set;
        }
        [Required(AllowEmptyStrings = true)]
        [XmlAttribute("VoidFlag")]
        public bool VoidFlag {
            get;
            set;
        }
    }
    [Serializable()]
    [XmlType("Coupon", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    [XmlRoot("Coupon", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    public class Coupon {
        [Required(AllowEmptyStrings = true)]
        [XmlElement("CouponId")]
        public string CouponId {
            get;
            set;
        }
    }

    [Serializable()]
    [XmlType("FlightInformation", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    [XmlRoot("FlightInformation", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    public class FlightInformation {
        [XmlElement("BuyerCategory")]
        public string BuyerCategory {
            get;
            set;
        }
        [XmlElement("TaxCategory")]
        public string TaxCategory {
            get;
            set;
        }
        [XmlElement("FlightCarrier")]
        public string FlightCarrier {
            get;
            set;
        }
        [XmlElement("FlightNumber")]
        public string FlightNumber {
            get;
            set;
        }
        [XmlElement("OriginAirport")]
        public string OriginAirport {
            get;
            set;
        }
        [XmlElement("DestinationAirport")]
        public string DestinationAirport {
            get;
            set;
        }
    }
    [Serializable()]
    [XmlType("AccountCredit", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    [XmlRoot("AccountCredit", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    public class AccountCredit {
        [Required(AllowEmptyStrings = true)]
        [XmlElement("AccountNumber")]
        public string AccountNumber {
            get;
            set;
        }
    }
    [Serializable()]
    [XmlType("EscrowTransferToAccount", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    [XmlRoot("EscrowTransferToAccount", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    public class EscrowTransferToAccount {
        [XmlElement("AccountNumber")]
        public string AccountNumber {
            get;
            set;
        }
        [XmlElement("Amount")]
        public DtvAmountType Amount {
            get;
            set;
        }
    }
    [Serializable()]
    [XmlType("EscrowTransferFromAccount", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    [XmlRoot("EscrowTransferFromAccount", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    public class EscrowTransferFromAccount {
        [XmlElement("AccountNumber")]
        public string AccountNumber {
            get;
            set;
        }
        [XmlElement("AccountCode")]
        public string AccountCode {
            get;
            set;
        }
    }
    [Serializable()]
    [XmlType("DocumentLink", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    [XmlRoot("DocumentLink", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    public class DocumentLink {
        [Required(AllowEmptyStrings = true)]
        [XmlElement("SeriesId")]
        public string SeriesId {
            get;
            set;
        }
        [Required(AllowEmptyStrings = true)]
        [XmlElement("DocumentType")]
        public string DocumentType {
            get;
            set;
        }
    }
}
