/*
 * Persists one named customization of a client resource: the owning client, the resource it
 * customizes, a name, an attribute, a description and a free-text value. Both references are plain
 * foreign keys with no association. Neither Clients nor ClientResources exposes a collection of
 * customizations, and nothing here checks that the resource belongs to the same client.
 */
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace ZalleVel.MELRATRA
{
    public class ClientCustomizations : XPLiteObject
    {
        int fCustomizationId;
        [Key(true)]
        public int CustomizationId
        {
            get { return fCustomizationId; }
            set { SetPropertyValue<int>(nameof(CustomizationId), ref fCustomizationId, value); }
        }
        ZalleVel.MELRATRA.Clients fClientId;
        /// <summary>
        /// The column type follows the Clients key, which is a Guid, rather than the int used by
        /// this class's own key.
        /// </summary>
        public ZalleVel.MELRATRA.Clients ClientId
        {
            get { return fClientId; }
            set { SetPropertyValue<ZalleVel.MELRATRA.Clients>(nameof(ClientId), ref fClientId, value); }
        }
        ZalleVel.MELRATRA.ClientResources fResourceId;
        public ZalleVel.MELRATRA.ClientResources ResourceId
        {
            get { return fResourceId; }
            set { SetPropertyValue<ZalleVel.MELRATRA.ClientResources>(nameof(ResourceId), ref fResourceId, value); }
        }
        string fCustomizationName;
        [Size(50)]
        public string CustomizationName
        {
            get { return fCustomizationName; }
            set { SetPropertyValue<string>(nameof(CustomizationName), ref fCustomizationName, value); }
        }
        string fCustomizationAttribute;
        [Size(50)]
        public string CustomizationAttribute
        {
            get { return fCustomizationAttribute; }
            set { SetPropertyValue<string>(nameof(CustomizationAttribute), ref fCustomizationAttribute, value); }
        }
        string fCustomizationDescription;
        [Size(500)]
        public string CustomizationDescription
        {
            get { return fCustomizationDescription; }
            set { SetPropertyValue<string>(nameof(CustomizationDescription), ref fCustomizationDescription, value); }
        }
        /// <summary>
        /// Without a Size attribute the value gets XPO's default string length of 100, shorter than
        /// the 500 allowed for the description. Longer values need a Size change and a schema
        /// update.
        /// </summary>
        string fCustomizationValue;
        public string CustomizationValue
        {
            get { return fCustomizationValue; }
            set { SetPropertyValue<string>(nameof(CustomizationValue), ref fCustomizationValue, value); }
        }
        public ClientCustomizations(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
}
