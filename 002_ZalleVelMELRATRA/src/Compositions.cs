using DevExpress.Xpo;

namespace ZalleVel.MELRATRA  {
    public class Compositions : XPLiteObject {
        int fCompositionId;
        [Key(true)]
        public int CompositionId {
            get { return fCompositionId; }
            set { SetPropertyValue<int>("CompositionId", ref fCompositionId, value); }
        }
        string fName;
        [Size(500)]
        public string Name {
            get { return fName; }
            set { SetPropertyValue<string>("Name", ref fName, value); }
        }
        string fEnglishName;
        [Size(500)]
        public string EnglishName {
            get { return fEnglishName; }
            set { SetPropertyValue<string>("EnglishName", ref fEnglishName, value); }
        }
        /// <summary>
        /// The association name must match the one on the reference property of the other class;
        /// renaming only one side breaks the pairing.
        /// </summary>
        [Association("ProductsReferencesCompositions")]
        public XPCollection<Products> ProductsCollection { get { return GetCollection<Products>("ProductsCollection"); } }
        [Association("BuyerPlanProductsReferencesCompositions")]
        public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection { get { return GetCollection<BuyerPlanProducts>("BuyerPlanProductsCollection"); } }
        public Compositions(Session session) : base(session) { }
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
    }
}
