/*
 * Defines the SOAP envelope that XmlSerializer writes to post a raw POSLog string. The Envelope
 * holds an empty Header and a Body, and the Body's postTransaction element carries the text.
 */
using System.Xml;
using System.Xml.Serialization;

namespace CyreFen.Connectors.Mivavik___SAP.Models
{
    [XmlRoot("Envelope", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class SoapEnvelope
    {
        [XmlElement("Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public SoapBody Body { get; set; }

        /// <summary>
        /// These declarations make the serializer write the soapenv and urn prefixes on the root
        /// element instead of generated prefixes.
        /// </summary>
        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces Xmlns = new XmlSerializerNamespaces(
            new[] { new XmlQualifiedName("soapenv", "http://schemas.xmlsoap.org/soap/envelope/"),
            new XmlQualifiedName("urn", "urn:mivavik:xstore:sales:poslog") });

        [XmlElement("Header", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public SoapHeader Header { get; set; } = new SoapHeader();
    }

    public class SoapHeader
    {

    }

    public class SoapBody
    {
        [XmlElement("postTransaction", Namespace = "http://v1.ws.poslog.xcenter.dtv/")]
        public PostTransaction PostTransaction { get; set; }
    }

    public class PostTransaction
    {
        /// <summary>
        /// The POSLog travels as a plain string, so the serializer escapes its markup as element
        /// text instead of nesting it as XML.
        /// </summary>
        [XmlElement("rawPoslogString")]
        public string RawPoslogString { get; set; }

        /// <summary>
        /// Declares the ns2 and S prefixes on postTransaction, so its namespace is written with the
        /// ns2 prefix.
        /// </summary>
        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces Xmlns = new XmlSerializerNamespaces(
        new[] { new XmlQualifiedName("ns2", "http://v1.ws.poslog.xcenter.dtv/"),
        new XmlQualifiedName("S", "http://schemas.xmlsoap.org/soap/envelope/") });
    }
}
