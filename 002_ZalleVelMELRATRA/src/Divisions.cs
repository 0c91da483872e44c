/*
 * Maps a division row with a database-generated integer key and a short code. The constructor that
 * takes a Session must stay, since XPO uses it to load rows.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// Division a product belongs to (Products.Division).
    /// </summary>
    public class Divisions : XPLiteObject
    {
        int fDivisionId;
        [Key(true)]
        public int DivisionId
        {
            get { return fDivisionId; }
            set { SetPropertyValue<int>(nameof(DivisionId), ref fDivisionId, value); }
        }
        string fCode;
        /// <summary>
        /// The column is sized for 10 characters.
        /// </summary>
        [Size(10)]
        public string Code
        {
            get { return fCode; }
            set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
        }

        public Divisions(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
}
