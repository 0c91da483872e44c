/*
 * Persists a client order header: store and cash register numbers, creation, expiry and delivery
 * times, the cashier and contact, an optional prepaid voucher, notes and a clinical status number.
 * Its rows live in ClientOrderRows and are loaded through ClientOrderRowsCollection. XPO fills
 * that collection from the rows whose ClientOrderId references this order.
 */
using System;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace ZalleVel.MELRATRA
{
    public class ClientOrders : XPLiteObject
    {
        int fClientOrderId;
        [Key(true)]
        public int ClientOrderId
        {
            get { return fClientOrderId; }
            set { SetPropertyValue<int>(nameof(ClientOrderId), ref fClientOrderId, value); }
        }
        /// <summary>
        /// StoreId is a bare int, not a reference, so no foreign key ties it to a store row.
        /// </summary>
        int fStoreId;
        public int StoreId
        {
            get { return fStoreId; }
            set { SetPropertyValue<int>(nameof(StoreId), ref fStoreId, value); }
        }
        /// <summary>
        /// CashRegister is a byte, so register numbers range from 0 to 255.
        /// </summary>
        byte fCashRegister;
        public byte CashRegister
        {
            get { return fCashRegister; }
            set { SetPropertyValue<byte>(nameof(CashRegister), ref fCashRegister, value); }
        }
        /// <summary>
        /// The three DateTime fields are non-nullable, so a time that was never set holds
        /// DateTime.MinValue. Nothing here checks the order of creation, expiry and delivery.
        /// </summary>
        DateTime fCreateTime;
        public DateTime CreateTime
        {
            get { return fCreateTime; }
            set { SetPropertyValue<DateTime>(nameof(CreateTime), ref fCreateTime, value); }
        }
        ZalleVel.MELRATRA.SecuritySystemUser fCashierUserId;
        [Association("ClientOrdersReferencesSecuritySystemUser")]
        public ZalleVel.MELRATRA.SecuritySystemUser CashierUserId
        {
            get { return fCashierUserId; }
            set { SetPropertyValue<ZalleVel.MELRATRA.SecuritySystemUser>(nameof(CashierUserId), ref fCashierUserId, value); }
        }
        ZalleVel.MELRATRA.Contacts fContactId;
        [Association("ClientOrdersReferencesContacts")]
        public ZalleVel.MELRATRA.Contacts ContactId
        {
            get { return fContactId; }
            set { SetPropertyValue<ZalleVel.MELRATRA.Contacts>(nameof(ContactId), ref fContactId, value); }
        }
        ZalleVel.MELRATRA.Vouchers fPrepayedVoucherCode;
        /// <summary>
        /// Stores the key of a Vouchers row; null means the order has no prepaid voucher.
        /// </summary>
        [Size(500), Association("ClientOrdersReferencesVouchers")]
        public ZalleVel.MELRATRA.Vouchers PrepayedVoucherCode
        {
            get { return fPrepayedVoucherCode; }
            set { SetPropertyValue<ZalleVel.MELRATRA.Vouchers>(nameof(PrepayedVoucherCode), ref fPrepayedVoucherCode, value); }
        }
        DateTime fExpiryTime;
        public DateTime ExpiryTime
        {
            get { return fExpiryTime; }
            set { SetPropertyValue<DateTime>(nameof(ExpiryTime), ref fExpiryTime, value); }
        }
        DateTime fDeliveryTime;
        public DateTime DeliveryTime
        {
            get { return fDeliveryTime; }
            set { SetPropertyValue<DateTime>(nameof(DeliveryTime), ref fDeliveryTime, value); }
        }
        string fNotes;
        [Size(500)]
        public string Notes
        {
            get { return fNotes; }
            set { SetPropertyValue<string>(nameof(Notes), ref fNotes, value); }
        }
        /// <summary>
        /// ClinicalStatusId is a plain int with no reference, so its values are not checked against
        /// any table here.
        /// </summary>
        int fClinicalStatusId;
        public int ClinicalStatusId
        {
            get { return fClinicalStatusId; }
            set { SetPropertyValue<int>(nameof(ClinicalStatusId), ref fClinicalStatusId, value); }
        }

        /// <summary>
        /// Rows are loaded on first access and belong to the same session as this order.
        /// </summary>
        [Association("ClientOrderRowsReferencesClientOrders")]
        public XPCollection<ZalleVel.MELRATRA.ClientOrderRows> ClientOrderRowsCollection
        {
            get { return GetCollection<ZalleVel.MELRATRA.ClientOrderRows>(nameof(ClientOrderRowsCollection)); }
        }

        public ClientOrders(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
}
