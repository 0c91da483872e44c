/*
 * Maps a business-to-business price list with a database-generated key and its destination
 * contact.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Business-to-business price list addressed to a contact.
/// </summary>
public class B2BPriceLists : XPLiteObject {
    public B2BPriceLists(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fB2BPriceListId;
    [Key(true)]
    public int B2BPriceListId {
        get { return fB2BPriceListId; }
        set { SetPropertyValue<int>(nameof(B2BPriceListId), ref fB2BPriceListId, value); }
    }

    Contacts fDestinationContactId;
    /// <summary>
    /// The association name breaks the usual "...References..." pattern; XPO matches the two ends
    /// by this string only, so the Contacts side must use exactly "DestinationContactId".
    /// </summary>
    [Association("DestinationContactId")]
    public Contacts DestinationContactId {
        get { return fDestinationContactId; }
        set { SetPropertyValue<Contacts>(nameof(DestinationContactId), ref fDestinationContactId, value); }
    }
}
