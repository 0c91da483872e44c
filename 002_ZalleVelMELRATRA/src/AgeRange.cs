/*
 * Persistent XPO record for an age band, given by two integer bounds and a short code.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA {
    public class AgeRange : XPLiteObject {
        /// <summary>
        /// Unlike the other keys in these classes, Key has no true argument, so XPO does not
        /// generate this one. The creator must assign a unique AgeRangeId before saving.
        /// </summary>
        int fAgeRangeId;   [Key]
        public int AgeRangeId {
            get => fAgeRangeId;
            set => SetPropertyValue<int>("AgeRangeId", ref fAgeRangeId, value);
        }

        int fAgeRangeFrom;
        public int AgeRangeFrom {
            get => fAgeRangeFrom;
            set => SetPropertyValue<int>("AgeRangeFrom", ref fAgeRangeFrom, value);
        }
        int fAgeRangeTo;
        public int AgeRangeTo {
            get => fAgeRangeTo;
            set => SetPropertyValue<int>("AgeRangeTo", ref fAgeRangeTo, value);
        }
        string fCode;
        [Size(10)]
        public string Code {
            get => fCode;
            set => SetPropertyValue<string>("Code", ref fCode, value);
        }

        public AgeRange(Session session) : base(session) { }
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
    }
}
