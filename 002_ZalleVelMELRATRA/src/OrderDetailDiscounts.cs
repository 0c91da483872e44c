/*
 * Persists one discount applied to an order detail line, with its type code, value, an optional
 * promotion id and an optional link to a discount cause. The key is assigned when a new object is
 * constructed, so it is known before the record is saved. OriginalDiscountValue is held separately
 * from DiscountValue, so the two can differ.
 */
using DevExpress.Xpo;
using System;

namespace ZalleVel.MELRATRA
{
    public class OrderDetailDiscounts : XPLiteObject
    {
        Guid fOrderDiscountId;
        [Key(true)]
        public Guid OrderDiscountId
        {
            get { return fOrderDiscountId; }
            set { SetPropertyValue<Guid>(nameof(OrderDiscountId), ref fOrderDiscountId, value); }
        }
        OrderDetails fOrderDetailId;
        [Association(@"OrderDetailDiscountsReferencesOrderDetails")]
        public OrderDetails OrderDetailId
        {
            get { return fOrderDetailId; }
            set { SetPropertyValue<OrderDetails>(nameof(OrderDetailId), ref fOrderDetailId, value); }
        }
        string fDiscountType;
        /// <summary>
        /// Size(2) limits the type code column to two characters.
        /// </summary>
        [Size(2)]
        public string DiscountType
        {
            get { return fDiscountType; }
            set { SetPropertyValue<string>(nameof(DiscountType), ref fDiscountType, value); }
        }
        decimal fDiscountValue;
        public decimal DiscountValue
        {
            get { return fDiscountValue; }
            set { SetPropertyValue<decimal>(nameof(DiscountValue), ref fDiscountValue, value); }
        }
        /// <summary>
        /// A plain nullable int, not an association, so no related object is loaded through it.
        /// </summary>
        int? fPromotionId;
        public int? PromotionId
        {
            get { return fPromotionId; }
            set { SetPropertyValue<int?>(nameof(PromotionId), ref fPromotionId, value); }
        }
        DiscountCauses fDiscountCauseId;
        [Association(@"OrderDetailDiscountsReferencesDiscountCauses")]
        public DiscountCauses DiscountCauseId
        {
            get { return fDiscountCauseId; }
            set { SetPropertyValue<DiscountCauses>(nameof(DiscountCauseId), ref fDiscountCauseId, value); }
        }
        /// <summary>
        /// Nullable, so a discount that was never altered can leave it empty while DiscountValue
        /// holds the applied amount.
        /// </summary>
        decimal? fOriginalDiscountValue;
        public decimal? OriginalDiscountValue
        {
            get { return fOriginalDiscountValue; }
            set { SetPropertyValue<decimal?>(nameof(OriginalDiscountValue), ref fOriginalDiscountValue, value); }
        }
        public OrderDetailDiscounts(Session session) : base(session) { }
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // XPO calls AfterConstruction only for newly created objects, not for records loaded
            // from the database, so loaded keys are never overwritten.
            OrderDiscountId = XpoDefault.NewGuid();

        }
    }
}
