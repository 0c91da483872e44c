/*
 * Defines the persistent delivery document header for DevExpress XPO: scalar columns for
 * numbering, timing, weight, volume, payment and notes, plus references to stores, companies,
 * carriers, price lists, causes, contacts and alternative addresses. Each setter goes through
 * SetPropertyValue, so changes are tracked by the Session given to the constructor and saved when
 * it commits. Detail rows, entrance goods and invoices attach to the document through three
 * association collections that XPO builds on first access. A read-only alias exposes the sending
 * store under a second name for use in criteria.
 */
using System;
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA
{
    public class DeliveryDocuments : XPLiteObject { public DeliveryDocuments(Session session) : base(session) { }

        /// <summary>
        /// AfterConstruction runs only for objects created in code, not for ones loaded from the
        /// database; since it only calls the base, no defaults are set here, so non-nullable dates
        /// such as DepartDate stay at DateTime.MinValue and PackageCount at 0 until callers assign
        /// them.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        System.Guid fDeliveryDocumentId;
        [Key(true)]
        public System.Guid DeliveryDocumentId
        {
            get { return fDeliveryDocumentId; }
            set { SetPropertyValue("DeliveryDocumentId", ref fDeliveryDocumentId, value); }
        }

        Stores fStoreId;
        /// <summary>
        /// Indexed on this member builds one composite index, IDX_DeliveryDocuments_Misc, with
        /// StoreId as its first column followed by DocumentNumber, DestinationStoreId and
        /// CertifyTime, so queries that filter by store first can use it. The index is not marked
        /// unique, so it does not stop two documents of one store from sharing a number.
        /// </summary>
        [Indexed("DocumentNumber;DestinationStoreId;CertifyTime", Name = "IDX_DeliveryDocuments_Misc"), Association("DeliveryDocumentsReferencesStores")]
        public Stores StoreId
        {
            get { return fStoreId; }
            set { SetPropertyValue("StoreId", ref fStoreId, value); }
        }

        string fDocumentNumber;
        /// <summary>
        /// With no Size attribute, DocumentNumber gets XPO's default string column length, unlike
        /// the 500-, 100-, 50- and 10-character columns further down.
        /// </summary>
        public string DocumentNumber
        {
            get { return fDocumentNumber; }
            set { SetPropertyValue("DocumentNumber", ref fDocumentNumber, value); }
        }

        int fDocumentTypeId;
        public int DocumentTypeId
        {
            get { return fDocumentTypeId; }
            set { SetPropertyValue("DocumentTypeId", ref fDocumentTypeId, value); }
        }

        System.Nullable<System.DateTime> fCertifyTime;
        /// <summary>
        /// CertifyTime and CertifyUserId are nullable, so a document can be saved with neither set;
        /// readers must check HasValue before using them.
        /// </summary>
        public System.Nullable<System.DateTime> CertifyTime
        {
            get { return fCertifyTime; }
            set { SetPropertyValue("CertifyTime", ref fCertifyTime, value); }
        }

        System.Nullable<System.Guid> fCertifyUserId;
        public System.Nullable<System.Guid> CertifyUserId
        {
            get { return fCertifyUserId; }
            set { SetPropertyValue("CertifyUserId", ref fCertifyUserId, value); }
        }

        Causes fCauseId;
        [Association("DeliveryDocumentsReferencesCauses")]
        public Causes CauseId
        {
            get { return fCauseId; }
            set { SetPropertyValue("CauseId", ref fCauseId, value); }
        }

        Stores fDestinationStoreId;
        /// <summary>
        /// A second link to Stores needs its own association name (the trailing 1) so XPO keeps
        /// DestinationStoreId apart from StoreId; the four Companies references use the same
        /// scheme, with names ending in nothing, 1, 2 and 3.
        /// </summary>
        [Association("DeliveryDocumentsReferencesStores1")]
        public Stores DestinationStoreId
        {
            get { return fDestinationStoreId; }
            set { SetPropertyValue("DestinationStoreId", ref fDestinationStoreId, value); }
        }

        Companies fDestinationCompanyId;
        [Association("DeliveryDocumentsReferencesCompanies")]
        public Companies DestinationCompanyId
        {
            get { return fDestinationCompanyId; }
            set { SetPropertyValue("DestinationCompanyId", ref fDestinationCompanyId, value); }
        }

        Companies fDestinationSupplierId;
        [Association("DeliveryDocumentsReferencesCompanies3")]
        public Companies DestinationSupplierId
        {
            get { return fDestinationSupplierId; }
            set { SetPropertyValue("DestinationSupplierId", ref fDestinationSupplierId, value); }
        }

        System.Nullable<int> fSupplierSiteId;
        /// <summary>
        /// SupplierSiteId, PaymentTypeId and BankId are bare nullable ints, not associations, so
        /// XPO does not check or load any related object for them.
        /// </summary>
        public System.Nullable<int> SupplierSiteId
        {
            get { return fSupplierSiteId; }
            set { SetPropertyValue("SupplierSiteId", ref fSupplierSiteId, value); }
        }

        System.DateTime fDepartDate;
        public System.DateTime DepartDate
        {
            get { return fDepartDate; }
            set { SetPropertyValue("DepartDate", ref fDepartDate, value); }
        }

        int fPackageCount;
        public int PackageCount
        {
            get { return fPackageCount; }
            set { SetPropertyValue("PackageCount", ref fPackageCount, value); }
        }

        System.Nullable<int> fPaymentTypeId;
        public System.Nullable<int> PaymentTypeId
        {
            get { return fPaymentTypeId; }
            set { SetPropertyValue("PaymentTypeId", ref fPaymentTypeId, value); }
        }

        PriceLists fPriceListId;
        [Association("DeliveryDocumentsReferencesPriceLists")]
        public PriceLists PriceListId
        {
            get { return fPriceListId; }
            set { SetPropertyValue("PriceListId", ref fPriceListId, value); }
        }

        System.Nullable<decimal> fDiscount;
        /// <summary>
        /// Discount, WeightInGrams and VolumeInCm3 are nullable, so null stays distinct from 0 and
        /// code reading them must handle both.
        /// </summary>
        public System.Nullable<decimal> Discount
        {
            get { return fDiscount; }
            set { SetPropertyValue("Discount", ref fDiscount, value); }
        }

        System.Nullable<int> fWeightInGrams;
        public System.Nullable<int> WeightInGrams
        {
            get { return fWeightInGrams; }
            set { SetPropertyValue("WeightInGrams", ref fWeightInGrams, value); }
        }

        System.Nullable<int> fVolumeInCm3;
        public System.Nullable<int> VolumeInCm3
        {
            get { return fVolumeInCm3; }
            set { SetPropertyValue("VolumeInCm3", ref fVolumeInCm3, value); }
        }

        string fAppearance;
        /// <summary>
        /// Size(500) sets the column length for Appearance, and the same length is used for
        /// Carriage, CarrierPayment and Notes.
        /// </summary>
        [Size(500)]
        public string Appearance
        {
            get { return fAppearance; }
            set { SetPropertyValue("Appearance", ref fAppearance, value); }
        }

        string fCarriage;
        [Size(500)]
        public string Carriage
        {
            get { return fCarriage; }
            set { SetPropertyValue("Carriage", ref fCarriage, value); }
        }

        string fCarrierPayment;
        [Size(500)]
        public string CarrierPayment
        {
            get { return fCarrierPayment; }
            set { SetPropertyValue("CarrierPayment", ref fCarrierPayment, value); }
        }

        Carriers fCarrierId;
        [Association("DeliveryDocumentsReferencesCarriers")]
        public Carriers CarrierId
        {
            get { return fCarrierId; }
            set { SetPropertyValue("CarrierId", ref fCarrierId, value); }
        }

        System.Nullable<int> fBankId;
        public System.Nullable<int> BankId
        {
            get { return fBankId; }
            set { SetPropertyValue("BankId", ref fBankId, value); }
        }

        string fNotes;
        [Size(500)]
        public string Notes
        {
            get { return fNotes; }
            set { SetPropertyValue("Notes", ref fNotes, value); }
        }

        System.DateTime fCreateTime;
        /// <summary>
        /// CreateTime, TransferTime, ReceiveTime and LastUpdateTime are non-nullable DateTime
        /// columns; nothing in this class fills them, and LastUpdateTime is not refreshed when
        /// other properties change.
        /// </summary>
        public System.DateTime CreateTime
        {
            get { return fCreateTime; }
            set { SetPropertyValue("CreateTime", ref fCreateTime, value); }
        }

        System.DateTime fTransferTime;
        public System.DateTime TransferTime
        {
            get { return fTransferTime; }
            set { SetPropertyValue("TransferTime", ref fTransferTime, value); }
        }

        AlternativeAddresses fAlternativeAddressId;
        [Association("DeliveryDocumentsReferencesAlternativeAddresses")]
        public AlternativeAddresses AlternativeAddressId
        {
            get { return fAlternativeAddressId; }
            set { SetPropertyValue("AlternativeAddressId", ref fAlternativeAddressId, value); }
        }

        System.Nullable<decimal> fShipingInvoiceDiscount;
        public System.Nullable<decimal> ShipingInvoiceDiscount
        {
            get { return fShipingInvoiceDiscount; }
            set { SetPropertyValue("ShipingInvoiceDiscount", ref fShipingInvoiceDiscount, value); }
        }

        Companies fAgent1;
        [Association("DeliveryDocumentsReferencesCompanies1")]
        public Companies Agent1
        {
            get { return fAgent1; }
            set { SetPropertyValue("Agent1", ref fAgent1, value); }
        }

        Companies fAgent2;
        [Association("DeliveryDocumentsReferencesCompanies2")]
        public Companies Agent2
        {
            get { return fAgent2; }
            set { SetPropertyValue("Agent2", ref fAgent2, value); }
        }

        string fExternalCode;
        [Size(50)]
        public string ExternalCode
        {
            get { return fExternalCode; }
            set { SetPropertyValue("ExternalCode", ref fExternalCode, value); }
        }

        string fShipmentPaymentType;
        [Size(50)]
        public string ShipmentPaymentType
        {
            get { return fShipmentPaymentType; }
            set { SetPropertyValue("ShipmentPaymentType", ref fShipmentPaymentType, value); }
        }

        System.DateTime fReceiveTime;
        public System.DateTime ReceiveTime
        {
            get { return fReceiveTime; }
            set { SetPropertyValue("ReceiveTime", ref fReceiveTime, value); }
        }

        System.DateTime fLastUpdateTime;
        public System.DateTime LastUpdateTime
        {
            get { return fLastUpdateTime; }
            set { SetPropertyValue("LastUpdateTime", ref fLastUpdateTime, value); }
        }

        System.Nullable<System.DateTime> fDeleteTime;
        /// <summary>
        /// XPLiteObject has no deferred-deletion column of its own; DeleteTime is an ordinary
        /// nullable column that this class neither sets nor filters on.
        /// </summary>
        public System.Nullable<System.DateTime> DeleteTime
        {
            get { return fDeleteTime; }
            set { SetPropertyValue("DeleteTime", ref fDeleteTime, value); }
        }

        string fAuthorizationCode;
        [Size(100)]
        public string AuthorizationCode
        {
            get { return fAuthorizationCode; }
            set { SetPropertyValue("AuthorizationCode", ref fAuthorizationCode, value); }
        }

        System.DateTime fScheduledCertifyTime;
        /// <summary>
        /// ScheduledCertifyTime and ScheduledCertifyUserId are non-nullable, unlike CertifyTime and
        /// CertifyUserId, so a document that was never scheduled holds DateTime.MinValue and
        /// Guid.Empty here instead of null.
        /// </summary>
        public System.DateTime ScheduledCertifyTime
        {
            get { return fScheduledCertifyTime; }
            set { SetPropertyValue("ScheduledCertifyTime", ref fScheduledCertifyTime, value); }
        }

        System.Guid fScheduledCertifyUserId;
        [Size(100)]
        public System.Guid ScheduledCertifyUserId
        {
            get { return fScheduledCertifyUserId; }
            set { SetPropertyValue("ScheduledCertifyUserId", ref fScheduledCertifyUserId, value); }
        }

        string fScheduledCertifyQuantityMode;
        /// <summary>
        /// Size(10) caps ScheduledCertifyQuantityMode at ten characters in the column.
        /// </summary>
        [Size(10)]
        public string ScheduledCertifyQuantityMode
        {
            get { return fScheduledCertifyQuantityMode; }
            set { SetPropertyValue("ScheduledCertifyQuantityMode", ref fScheduledCertifyQuantityMode, value); }
        }

        Contacts fDestinationContactId;
        [Association("DeliveryDocumentsReferencesContacts")]
        public Contacts DestinationContactId
        {
            get { return fDestinationContactId; }
            set { SetPropertyValue("DestinationContactId", ref fDestinationContactId, value); }
        }

        bool? fTaxableDestination;
        /// <summary>
        /// TaxableDestination has three states (true, false and null), so a null value must not be
        /// read as false.
        /// </summary>
        public bool? TaxableDestination
        {
            get { return fTaxableDestination; }
            set { SetPropertyValue("TaxableDestination", ref fTaxableDestination, value); }
        }

        /// <summary>
        /// The sending store: StoreId under the name the exports use.
        /// </summary>
        [PersistentAlias("StoreId")]
        public Stores SourceStoreId
        {
            // The getter returns StoreId directly, while PersistentAlias lets criteria and sorting
            // that name SourceStoreId be translated to the StoreId column, so the alias needs no
            // column of its own.
            get { return StoreId; }
        }

        /// <summary>
        /// This is the collection end of the detail-row association; GetCollection creates it on
        /// first access and loads its members then, and adding or removing an item here updates
        /// that detail's reference back to this document.
        /// </summary>
        [Association("DeliveryDocumentDetailsReferencesDeliveryDocuments")]
        public XPCollection<DeliveryDocumentDetails> DeliveryDocumentDetailsCollection
        {
            get { return GetCollection<DeliveryDocumentDetails>("DeliveryDocumentDetailsCollection"); }
        }

        [Association("EntranceGoodsReferencesDeliveryDocuments")]
        public XPCollection<EntranceGoods> EntranceGoodsCollection
        {
            // Entrance goods and invoices follow the same pattern, and each association name has
            // to match the reference declared on the child class.
            get { return GetCollection<EntranceGoods>("EntranceGoodsCollection"); }
        }

        [Association("InvoicesReferencesDeliveryDocuments")]
        public XPCollection<Invoices> InvoicesCollection
        {
            get { return GetCollection<Invoices>("InvoicesCollection"); }
        }

    }

}
