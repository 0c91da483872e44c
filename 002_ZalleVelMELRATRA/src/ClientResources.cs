/*
 * Persists a client resource: the owning client, a name, a description and an icon kept as raw
 * bytes.
 */
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace ZalleVel.MELRATRA
{
    public class ClientResources : XPLiteObject
    {
        int fResourceId;
        [Key(true)]
        public int ResourceId
        {
            get { return fResourceId; }
            set { SetPropertyValue<int>(nameof(ResourceId), ref fResourceId, value); }
        }
        ZalleVel.MELRATRA.Clients fClientId;
        /// <summary>
        /// A plain reference without an association, so Clients exposes no collection of its
        /// resources; the column takes the Guid type of the Clients key.
        /// </summary>
        public ZalleVel.MELRATRA.Clients ClientId
        {
            get { return fClientId; }
            set { SetPropertyValue<ZalleVel.MELRATRA.Clients>(nameof(ClientId), ref fClientId, value); }
        }
        string fResourceName;
        [Size(50)]
        public string ResourceName
        {
            get { return fResourceName; }
            set { SetPropertyValue<string>(nameof(ResourceName), ref fResourceName, value); }
        }
        string fResourceDescription;
        [Size(500)]
        public string ResourceDescription
        {
            get { return fResourceDescription; }
            set { SetPropertyValue<string>(nameof(ResourceDescription), ref fResourceDescription, value); }
        }
        byte[] fResourceIcon;
        /// <summary>
        /// SizeAttribute.Unlimited maps the icon to the database's largest binary type so an image
        /// of any length fits, and a null array stores a null column.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public byte[] ResourceIcon
        {
            get { return fResourceIcon; }
            set { SetPropertyValue<byte[]>(nameof(ResourceIcon), ref fResourceIcon, value); }
        }
        public ClientResources(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
}
