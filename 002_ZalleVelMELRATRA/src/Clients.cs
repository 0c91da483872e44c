/*
 * Persists a client identified by a Guid key, with a code of up to ten characters and a name of up
 * to fifty.
 */
using System;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace ZalleVel.MELRATRA
{
    public class Clients : XPLiteObject
    {
        Guid fClientId;
        /// <summary>
        /// With Key(true) on a Guid, XPO generates the key itself for a new object, instead of the
        /// database numbering it as it does for the int keys elsewhere.
        /// </summary>
        [Key(true)]
        public Guid ClientId
        {
            get { return fClientId; }
            set { SetPropertyValue<Guid>(nameof(ClientId), ref fClientId, value); }
        }
        string fCode;
        [Size(10)]
        public string Code
        {
            get { return fCode; }
            set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
        }
        string fName;
        [Size(50)]
        public string Name
        {
            get { return fName; }
            set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
        }

        public Clients(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
}
