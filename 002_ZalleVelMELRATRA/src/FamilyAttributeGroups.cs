/*
 * Defines a named group of attributes within a product family. A composite unique index allows the
 * same group name in different families but not twice in one. FamilyAttributes rows join a group
 * through FamilyAttributesCollection.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA
{
    public class FamilyAttributeGroups : XPLiteObject
    {
        int fFamilyAttributeGroupId;
        [Key(true)]
        public int FamilyAttributeGroupId
        {
            get { return fFamilyAttributeGroupId; }
            set { SetPropertyValue("FamilyAttributeGroupId", ref fFamilyAttributeGroupId, value); }
        }
        ProductFamilies fProductFamilyId;
        [Association("FamilyAttributeGroupsReferencesProductFamilies")]
        public ProductFamilies ProductFamilyId
        {
            get { return fProductFamilyId; }
            set { SetPropertyValue("ProductFamilyId", ref fProductFamilyId, value); }
        }
        string fName;
        /// <summary>
        /// Indexed with ProductFamilyId as an extra column builds one unique index over the pair
        /// Name and ProductFamilyId. For example, "Size" may exist once under family 1 and again
        /// under family 2, but a second "Size" under family 1 fails when the session commits.
        /// </summary>
        [Indexed("ProductFamilyId", Unique = true, Name = "IX_FamilyAttributeGroups")]
        public string Name
        {
            get { return fName; }
            set { SetPropertyValue("Name", ref fName, value); }
        }

        /// <summary>
        /// Loads the attributes whose FamilyAttributeGroupId points at this group, paired by the
        /// shared association name.
        /// </summary>
        [Association("FamilyAttributesReferencesFamilyAttributeGroups")]
        public XPCollection<FamilyAttributes> FamilyAttributesCollection
        {
            get { return GetCollection<FamilyAttributes>(nameof(FamilyAttributesCollection)); }
        }

        public FamilyAttributeGroups(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }

    }

}
