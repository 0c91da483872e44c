/*
 * Persists a name and value pair for clinical settings, both as strings of up to fifty characters.
 * Callers must convert Value to any other type themselves, and nothing here keeps names unique.
 */
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace ZalleVel.MELRATRA
{
    public class ClinicalParameters : XPLiteObject
    {
        int fClinicalParameterId;
        [Key(true)]
        public int ClinicalParameterId
        {
            get { return fClinicalParameterId; }
            set { SetPropertyValue<int>(nameof(ClinicalParameterId), ref fClinicalParameterId, value); }
        }
        string fName;
        [Size(50)]
        public string Name
        {
            get { return fName; }
            set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
        }
        string fValue;
        [Size(50)]
        public string Value
        {
            get { return fValue; }
            set { SetPropertyValue<string>(nameof(Value), ref fValue, value); }
        }

        public ClinicalParameters(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
}
