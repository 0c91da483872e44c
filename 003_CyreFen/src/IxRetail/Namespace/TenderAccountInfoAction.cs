namespace IxRetail.Namespace
{
    /// <remarks>
    /// The export never sets it (ActionSpecified stays false). The serializer needs one value; it
    /// is named like the Action the export writes on amounts.
    /// </remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("TenderAccountInfoAction", Namespace="http://www.nrf-arts.org/IXRetail/namespace/", AnonymousType=true)]
    public enum TenderAccountInfoAction {
        Replace,
    }
}
