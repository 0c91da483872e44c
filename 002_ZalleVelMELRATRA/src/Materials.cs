/*
 * Persists a material with a generated key, a name and a code. It lists the products and buyer
 * plan products whose material reference points here, and ToString returns the name for display.
 */
using DevExpress.Xpo;
using System.Drawing;


namespace ZalleVel.MELRATRA
{
    public class Materials : XPLiteObject
    {
        // Fields...
        private int fMaterialId;
        private string fName;
        private string fCode;

        public Materials(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
        [Key(true)]
        public int MaterialId
        {
            get { return fMaterialId; }
            set { base.SetPropertyValue(nameof(MaterialId), ref fMaterialId, value); }
        }
        [Size(500)]
        public string Name
        {
            get { return fName; }
            set { base.SetPropertyValue(nameof(Name), ref fName, value); }
        }
        /// <summary>
        /// Code has no index or uniqueness constraint, unlike Linkages.Code, so duplicate material
        /// codes are accepted at this level.
        /// </summary>
        [Size(50)]
        public string Code
        {
            get { return fCode; }
            set { base.SetPropertyValue(nameof(Code), ref fCode, value); }
        }

        /// <summary>
        /// Each collection is built by GetCollection from its association name, which must match
        /// the attribute on the referencing class's property.
        /// </summary>
        [Association("ProductsReferencesMaterials")]
        public XPCollection<Products> ProductsCollection { get { return GetCollection<Products>(nameof(ProductsCollection)); } }

        public override string ToString()
        {
            return Name;
        }

        [Association("BuyerPlanProductsReferencesMaterials")]
        public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection { get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); } }
    }

}
