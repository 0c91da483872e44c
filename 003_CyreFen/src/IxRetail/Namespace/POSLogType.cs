using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml;
using Xstore;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
namespace IxRetail.Namespace
{
	[Serializable()]
	[GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
	[XmlType("POSLogType", Namespace = "http://www.nrf-arts.org/IXRetail/namespace/")]
	[XmlRoot("POSLog", Namespace = "http://www.nrf-arts.org/IXRetail/namespace/")]
	[DesignerCategory("code")]
	[DebuggerStepThrough()]
	public class PosLogType
	{
		[XmlAttribute("schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
		public string SchemaLocation = "http://www.nrf-arts.org/IXRetail/namespace/ POSLog.xsd";
		[XmlIgnore()]
		private System.Collections.ObjectModel.Collection<TransactionType> _transaction;
		[Required(AllowEmptyStrings = true)]
		[XmlElement("Transaction")]
		public System.Collections.ObjectModel.Collection<TransactionType> Transaction
		{
			get
			{
				return _transaction;
			}
			private set
			{
				this._transaction = value;
			}
		}
		public PosLogType()
		{
			this._transaction = new System.Collections.ObjectModel.Collection<TransactionType>();
		}
	}
	[Serializable()]
	[GeneratedCode("XmlSchemaClassGenerator", "2.1.1183.0")]
	[XmlType("TransactionType", Namespace = "http://www.nrf-arts.org/IXRetail/namespace/")]
	[DesignerCategory("code")]
	[DebuggerStepThrough()]
	public class TransactionType
	{
        [XmlNamespaceDeclarations]
        [Required(AllowEmptyStrings = true)]
		[XmlElement("OrganizationID", Namespace = "http://www.datavantagecorp.com/xstore/")]
		public string OrganizationId
		{
			get;
			set;
		}
		[Required(AllowEmptyStrings = true)]
		[XmlElement("RetailStoreID")]
		public string RetailStoreId
		{
			get;
			set;
		}
		[Required(AllowEmptyStrings = true)]
		[XmlElement("WorkstationID")]
		public string WorkstationId
		{
			get;
			set;
		}
		[XmlElement("TillID")]
		public string TillId
		{
			get;
			set;
		}
		[XmlElement("CashDrawerID", Namespace = "http://www.datavantagecorp.com/xstore/")]
		public string CashDrawerId
		{
			get;
			set;
		}
		[Required(AllowEmptyStrings = true)]
		[XmlElement("SequenceNumber")]
		public string SequenceNumber
		{
			get;
			set;
		}
		[Required(AllowEmptyStrings = true)]
		[XmlElement("BusinessDayDate", DataType = "date")]
		public System.DateTime BusinessDayDate
		{
			get;
			set;
		}
		[Required(AllowEmptyStrings = true)]
		[XmlElement("BeginDateTime", DataType = "dateTime")]
		public System.DateTime BeginDateTime
		{
			get;
			set;
		}
		[XmlElement("EndDateTime", DataType = "dateTime")]
		public System.DateTime EndDateTime
		{
			get;
			set;
		}
		[XmlIgnore()]
		public bool EndDateTimeSpecified
		{
			get;
			set;
		}
		[XmlElement("OperatorID")]
		public string OperatorId
		{
			get;
			set;
		}
		[Required(AllowEmptyStrings = true)]
		[XmlElement("CurrencyCode")]
		public string CurrencyCode
		{
			get;
			set;
		}
		[XmlElement("ForeignCurrencyExchangeRate", Namespace = "http://www.datavantagecorp.com/xstore/")]
		public ForeignCurrencyExchangeRate ForeignCurrencyExchangeRate
		{
			get;
			set;
		}
		[XmlElement("TenderControlTransaction")]
		public TenderControlTransactionType TenderControlTransaction
		{
			get;
			set;
		}
		[XmlElement("TillControlTransaction")]
		public TillControlTransactionType TillControlTransaction
		{
			get;
			set;
		}
		[XmlIgnore()]
		private System.Collections.ObjectModel.Collection<LineItemType> _tenderExchange;
		[XmlArray("TenderExchange")]
		[XmlArrayItem("LineItem", Namespace = "http://www.nrf-arts.org/IXRetail/namespace/")]
		public System.Collections.ObjectModel.Collection<LineItemType> TenderExchange
		{
			get
			{
				return _tenderExchange;
			}
			private set
			{
				this._tenderExchange = value;
			}
		}
		[XmlIgnore()]
		public bool TenderExchangeSpecified
		{
			get
			{
				return TenderExchange.Count != 0;
			}
		}
		[XmlElement("ControlTransaction")]
		public ControlTransactionType ControlTransaction
		{
			get;
			set;
		}
		[XmlElement("EscrowTransaction")]
		public EscrowTransactionType EscrowTransaction
		{
			get;
			set;
		}
		[XmlElement("TimeClockTransaction", Namespace = "http://www.datavantagecorp.com/xstore/")]
		public TimeClockTransaction TimeClockTransaction
		{
			get;
			set;
		}
		[XmlElement("TrainingModeTransaction", Namespace = "http://www.datavantagecorp.com/xstore/")]
		public TrainingModeTransaction TrainingModeTransaction
		{
			get;
			set;
		}
		[XmlElement("POSLogControlTransaction")]
		public PosLogControlTransactionType PosLogControlTransaction
		{
			get;
			set;
		}
		[XmlElement("PosTransactionProperties", Namespace = "http://www.datavantagecorp.com/xstore/")]
		public System.Collections.ObjectModel.Collection<PosTransactionPropertiesType> PosTransactionProperties
		{
			get
			{
				return _posTransactionProperties;
			}
			private set
			{
				this._posTransactionProperties = value;
			}
		}
		[XmlIgnore()]
		public bool PosTransactionPropertiesSpecified
		{
			get
			{
				return PosTransactionProperties.Count != 0;
			}
		}
		[XmlIgnore()]
		private System.Collections.ObjectModel.Collection<InventoryTransactionType> _inventoryTransaction;
		[XmlElement("InventoryTransaction")]
		public System.Collections.ObjectModel.Collection<InventoryTransactionType> InventoryTransaction
		{
			get
			{
				return _inventoryTransaction;
			}
			private set
			{
				this._inventoryTransaction = value;
			}
		}
		[XmlIgnore()]
		public bool InventoryTransactionSpecified
		{
			get
			{
				return InventoryTransaction.Count != 0;
			}
		}
		[XmlElement("RetailTransaction")]
		public RetailTransactionType RetailTransaction
		{
			get;
			set;
		}
		[XmlAttribute("CancelFlag")]
		public bool CancelFlag
		{
			get;
			set;
		}
		[XmlIgnore()]
		public bool CancelFlagSpecified
		{
			get;
			set;
		}
		[XmlAttribute("TrainingModeFlag")]
		public bool TrainingModeFlag
		{
			get;
			set;
		}
		[XmlIgnore()]
		public bool TrainingModeFlagSpecified
		{
			get;
			set;
		}
		[XmlAttribute("OfflineFlag")]
		public bool OfflineFlag
		{
			get;
			set;
		}
		[XmlIgnore()]
		public bool OfflineFlagSpecified
		{
			get;
			set;
		}
		[XmlElement("FiscalNumber", Namespace = "http://www.datavantagecorp.com/xstore/")]
		public string FiscalNumber
		{
			get;
			set;
		}
		[XmlElement("DeviceId", Namespace = "http://www.datavantagecorp.com/xstore/")]
		public string DeviceId
		{
			get;
			set;
		}
		[XmlElement("FiscalSessionNumber", Namespace = "http://www.datavantagecorp.com/xstore/")]
		public string FiscalSessionNumber
		{
			get;
			set;
		}
		[XmlAttribute("TransactionType", Namespace = "http://www.datavantagecorp.com/xstore/", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
		public string TransactionTypeProperty
		{
			get;
			set;
		}
		[XmlAttribute("AppVersion", Namespace = "http://www.datavantagecorp.com/xstore/", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
		public string AppVersion
		{
			get;
			set;
		}
		[XmlAttribute("crossChannelReturn", Namespace = "http://www.datavantagecorp.com/xstore/", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
		public bool CrossChannelReturn
		{
			get;
			set;
		}
		[XmlIgnore()]
		public bool CrossChannelReturnSpecified
		{
			get;
			set;
		}
		[XmlAttribute("InventoryDocumentSubType", Namespace = "http://www.datavantagecorp.com/xstore/", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
		public string InventoryDocumentSubType
		{
			get;
			set;
		}
		[XmlAttribute("InventoryDocumentType", Namespace = "http://www.datavantagecorp.com/xstore/", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
		public string InventoryDocumentType
		{
			get;
			set;
		}
		[XmlIgnore()]
		private System.Collections.ObjectModel.Collection<PosTransactionPropertiesType> _posTransactionProperties;
		public TransactionType()
		{
			this._posTransactionProperties = new System.Collections.ObjectModel.Collection<PosTransactionPropertiesType>();
			this._tenderExchange = new System.Collections.ObjectModel.Collection<LineItemType>();
			this._inventoryTransaction = new System.Collections.ObjectModel.Collection<InventoryTransactionType>();
		}
	}
}
