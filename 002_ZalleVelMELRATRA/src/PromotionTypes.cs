using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace ZalleVel.MELRATRA
{
    public class PromotionTypes : XPLiteObject
    {
        public PromotionTypes(Session session) : base(session)
        {
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        int fPromotionTypeId;
        [Key(true)]
        public int PromotionTypeId
        {
            get
            {
                return fPromotionTypeId;
            }
            set
            {
                SetPropertyValue<int>("PromotionTypeId", ref fPromotionTypeId, value);
            }
        }
        string fName;
        [Size(500)]
        public string Name
        {
            get
            {
                return fName;
            }
            set
            {
                SetPropertyValue<string>("Name", ref fName, value);
            }
        }
        string fCode;
        [Size(10)]
        public string Code
        {
            get
            {
                return fCode;
            }
            set
            {
                SetPropertyValue<string>("Code", ref fCode, value);
            }
        }
        /// <summary>
        /// This collection is paired by name with Promotions.PromotionTypeId and is loaded from the
        /// database on first access.
        /// </summary>
        [Association(@"PromotionsReferencesPromotionTypes")]
        public XPCollection<Promotions> PromotionsCollection
        {
            get
            {
                return GetCollection<Promotions>("PromotionsCollection");
            }
        }

        /// <summary>
        /// This association is typed from the MELRATRADataModelCode namespace, not from
        /// ZalleVel.MELRATRA.
        /// </summary>
        [Association(@"ProductPromotionTypeExclusionsReferencesPromotionTypes")]
        public XPCollection<MELRATRADataModelCode.ProductPromotionTypeExclusions> ProductPromotionTypeExclusionsCollection
        {
            get
            {
                return GetCollection<MELRATRADataModelCode.ProductPromotionTypeExclusions>("ProductPromotionTypeExclusionsCollection");
            }
        }

        /// <summary>
        /// Returns Name unchanged, so anything that displays the type through ToString shows
        /// nothing when Name is null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
