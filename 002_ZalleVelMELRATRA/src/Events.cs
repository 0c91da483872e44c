/*
 * Persists a named event that products, buyer plan products and promotion details refer to. Each
 * of the three collections is loaded on first access through GetCollection, matched by association
 * name. ToString returns Name, so lists and lookups show the event by its name.
 */
using DevExpress.Xpo;
using System.Drawing;

namespace ZalleVel.MELRATRA
{
    public class Events : XPLiteObject
    {
        int fEventId;
        [Key(true)]
        public int EventId
        {
            get { return fEventId; }
            set { SetPropertyValue("EventId", ref fEventId, value); }
        }
        string fName;
        /// <summary>
        /// Size(500) widens the Name column beyond XPO's default string length.
        /// </summary>
        [Size(500)]
        public string Name
        {
            get { return fName; }
            set { SetPropertyValue("Name", ref fName, value); }
        }

        [Association("ProductsReferencesEvents")]
        public XPCollection<Products> ProductsCollection
        {
            get { return GetCollection<Products>(nameof(ProductsCollection)); }
        }

        [Association("BuyerPlanProductsReferencesEvents")]
        public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection
        {
            get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
        }

        [Association("PromotionDetailsReferencesEvents")]
        public XPCollection<PromotionDetails> PromotionDetailsCollection
        {
            get { return GetCollection<PromotionDetails>(nameof(PromotionDetailsCollection)); }
        }

        public Events(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
        /// <summary>
        /// Returns Name as stored, so an event without a name yields null rather than the type
        /// name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

}
