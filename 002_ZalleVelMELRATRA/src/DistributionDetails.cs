/*
 * Persistent detail row of a distribution, linking it to a store and a product family with an
 * integer Weight; the association name matches the collection on Distributions, so setting
 * DistributionId places the row in that collection.
 */
using DevExpress.Xpo;


namespace ZalleVel.MELRATRA
{
    public class DistributionDetails : XPLiteObject { public DistributionDetails(Session session) : base(session) { }

        public override void AfterConstruction() {
            base.AfterConstruction();
        }

        int fDistributionDetailId;
        [Key(true)]
        public int DistributionDetailId {
            get { return fDistributionDetailId; }
            set { SetPropertyValue("DistributionDetailId", ref fDistributionDetailId, value); }
        }

        Distributions fDistributionId;
        [Association("DistributionDetailsReferencesDistributions")]
        public Distributions DistributionId {
            get { return fDistributionId; }
            set { SetPropertyValue("DistributionId", ref fDistributionId, value); }
        }

        Stores fStoreId;
        [Association("DistributionDetailsReferencesStores")]
        public Stores StoreId {
            get { return fStoreId; }
            set { SetPropertyValue("StoreId", ref fStoreId, value); }
        }

        ProductFamilies fProductFamilyId;
        [Association("DistributionDetailsReferencesProductFamilies")]
        public ProductFamilies ProductFamilyId {
            get { return fProductFamilyId; }
            set { SetPropertyValue("ProductFamilyId", ref fProductFamilyId, value); }
        }

        int fWeight;
        public int Weight {
            get { return fWeight; }
            set { SetPropertyValue("Weight", ref fWeight, value); }
        }        

        /// <summary>
        /// Rate is a public field marked NonPersistent rather than a tracked property. XPO neither
        /// stores nor reloads it and raises no change notification for it, so it starts at 0 and
        /// keeps only what code assigns while this object instance lives.
        /// </summary>
        [NonPersistent]
        public decimal Rate;

    }

}
