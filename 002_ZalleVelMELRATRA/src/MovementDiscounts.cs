/*
 * Persists one discount applied to a movement: its cause, the amount taken off, an optional
 * percentage, optional points used, an optional promotion and voucher code, and a
 * distributed-discount flag. Each row references its Movements parent through an association, so
 * one movement can carry several discount rows.
 */
using DevExpress.Xpo;
using System;
using System.Drawing;


namespace ZalleVel.MELRATRA
{
    public class MovementDiscounts : XPLiteObject
    {
        // Fields...
        private Guid fMovementDiscountId;
        private Movements fMovementId;
        private DiscountCauses fDiscountCauseId;
        private decimal fDiscountValue;
        private decimal? fDiscountPercentage;
        private int? fPointsUsed;
        private bool fIsDistributedDiscount;
        private Promotions fPromotionId;
        private string fVoucherCode;

        public MovementDiscounts(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
        /// <summary>
        /// Key(true) on a Guid makes XPO generate the key, so new rows leave it unset.
        /// </summary>
        [Key(true)]
        public Guid MovementDiscountId
        {
            get { return fMovementDiscountId; }
            set { base.SetPropertyValue(nameof(MovementDiscountId), ref fMovementDiscountId, value); }
        }
        [Association("MovementDiscountsReferencesMovements")]
        public Movements MovementId
        {
            get { return fMovementId; }
            set { base.SetPropertyValue(nameof(MovementId), ref fMovementId, value); }
        }
        [Association("MovementDiscountsReferencesDiscountCauses")]
        public DiscountCauses DiscountCauseId
        {
            get { return fDiscountCauseId; }
            set { base.SetPropertyValue(nameof(DiscountCauseId), ref fDiscountCauseId, value); }
        }
        /// <summary>
        /// DiscountValue is a required decimal, while DiscountPercentage is nullable, so a
        /// fixed-amount discount can leave the percentage null. When both are set, nothing here
        /// checks that they agree.
        /// </summary>
        public decimal DiscountValue
        {
            get { return fDiscountValue; }
            set { base.SetPropertyValue(nameof(DiscountValue), ref fDiscountValue, value); }
        }
        public decimal? DiscountPercentage
        {
            get { return fDiscountPercentage; }
            set { base.SetPropertyValue(nameof(DiscountPercentage), ref fDiscountPercentage, value); }
        }
        /// <summary>
        /// Nullable, so null and 0 are stored as different values.
        /// </summary>
        public int? PointsUsed
        {
            get { return fPointsUsed; }
            set { base.SetPropertyValue(nameof(PointsUsed), ref fPointsUsed, value); }
        }
        /// <summary>
        /// A plain bool, so it is false on new rows until set.
        /// </summary>
        public bool IsDistributedDiscount
        {
            get { return fIsDistributedDiscount; }
            set { base.SetPropertyValue(nameof(IsDistributedDiscount), ref fIsDistributedDiscount, value); }
        }
        [Association("MovementDiscountsReferencesPromotions")]
        public Promotions PromotionId
        {
            get { return fPromotionId; }
            set { base.SetPropertyValue(nameof(PromotionId), ref fPromotionId, value); }
        }
        /// <summary>
        /// The voucher code is free text up to 500 characters, not a reference, so no link to any
        /// voucher row is enforced.
        /// </summary>
        [Size(500)]
        public string VoucherCode
        {
            get { return fVoucherCode; }
            set { base.SetPropertyValue(nameof(VoucherCode), ref fVoucherCode, value); }
        }
    }

}
