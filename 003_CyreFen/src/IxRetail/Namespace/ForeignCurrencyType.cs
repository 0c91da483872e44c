namespace IxRetail.Namespace
{
    /// <remarks>The export fills no field of it.</remarks>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("ForeignCurrencyType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class ForeignCurrencyType {
    }
}
