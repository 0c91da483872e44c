/*
 * Adds nothing to TillCountType; only the XML root element name differs.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Xstore {
    [Serializable()]
    [DesignerCategory("code")]
    [XmlRoot("BeginTillCount", Namespace = "http://www.datavantagecorp.com/xstore/")]
    public class BeginTillCount : TillCountType {
    }
}
