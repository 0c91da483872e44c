/*
 * Stores one serial number under an entrance goods order detail, with a flag for whether it has
 * been revealed. The association name matches EntranceGoodsOrderSNs on EntranceGoodsOrderDetails,
 * so setting the reference here places the row in that detail's collection.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA
{
    public class EntranceGoodsOrderSN : XPLiteObject
    {
        /// <summary>
        /// Key(true) on an int makes the key an identity value assigned on first save. It reads 0
        /// until then.
        /// </summary>
        int fEntranceGoodsOrderSNId;
        [Key(true)]
        public int EntranceGoodsOrderSNId
        {
            get { return fEntranceGoodsOrderSNId; }
            set { SetPropertyValue("EntranceGoodsOrderSNId", ref fEntranceGoodsOrderSNId, value); }
        }
        EntranceGoodsOrderDetails fEntranceGoodsOrderDetailId;
        [Association("EntranceGoodsOrderSNReferencesEntranceGoodsOrderDetails")]
        public EntranceGoodsOrderDetails EntranceGoodsOrderDetailId
        {
            get { return fEntranceGoodsOrderDetailId; }
            set { SetPropertyValue("EntranceGoodsOrderDetailId", ref fEntranceGoodsOrderDetailId, value); }
        }

        /// <summary>
        /// SN has no Size attribute, so its column gets XPO's default string length, and no index
        /// or uniqueness applies to it.
        /// </summary>
        string fSN;
        public string SN
        {
            get { return fSN; }
            set { SetPropertyValue("SN", ref fSN, value); }
        }

        bool fIsRevealed;
        public bool IsRevealed
        {
            get { return fIsRevealed; }
            set { SetPropertyValue("IsRevealed", ref fIsRevealed, value); }
        }

        public EntranceGoodsOrderSN(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }

    }

}
