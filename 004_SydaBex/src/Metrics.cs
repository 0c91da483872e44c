/*
 * XmlSerializer classes for a metrics document whose root element is Metrics. The tree runs from
 * Metrics to Properties, and from ReportData to Report to Object to repeated Count entries.
 * Properties marked XmlAttribute map to attributes of their element. The rest map to child
 * elements named after the property. Every type is a field-backed property bag with no logic, and
 * a reference-typed level stays null when its element is absent.
 */
using System;
using System.Xml.Serialization;

#pragma warning disable IDE1006
/// <summary>
/// Only Metrics carries XmlRoot, so it is the type to build the serializer for. The root must be
/// named Metrics and sit in no namespace, or Deserialize throws.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public class Metrics
{

	/// <summary>
	/// Filled from the Properties child element, and null when that element is missing.
	/// </summary>
	private MetricsProperties propertiesField;

	/// <summary>
	/// Filled from the ReportData child element; the counters sit several levels below it.
	/// </summary>
	private MetricsReportData reportDataField;

	private string siteIdField;

	private string sitenameField;

	private string deviceIdField;

	private string devicenameField;

	private string divisionIdField;

	private string entranceNumberField;

	public MetricsProperties Properties
	{
		get
		{
			return this.propertiesField;
		}
		set
		{
			this.propertiesField = value;
		}
	}

	public MetricsReportData ReportData
	{
		get
		{
			return this.reportDataField;
		}
		set
		{
			this.reportDataField = value;
		}
	}

	/// <summary>
	/// The root's identity attributes are all strings, so any text, including non-numeric ids, is
	/// read without a parse error.
	/// </summary>
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string SiteId
	{
		get
		{
			return this.siteIdField;
		}
		set
		{
			this.siteIdField = value;
		}
	}

	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string EntranceNumber
	{
		get
		{
			return this.entranceNumberField;
		}
		set
		{
			this.entranceNumberField = value;
		}
	}

	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string Sitename
	{
		get
		{
			return this.sitenameField;
		}
		set
		{
			this.sitenameField = value;
		}
	}

	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string DeviceId
	{
		get
		{
			return this.deviceIdField;
		}
		set
		{
			this.deviceIdField = value;
		}
	}

	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string Devicename
	{
		get
		{
			return this.devicenameField;
		}
		set
		{
			this.devicenameField = value;
		}
	}

	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string DivisionId
	{
		get
		{
			return this.divisionIdField;
		}
		set
		{
			this.divisionIdField = value;
		}
	}
}

/// <summary>
/// Device details carried as child elements of Properties, each named after its property; none of
/// them map to attributes.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class MetricsProperties
{

	private string versionField;

	/// <summary>
	/// TransmitTime, HttpPort and HttpsPort are uint. Text that is not a non-negative integer makes
	/// the whole Deserialize call fail, and an absent element leaves 0.
	/// </summary>
	private uint transmitTimeField;

	private string macAddressField;

	private string ipAddressField;

	private string hostNameField;

	private uint httpPortField;

	private uint httpsPortField;

	private string timezoneField;

	private string timezoneNameField;

	/// <summary>
	/// The element name comes from the property DST, not from this field's name.
	/// </summary>
	private string dSTField;

	private string hwPlatformField;

	private string serialNumberField;

	private string deviceTypeField;

	private string swReleaseField;

	public string Version
	{
		get
		{
			return this.versionField;
		}
		set
		{
			this.versionField = value;
		}
	}

	public uint TransmitTime
	{
		get
		{
			return this.transmitTimeField;
		}
		set
		{
			this.transmitTimeField = value;
		}
	}

	public string MacAddress
	{
		get
		{
			return this.macAddressField;
		}
		set
		{
			this.macAddressField = value;
		}
	}

	public string IpAddress
	{
		get
		{
			return this.ipAddressField;
		}
		set
		{
			this.ipAddressField = value;
		}
	}

	public string HostName
	{
		get
		{
			return this.hostNameField;
		}
		set
		{
			this.hostNameField = value;
		}
	}

	public uint HttpPort
	{
		get
		{
			return this.httpPortField;
		}
		set
		{
			this.httpPortField = value;
		}
	}

	public uint HttpsPort
	{
		get
		{
			return this.httpsPortField;
		}
		set
		{
			this.httpsPortField = value;
		}
	}

	public string Timezone
	{
		get
		{
			return this.timezoneField;
		}
		set
		{
			this.timezoneField = value;
		}
	}

	public string TimezoneName
	{
		get
		{
			return this.timezoneNameField;
		}
		set
		{
			this.timezoneNameField = value;
		}
	}

	public string DST
	{
		get
		{
			return this.dSTField;
		}
		set
		{
			this.dSTField = value;
		}
	}

	public string HwPlatform
	{
		get
		{
			return this.hwPlatformField;
		}
		set
		{
			this.hwPlatformField = value;
		}
	}

	public string SerialNumber
	{
		get
		{
			return this.serialNumberField;
		}
		set
		{
			this.serialNumberField = value;
		}
	}

	public string DeviceType
	{
		get
		{
			return this.deviceTypeField;
		}
		set
		{
			this.deviceTypeField = value;
		}
	}

	public string SwRelease
	{
		get
		{
			return this.swReleaseField;
		}
		set
		{
			this.swReleaseField = value;
		}
	}
}

/// <summary>
/// Holds the single Report element and the Interval attribute of ReportData.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class MetricsReportData
{

	private MetricsReportDataReport reportField;

	private uint intervalField;

	public MetricsReportDataReport Report
	{
		get
		{
			return this.reportField;
		}
		set
		{
			this.reportField = value;
		}
	}

	/// <summary>
	/// Parsed as an unsigned integer; an absent attribute leaves 0.
	/// </summary>
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public uint Interval
	{
		get
		{
			return this.intervalField;
		}
		set
		{
			this.intervalField = value;
		}
	}
}

/// <summary>
/// A dated report holding one Object element.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class MetricsReportDataReport
{

	private MetricsReportDataReportObject objectField;

	private System.DateTime dateField;

	public MetricsReportDataReportObject Object
	{
		get
		{
			return this.objectField;
		}
		set
		{
			this.objectField = value;
		}
	}

	/// <summary>
	/// DataType date maps to xs:date text of year, month and day. The time part of the DateTime is
	/// not written, so it is lost on a round trip.
	/// </summary>
	[System.Xml.Serialization.XmlAttributeAttribute(DataType = "date")]
	public System.DateTime Date
	{
		get
		{
			return this.dateField;
		}
		set
		{
			this.dateField = value;
		}
	}
}

/// <summary>
/// One counted object with its identity attributes and its Count entries.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class MetricsReportDataReportObject
{

	private MetricsReportDataReportObjectCount[] countField;

	private string idField;

	private string deviceIdField;

	private string devicenameField;

	private string objectTypeField;

	private string nameField;

	/// <summary>
	/// XmlElement on the array makes each Count element a direct child of Object, with no wrapper
	/// element. The entries are kept in document order.
	/// </summary>
	[System.Xml.Serialization.XmlElementAttribute("Count")]
	public MetricsReportDataReportObjectCount[] Count
	{
		get
		{
			return this.countField;
		}
		set
		{
			this.countField = value;
		}
	}

	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string Id
	{
		get
		{
			return this.idField;
		}
		set
		{
			this.idField = value;
		}
	}

	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string DeviceId
	{
		get
		{
			return this.deviceIdField;
		}
		set
		{
			this.deviceIdField = value;
		}
	}

	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string Devicename
	{
		get
		{
			return this.devicenameField;
		}
		set
		{
			this.devicenameField = value;
		}
	}

	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string ObjectType
	{
		get
		{
			return this.objectTypeField;
		}
		set
		{
			this.objectTypeField = value;
		}
	}

	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string Name
	{
		get
		{
			return this.nameField;
		}
		set
		{
			this.nameField = value;
		}
	}
}

/// <summary>
/// One counting period, with every value carried as an attribute.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class MetricsReportDataReportObjectCount
{

	private System.DateTime startTimeField;

	private System.DateTime endTimeField;

	private string unixStartTimeField;

	private uint entersField;

	private uint exitsField;

	private string statusField;

	/// <summary>
	/// DataType time maps to xs:time text, so only the time of day is carried for StartTime and
	/// EndTime; their date part is not serialized.
	/// </summary>
	[System.Xml.Serialization.XmlAttributeAttribute(DataType = "time")]
	public System.DateTime StartTime
	{
		get
		{
			return this.startTimeField;
		}
		set
		{
			this.startTimeField = value;
		}
	}

	[System.Xml.Serialization.XmlAttributeAttribute(DataType = "time")]
	public System.DateTime EndTime
	{
		get
		{
			return this.endTimeField;
		}
		set
		{
			this.endTimeField = value;
		}
	}

	/// <summary>
	/// Kept as a string, so no numeric parse happens when reading it.
	/// </summary>
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string UnixStartTime
	{
		get
		{
			return this.unixStartTimeField;
		}
		set
		{
			this.unixStartTimeField = value;
		}
	}

	/// <summary>
	/// Enters and Exits are uint: a negative or non-numeric value fails deserialization, and a
	/// missing attribute leaves 0.
	/// </summary>
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public uint Enters
	{
		get
		{
			return this.entersField;
		}
		set
		{
			this.entersField = value;
		}
	}

	[System.Xml.Serialization.XmlAttributeAttribute()]
	public uint Exits
	{
		get
		{
			return this.exitsField;
		}
		set
		{
			this.exitsField = value;
		}
	}

	/// <summary>
	/// Free text; this class enforces no set of allowed values.
	/// </summary>
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string Status
	{
		get
		{
			return this.statusField;
		}
		set
		{
			this.statusField = value;
		}
	}
}


#pragma warning restore IDE1006
