/*
 * Holds one selectable value of a feature, with a display Value, a Code and a SortIndex. The value
 * belongs to a Features row through FeatureValuesCollection, and product features point to it
 * through ProductFeaturesCollection.
 */
using DevExpress.Xpo;
using System.Drawing;

namespace ZalleVel.MELRATRA
{
    public class FeatureValues : XPLiteObject
    {
        int fFeatureValueId;
        [Key(true)]
        public int FeatureValueId
        {
            get { return fFeatureValueId; }
            set { SetPropertyValue("FeatureValueId", ref fFeatureValueId, value); }
        }
        Features fFeatureId;
        [Association("FeatureValuesReferencesFeatures")]
        public Features FeatureId
        {
            get { return fFeatureId; }
            set { SetPropertyValue("FeatureId", ref fFeatureId, value); }
        }
        string fValue;
        /// <summary>
        /// Value and Code are each capped at 50 characters in the schema. Neither is indexed, so
        /// the same value can appear twice under one feature.
        /// </summary>
        [Size(50)]
        public string Value
        {
            get { return fValue; }
            set { SetPropertyValue("Value", ref fValue, value); }
        }
        /// <summary>
        /// SortIndex is only stored. The collection on Features is not ordered by it, so any
        /// ordering has to come from the query that reads the values.
        /// </summary>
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
        /// Lists the product features that selected this value, joined by association name.
        /// </summary>
        [Association("ProductFeaturesReferencesFeatureValues")]
        public XPCollection<ProductFeatures> ProductFeaturesCollection
        {
            get { return GetCollection<ProductFeatures>(nameof(ProductFeaturesCollection)); }
        }

        public FeatureValues(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }

    }

}
