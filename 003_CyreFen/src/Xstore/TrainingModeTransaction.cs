namespace Xstore {
    /// <remarks>The export fills no field of it.</remarks>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("TrainingModeTransaction", Namespace = "http://www.datavantagecorp.com/xstore/")]
    [System.Xml.Serialization.XmlTypeAttribute("TrainingModeTransaction", Namespace = "http://www.datavantagecorp.com/xstore/", AnonymousType = true)]
    public class TrainingModeTransaction {
    }
}
