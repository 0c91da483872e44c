/*
 * Persistent link from one contact to another, keyed by a Guid that XPO generates because Key is
 * set to auto-generate. Both ends reference Contacts, so each end needs its own association name.
 * XPO pairs each name with a matching collection on Contacts, and sharing one name would merge the
 * two relationships.
 */
using System;
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA  {
    public class ContactLinks : XPLiteObject {
        Guid fContactLinkId;
        [Key(true)]
        public Guid ContactLinkId {
            get { return fContactLinkId; }
            set { SetPropertyValue<Guid>("ContactLinkId", ref fContactLinkId, value); }
        }
        Contacts fParentContactId;
        [Association("ContactLinksReferencesContacts1")]
        public Contacts ParentContactId {
            get { return fParentContactId; }
            set { SetPropertyValue<Contacts>("ParentContactId", ref fParentContactId, value); }
        }
        Contacts fChildContactId;
        [Association("ContactLinksReferencesContacts")]
        public Contacts ChildContactId {
            get { return fChildContactId; }
            set { SetPropertyValue<Contacts>("ChildContactId", ref fChildContactId, value); }
        }
        public ContactLinks(Session session) : base(session) { }
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
    }
}
