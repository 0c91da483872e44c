/*
 * Persists a link record joining one order action to one order detail, so an order action can
 * cover several detail lines through OrderActionDetailsCollection on OrderActions.
 */
using DevExpress.Xpo;
using System;

namespace ZalleVel.MELRATRA
{
    public class OrderActionDetails : XPLiteObject
    {
        Guid fOrderActionDetailId;
        [Key(true)]
        public Guid OrderActionDetailId
        {
            get { return fOrderActionDetailId; }
            set { SetPropertyValue<Guid>(nameof(OrderActionDetailId), ref fOrderActionDetailId, value); }
        }
        OrderActions fOrderActionId;
        /// <summary>
        /// This name matches the attribute on OrderActions.OrderActionDetailsCollection; renaming
        /// only one side breaks the pairing.
        /// </summary>
        [Association(@"OrderActionDetailsReferencesOrderActions")]
        public OrderActions OrderActionId
        {
            get { return fOrderActionId; }
            set { SetPropertyValue<OrderActions>(nameof(OrderActionId), ref fOrderActionId, value); }
        }
        OrderDetails fOrderDetailId;
        [Association(@"OrderActionDetailsReferencesOrderDetails")]
        public OrderDetails OrderDetailId
        {
            get { return fOrderDetailId; }
            set { SetPropertyValue<OrderDetails>(nameof(OrderDetailId), ref fOrderDetailId, value); }
        }
        public OrderActionDetails(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
}
