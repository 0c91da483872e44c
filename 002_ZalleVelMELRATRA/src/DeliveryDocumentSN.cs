/*
 * Maps one serial-number row tied to a delivery-document detail line as a DevExpress XPO
 * persistent object; every setter goes through SetPropertyValue, which records the change in the
 * Session passed to the constructor so it is written when that session or unit of work commits.
 */
using DevExpress.Xpo;


namespace ZalleVel.MELRATRA
{
    public class DeliveryDocumentSN : XPLiteObject { public DeliveryDocumentSN(Session session) : base(session) { }
        
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
        
        int fDeliveryDocumentSNId;
        [Key(true)]
        public int DeliveryDocumentSNId {
            get { return fDeliveryDocumentSNId; }
            set { SetPropertyValue("DeliveryDocumentSNId", ref fDeliveryDocumentSNId, value); }
        }
        
        DeliveryDocumentDetails fDeliveryDocumentDetailsId;
        /// <summary>
        /// XPO pairs this reference with the detail class's collection by the association name
        /// string, so both ends must spell it the same way.
        /// </summary>
        [Association("DeliveryDocumentSNReferencesDeliveryDocumentDetails")]
        public DeliveryDocumentDetails DeliveryDocumentDetailsId {
            get { return fDeliveryDocumentDetailsId; }
            set { SetPropertyValue("DeliveryDocumentDetailsId", ref fDeliveryDocumentDetailsId, value); }
        }
        
        string fSN;
        public string SN {
            get { return fSN; }
            set { SetPropertyValue("SN", ref fSN, value); }
        }
        
        bool fIsRevealed;
        /// <summary>
        /// IsRevealed and IsSent are plain flags that start as false on a new row, because
        /// AfterConstruction sets nothing.
        /// </summary>
        public bool IsRevealed {
            get { return fIsRevealed; }
            set { SetPropertyValue("IsRevealed", ref fIsRevealed, value); }
        }
        
        bool fIsSent;
        public bool IsSent {
            get { return fIsSent; }
            set { SetPropertyValue("IsSent", ref fIsSent, value); }
        }
    }

}
