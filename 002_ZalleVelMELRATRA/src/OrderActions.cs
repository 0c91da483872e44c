/*
 * Persists one action recorded against an order, with its type code, state, timestamps, voucher
 * and payment data, and a link to a receipt. The related detail lines are reached through an XPO
 * collection that is paired by association name with OrderActionDetails. ReceiptNumberAndDate is
 * computed on each read and is not stored. Depending on ActionType, it returns the description, an
 * empty string, a fixed text, or the receipt number and time loaded through the session.
 */
using DevExpress.Xpo;
using System;
using System.ComponentModel;

namespace ZalleVel.MELRATRA
{
    public class OrderActions : XPLiteObject
    {
        Guid fOrderActionId;
        [Key(true)]
        public Guid OrderActionId
        {
            get { return fOrderActionId; }
            set { SetPropertyValue<Guid>(nameof(OrderActionId), ref fOrderActionId, value); }
        }
        Orders fOrderId;
        [Association(@"OrderActionsReferencesOrders")]
        public Orders OrderId
        {
            get { return fOrderId; }
            set { SetPropertyValue<Orders>(nameof(OrderId), ref fOrderId, value); }
        }
        short fActionIndex;
        public short ActionIndex
        {
            get { return fActionIndex; }
            set { SetPropertyValue<short>(nameof(ActionIndex), ref fActionIndex, value); }
        }
        short fActionIndexRowNumber;
        public short ActionIndexRowNumber
        {
            get { return fActionIndexRowNumber; }
            set { SetPropertyValue<short>(nameof(ActionIndexRowNumber), ref fActionIndexRowNumber, value); }
        }
        string fActionType;
        /// <summary>
        /// Size(10) caps the column at ten characters, which fits the short codes tested in
        /// ReceiptNumberAndDate.
        /// </summary>
        [Size(10)]
        public string ActionType
        {
            get { return fActionType; }
            set { SetPropertyValue<string>(nameof(ActionType), ref fActionType, value); }
        }
        /// <summary>
        /// Unlike Optometry, the timestamps here are nullable, so an unset time reads as null.
        /// </summary>
        DateTime? fCreateTime;
        public DateTime? CreateTime
        {
            get { return fCreateTime; }
            set { SetPropertyValue<DateTime?>(nameof(CreateTime), ref fCreateTime, value); }
        }
        DateTime? fExpireTime;
        public DateTime? ExpireTime
        {
            get { return fExpireTime; }
            set { SetPropertyValue<DateTime?>(nameof(ExpireTime), ref fExpireTime, value); }
        }
        int? fVoucherGeneratorId;
        public int? VoucherGeneratorId
        {
            get { return fVoucherGeneratorId; }
            set { SetPropertyValue<int?>(nameof(VoucherGeneratorId), ref fVoucherGeneratorId, value); }
        }
        decimal? fVoucherValue;
        public decimal? VoucherValue
        {
            get { return fVoucherValue; }
            set { SetPropertyValue<decimal?>(nameof(VoucherValue), ref fVoucherValue, value); }
        }
        byte fActionState;
        public byte ActionState
        {
            get { return fActionState; }
            set { SetPropertyValue<byte>(nameof(ActionState), ref fActionState, value); }
        }
        /// <summary>
        /// ReceiptId is a plain Guid rather than an association, so the receipt is fetched by key
        /// on demand in ReceiptNumberAndDate.
        /// </summary>
        Guid? fReceiptId;
        public Guid? ReceiptId
        {
            get { return fReceiptId; }
            set { SetPropertyValue<Guid?>(nameof(ReceiptId), ref fReceiptId, value); }
        }
        string fDescription;
        public string Description
        {
            get { return fDescription; }
            set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
        }
        DateTime? fTransferTime;
        public DateTime? TransferTime
        {
            get { return fTransferTime; }
            set { SetPropertyValue<DateTime?>(nameof(TransferTime), ref fTransferTime, value); }
        }
        DateTime? fModifyTime;
        public DateTime? ModifyTime
        {
            get { return fModifyTime; }
            set { SetPropertyValue<DateTime?>(nameof(ModifyTime), ref fModifyTime, value); }
        }
        decimal? fAmount;
        public decimal? Amount
        {
            get { return fAmount; }
            set { SetPropertyValue<decimal?>(nameof(Amount), ref fAmount, value); }
        }
        string fPaymentTypeCode;
        public string PaymentTypeCode
        {
            get { return fPaymentTypeCode; }
            set { SetPropertyValue<string>(nameof(PaymentTypeCode), ref fPaymentTypeCode, value); }
        }
        Guid? fDeliveryDocumentId;
        public Guid? DeliveryDocumentId
        {
            get { return fDeliveryDocumentId; }
            set { SetPropertyValue<Guid?>(nameof(DeliveryDocumentId), ref fDeliveryDocumentId, value); }
        }
        bool fExported;
        public bool Exported
        {
            get { return fExported; }
            set { SetPropertyValue<bool>(nameof(Exported), ref fExported, value); }
        }
        /// <summary>
        /// NonPersistent keeps this out of the table, and the value is recomputed on every read.
        /// </summary>
        [NonPersistent]
        public string ReceiptNumberAndDate
        {
            get
            {
                if (!string.IsNullOrEmpty(ActionType))
                {
                    // For these codes the description is returned as is, even when it is null or
                    // empty, and no receipt lookup happens.
                    switch (ActionType)
                    {
                        case "SPO":
                        case "SEG":
                        case "SRO":
                        case "RFA":
                        case "RCN":
                        case "STL":
                        case "LEG":
                            return this.Description;
                    }
                }
                // An RVS action returns its description only when one is present; with an empty
                // description it falls through to the receipt lookup like any other code.
                if (!string.IsNullOrEmpty(ActionType) && ActionType == "RVS" && !string.IsNullOrEmpty(Description))
                    return this.Description;

                // A missing or empty receipt id yields an empty string, not null.
                if (ReceiptId == null || ReceiptId == Guid.Empty)
                    return "";

                // GetObjectByKey may query the database, so each read of this property can cost a
                // round trip.
                Receipts receipt = this.Session.GetObjectByKey<Receipts>(ReceiptId);
                // An id that points to no stored receipt yields this fixed text.
                if (receipt == null)
                    return "Eseguito in cassa";

                // For example, receipt number 42 gives "42 - " followed by a two-digit day, month
                // and year and a 24-hour time. The "/" and ":" in the pattern are replaced by the
                // current culture's date and time separators.
                return string.Format("{0} - {1:dd/MM/yy HH:mm}", receipt.ReceiptNumber, receipt.CreateTime);
            }
        }
        SecuritySystemUser fCreateUserId;
        [Association(@"OrderActionsReferencesSecuritySystemUser")]
        public SecuritySystemUser CreateUserId
        {
            get { return fCreateUserId; }
            set { SetPropertyValue<SecuritySystemUser>(nameof(CreateUserId), ref fCreateUserId, value); }
        }
        /// <summary>
        /// The collection side of the relation; XPO fills it with the detail records whose
        /// OrderActionId points here.
        /// </summary>
        [Association(@"OrderActionDetailsReferencesOrderActions")]
        public XPCollection<OrderActionDetails> OrderActionDetailsCollection
        {
            get { return GetCollection<OrderActionDetails>(nameof(OrderActionDetailsCollection)); }
        }
        public OrderActions(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
}
