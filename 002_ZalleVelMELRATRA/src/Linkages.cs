/*
 * Persists a linkage: a code, a name, an optional date range and an optional season. It exposes
 * the products and buyer plan products that reference it. ComputedField builds a display label
 * from the code, the name and the season's name, while ToString returns only the name.
 */
using DevExpress.Xpo;
using System;
using System.Drawing;


namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// This class-level composite index over Code and SeasonId is not unique. The unique index on
    /// Code alone makes the database reject two linkages with the same code, even across different
    /// seasons.
    /// </summary>
    [Indices("Code;SeasonId")]
    public class Linkages : XPLiteObject
    {
        // Fields...
        private int fLinkageId;
        private string fCode;
        private string fName;
        /// <summary>
        /// Both ends of the date range are nullable, so either end may be left open.
        /// </summary>
        private DateTime? fStartDate;
        private DateTime? fEndDate;
        private Seasons fSeasonId;
        private string fComputedField;
        public Linkages(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
        [Key(true)]
        public int LinkageId
        {
            get { return fLinkageId; }
            set { base.SetPropertyValue(nameof(LinkageId), ref fLinkageId, value); }
        }
        [Size(50)]
        [Indexed(Name = "IdxLinkages_Code", Unique = true)]
        public string Code
        {
            get { return fCode; }
            set { base.SetPropertyValue(nameof(Code), ref fCode, value); }
        }
        [Size(500)]
        public string Name
        {
            get { return fName; }
            set { base.SetPropertyValue(nameof(Name), ref fName, value); }
        }
        public DateTime? StartDate
        {
            get { return fStartDate; }
            set { base.SetPropertyValue(nameof(StartDate), ref fStartDate, value); }
        }
        public DateTime? EndDate
        {
            get { return fEndDate; }
            set { base.SetPropertyValue(nameof(EndDate), ref fEndDate, value); }
        }
        [Association("LinkagesReferencesSeasons")]
        public Seasons SeasonId
        {
            get { return fSeasonId; }
            set { base.SetPropertyValue(nameof(SeasonId), ref fSeasonId, value); }
        }

        /// <summary>
        /// ComputedField has no setter, so XPO does not map it to a column, and it is rebuilt on
        /// each read. Example: Code "L7", Name "Red" and a season named "FW" give "L7 - Red - FW";
        /// without a season the result is "L7 - Red". A null Code or Name concatenates as empty
        /// text.
        /// </summary>
        public string ComputedField
        {
            get
            {
                return SeasonId == null
                    ? Code + " - " + Name
                    : Code + " - " + Name + " - " + SeasonId.Name;
            }
        }

        [Association("ProductsReferencesLinkages")]
        public XPCollection<Products> ProductsCollection { get { return GetCollection<Products>(nameof(ProductsCollection)); } }
        [Association("BuyerPlanProductsReferencesLinkages")]
        public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection { get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); } }

        /// <summary>
        /// Returns Name, which may be null, so display code that relies on ToString can show
        /// nothing for an unnamed linkage.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

}
