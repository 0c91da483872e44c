namespace IxRetail.Namespace
{
    /// <remarks>The export never sets it (ActionSpecified stays false), so no value is named.</remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("TenderAccountInfoAction", Namespace="http://www.nrf-arts.org/IXRetail/namespace/", AnonymousType=true)]
    public enum TenderAccountInfoAction {
    }
}
