/*
 * Stores one attribute inside a family attribute group. Product family attributes refer to it
 * through ProductFamilyAttributesCollection. A unique index over the group and the name keeps
 * attribute names distinct within each group.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA
{
    public class FamilyAttributes : XPLiteObject
    {
        int fFamilyAttributeId;
        [Key(true)]
        public int FamilyAttributeId
        {
            get { return fFamilyAttributeId; }
            set { SetPropertyValue("FamilyAttributeId", ref fFamilyAttributeId, value); }
        }
        FamilyAttributeGroups fFamilyAttributeGroupId;
        /// <summary>
        /// The index is declared on the group reference with Name as its extra column, so
        /// uniqueness covers the pair. The same attribute name may recur under different groups,
        /// but a second one under the same group is rejected on commit.
        /// </summary>
        [Association("FamilyAttributesReferencesFamilyAttributeGroups"), Indexed("Name", Unique = true, Name = "IX_FamilyAttributes")]
        public FamilyAttributeGroups FamilyAttributeGroupId
        {
            get { return fFamilyAttributeGroupId; }
            set { SetPropertyValue("FamilyAttributeGroupId", ref fFamilyAttributeGroupId, value); }
        }

        /// <summary>
        /// Name has no Size attribute, so its length is bounded by XPO's default string column
        /// size, which the unique index also covers.
        /// </summary>
        string fName;
        public string Name
        {
            get { return fName; }
            set { SetPropertyValue("Name", ref fName, value); }
        }

        [Association("ProductFamilyAttributesReferencesFamilyAttributes")]
        public XPCollection<ProductFamilyAttributes> ProductFamilyAttributesCollection
        {
            get { return GetCollection<ProductFamilyAttributes>(nameof(ProductFamilyAttributesCollection)); }
        }

        public FamilyAttributes(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }

    }

}
