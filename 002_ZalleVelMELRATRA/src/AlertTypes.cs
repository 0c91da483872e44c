/*
 * Persistent XPO record for an alert type with a type code, a description, an optional minimum
 * value and an optional visibility flag.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA {
    public class AlertTypes : XPLiteObject {
        int fAlertId;   [Key(true)]
        public int AlertId {
            get => fAlertId;
            set => SetPropertyValue<int>("AlertId", ref fAlertId, value);
        }

        string fAlertType;
        [Size(50)]
        public string AlertType {
            get => fAlertType;
            set => SetPropertyValue<string>("AlertType", ref fAlertType, value);
        }
        string fAlertDescription;
        [Size(500)]
        public string AlertDescription {
            get => fAlertDescription;
            set => SetPropertyValue<string>("AlertDescription", ref fAlertDescription, value);
        }
        decimal? fMinValue;
        public decimal? MinValue {
            get => fMinValue;
            set => SetPropertyValue<decimal?>("MinValue", ref fMinValue, value);
        }
        /// <summary>
        /// IsVisible is a nullable bool, so readers must treat null as a third state besides true
        /// and false.
        /// </summary>
        bool? fIsVisible;
        public bool? IsVisible {
            get => fIsVisible;
            set => SetPropertyValue<bool?>("IsVisible", ref fIsVisible, value);
        }

        public AlertTypes(Session session) : base(session) { }
        public override void AfterConstruction() {
            base.AfterConstruction();
        }

        /// <summary>
        /// ToString returns the description, so anything that formats the object shows that text; a
        /// null description yields null.
        /// </summary>
        public override string ToString() {
            return fAlertDescription;
        }
    }
}
