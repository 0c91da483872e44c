/*
 * Persists a storage location identified by a generated integer key, with a barcode, a name, a bay
 * number and a level label. It also exposes the product containers and jobs that reference it
 * through XPO associations.
 */
using DevExpress.Xpo;
using System.Drawing;


namespace ZalleVel.MELRATRA
{
    public class Locations : XPLiteObject
    {
        // Fields...
        private int fLocationId;
        /// <summary>
        /// Barcode carries no index or unique constraint in this class.
        /// </summary>
        private string fBarcode;
        private string fName;
        private int fBayId;
        private string fLevel;

        public Locations(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
        [Key(true)]
        public int LocationId
        {
            get { return fLocationId; }
            set { base.SetPropertyValue(nameof(LocationId), ref fLocationId, value); }
        }
        [Size(50)]
        public string Barcode
        {
            get { return fBarcode; }
            set { base.SetPropertyValue(nameof(Barcode), ref fBarcode, value); }
        }
        [Size(50)]
        public string Name
        {
            get { return fName; }
            set { base.SetPropertyValue(nameof(Name), ref fName, value); }
        }
        /// <summary>
        /// BayId is a plain int, not an association, so XPO keeps no link or referential check to
        /// any bay object. An unset value holds 0.
        /// </summary>
        public int BayId
        {
            get { return fBayId; }
            set { base.SetPropertyValue(nameof(BayId), ref fBayId, value); }
        }
        /// <summary>
        /// The level is stored as text of up to 50 characters, not as a number.
        /// </summary>
        [Size(50)]
        public string Level
        {
            get { return fLevel; }
            set { base.SetPropertyValue(nameof(Level), ref fLevel, value); }
        }

        [Association("ProductContainersReferencesLocations")]
        public XPCollection<ProductContainers> ProductContainersCollection { get { return GetCollection<ProductContainers>(nameof(ProductContainersCollection)); } }
        [Association("JobsReferencesLocations")]
        public XPCollection<Jobs> JobsCollection { get { return GetCollection<Jobs>(nameof(JobsCollection)); } }

    }

}
