using DevExpress.Xpo;

namespace ZalleVel.MELRATRADataModelCode {
    /// <summary>
    /// Link row pairing one product with one promotion type; nothing in this class stops the same
    /// pair being stored twice.
    /// </summary>
    public class ProductPromotionTypeExclusions : XPLiteObject {
        int fProductPromotionTypeExclusionId;   [Key(true)]
        public int ProductPromotionTypeExclusionId {
            get => fProductPromotionTypeExclusionId;
            set => SetPropertyValue<int>("ProductPromotionTypeExclusionId", ref fProductPromotionTypeExclusionId, value);
        }

        /// <summary>
        /// The Association name must match the one on the Products side exactly, or XPO cannot pair
        /// the two ends of the relation.
        /// </summary>
        ZalleVel.MELRATRA.Products fProductId;
        [Association(@"ProductPromotionTypeExclusionsReferencesProducts")]
        public ZalleVel.MELRATRA.Products ProductId {
            get => fProductId;
            set => SetPropertyValue<ZalleVel.MELRATRA.Products>("ProductId", ref fProductId, value);
        }
        /// <summary>
        /// Same rule as above for the PromotionTypes end of the relation.
        /// </summary>
        ZalleVel.MELRATRA.PromotionTypes fPromotionTypeId;
        [Association(@"ProductPromotionTypeExclusionsReferencesPromotionTypes")]
        public ZalleVel.MELRATRA.PromotionTypes PromotionTypeId {
            get => fPromotionTypeId;
            set => SetPropertyValue<ZalleVel.MELRATRA.PromotionTypes>("PromotionTypeId", ref fPromotionTypeId, value);
        }

        public ProductPromotionTypeExclusions(Session session) : base(session) { }
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
    }
}
