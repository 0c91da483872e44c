using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Xstore {
    [Serializable()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [XmlRoot("AssignTillTenderTransfer", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class AssignTillTenderTransfer : TillCountType {
    }
    [Serializable()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [XmlRoot("MidDayTillDeposit", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class MidDayTillDeposit : TillCountType {
    }
    [Serializable()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [XmlRoot("TillClosingCount", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class TillClosingCount : TillCountType {
    }
    [Serializable()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [XmlRoot("TillReconcileCount", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class TillReconcileCount : TillCountType {
    }
    [Serializable()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [XmlRoot("BankDeposit", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class BankDeposit : TillCountType {
    }
    [Serializable()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [XmlRoot("LocalCurrencyPickup", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class LocalCurrencyPickup : TillCountType {
    }
    [Serializable()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [XmlRoot("CashTransfer", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class CashTransfer : TillCountType {
    }
    [Serializable()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [XmlRoot("LocalCurrencyDeposit", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class LocalCurrencyDeposit : TillCountType {
    }
    [Serializable()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [XmlRoot("TillAudit", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class TillAudit : TillCountType {
    }
    [Serializable()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [XmlRoot("StoreBankAudit", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class StoreBankAudit : TillCountType {
    }
    [Serializable()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [XmlRoot("SafeBagAddFunds", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class SafeBagAddFunds : TillCountType {
    }
    [Serializable()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [XmlRoot("DeclareSafeBag", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class DeclareSafeBag : TillCountType {
    }
    [Serializable()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [XmlRoot("StartRemoteCount", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class StartRemoteCount : TillCountType {
    }
    [Serializable()]
    [GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [XmlRoot("EndRemoteCount", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class EndRemoteCount : TillCountType {
    }
}
