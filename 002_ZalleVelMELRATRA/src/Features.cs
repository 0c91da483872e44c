/*
 * Describes a feature that can be attached to products, scoped by a product family and a product
 * subfamily. It carries flags for visibility and required input, an editor type name, a default
 * value id, a sort index and a code. Its possible values come through FeatureValuesCollection, and
 * its uses on products through ProductFeaturesCollection. ToString returns Name for display.
 */
using DevExpress.Xpo;
using System.Drawing;

namespace ZalleVel.MELRATRA
{
    public class Features : XPLiteObject
    {
        int fFeatureId;
        [Key(true)]
        public int FeatureId
        {
            get { return fFeatureId; }
            set { SetPropertyValue("FeatureId", ref fFeatureId, value); }
        }
        ProductFamilies fProductFamilyId;
        /// <summary>
        /// Unlike every other reference in this class, this association is declared without a name.
        /// Either scope reference may be left null, since nothing here requires both.
        /// </summary>
        [Association]
        public ProductFamilies ProductFamilyId
        {
            get { return fProductFamilyId; }
            set { SetPropertyValue("ProductFamilyId", ref fProductFamilyId, value); }
        }
        ProductSubfamilies fProductSubfamilyId;
        [Association("FeaturesReferencesProductSubfamilies")]
        public ProductSubfamilies ProductSubfamilyId
        {
            get { return fProductSubfamilyId; }
            set { SetPropertyValue("ProductSubfamilyId", ref fProductSubfamilyId, value); }
        }
        string fName;
        [Size(50)]
        public string Name
        {
            get { return fName; }
            set { SetPropertyValue("Name", ref fName, value); }
        }
        /// <summary>
        /// EditorType is free text of up to 50 characters, and nothing here limits it to known
        /// editor kinds.
        /// </summary>
        string fEditorType;
        [Size(50)]
        public string EditorType
        {
            get { return fEditorType; }
            set { SetPropertyValue("EditorType", ref fEditorType, value); }
        }
        bool fIsVisible;
        public bool IsVisible
        {
            get { return fIsVisible; }
            set { SetPropertyValue("IsVisible", ref fIsVisible, value); }
        }
        /// <summary>
        /// IsVisible and IsRequired are stored flags only. This class performs no validation based
        /// on IsRequired.
        /// </summary>
        bool fIsRequired;
        public bool IsRequired
        {
            get { return fIsRequired; }
            set { SetPropertyValue("IsRequired", ref fIsRequired, value); }
        }
        /// <summary>
        /// DefaultValueId is a plain int, not a FeatureValues reference, so nothing ties it to a
        /// row in FeatureValuesCollection. A new feature saves 0 here.
        /// </summary>
        int fDefaultValueId;
        public int DefaultValueId
        {
            get { return fDefaultValueId; }
            set { SetPropertyValue("DefaultValueId", ref fDefaultValueId, value); }
        }
        int fSortIndex;
        public int SortIndex
        {
            get { return fSortIndex; }
            set { SetPropertyValue("SortIndex", ref fSortIndex, value); }
        }
        string fCode;
        [Size(50)]
        public string Code
        {
            get { return fCode; }
            set { SetPropertyValue("Code", ref fCode, value); }
        }

        /// <summary>
        /// Must share its association name with FeatureId on FeatureValues so that XPO pairs the
        /// value rows with this feature.
        /// </summary>
        [Association("FeatureValuesReferencesFeatures")]
        public XPCollection<FeatureValues> FeatureValuesCollection
        {
            get { return GetCollection<FeatureValues>(nameof(FeatureValuesCollection)); }
        }

        [Association("ProductFeaturesReferencesFeatures")]
        public XPCollection<ProductFeatures> ProductFeaturesCollection
        {
            get { return GetCollection<ProductFeatures>(nameof(ProductFeaturesCollection)); }
        }

        public Features(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
        /// <summary>
        /// Returns Name as stored, so a feature without a name shows as null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

}
