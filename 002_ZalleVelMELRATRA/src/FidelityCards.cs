/*
 * Stores the loyalty card of a contact: its card type, barcode, enabled flag, activation store and
 * time, and a pending request time. The contact reference itself is the primary key, so a contact
 * has at most one row here. The card joins its type's FidelityCardsCollection through a named
 * association.
 */
using DevExpress.Xpo;
using System;
using System.Drawing;

namespace ZalleVel.MELRATRA
{
    public class FidelityCards : XPLiteObject
    {
        Contacts fContactId;
        /// <summary>
        /// Key without true is not generated, so ContactId must be set before the first save.
        /// Giving a second card the same contact collides with the existing row's key.
        /// </summary>
        [Key, Association("FidelityCardsReferencesContacts")]
        public Contacts ContactId
        {
            get { return fContactId; }
            set { SetPropertyValue("ContactId", ref fContactId, value); }
        }
        FidelityCardTypes fFidelityCardTypeId;
        [Association("FidelityCardsReferencesFidelityCardTypes")]
        public FidelityCardTypes FidelityCardTypeId
        {
            get { return fFidelityCardTypeId; }
            set { SetPropertyValue("FidelityCardTypeId", ref fFidelityCardTypeId, value); }
        }
        string fCardBarcode;
        /// <summary>
        /// The unique index spans the whole table, so two cards cannot share a barcode, and a
        /// duplicate fails when the session commits. The barcode is capped at 50 characters.
        /// </summary>
        [Indexed(Name = "IDX_FidelityCardsBarcodeUNQ", Unique = true), Size(50)]
        public string CardBarcode
        {
            get { return fCardBarcode; }
            set { SetPropertyValue("CardBarcode", ref fCardBarcode, value); }
        }
        bool fIsEnabled;
        public bool IsEnabled
        {
            get { return fIsEnabled; }
            set { SetPropertyValue("IsEnabled", ref fIsEnabled, value); }
        }
        /// <summary>
        /// ActivationStoreId may be null, and the card then appears in no store's collection.
        /// </summary>
        Stores fActivationStoreId;
        [Association("FidelityCardsReferencesStores")]
        public Stores ActivationStoreId
        {
            get { return fActivationStoreId; }
            set { SetPropertyValue("ActivationStoreId", ref fActivationStoreId, value); }
        }
        /// <summary>
        /// ActivationTime and PendingRequestTime are non-nullable, so a card never activated, or
        /// with no pending request, holds DateTime.MinValue rather than null.
        /// </summary>
        DateTime fActivationTime;
        public DateTime ActivationTime
        {
            get { return fActivationTime; }
            set { SetPropertyValue("ActivationTime", ref fActivationTime, value); }
        }
        DateTime fPendingRequestTime;
        public DateTime PendingRequestTime
        {
            get { return fPendingRequestTime; }
            set { SetPropertyValue("PendingRequestTime", ref fPendingRequestTime, value); }
        }

        public FidelityCards(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }

    }

}
