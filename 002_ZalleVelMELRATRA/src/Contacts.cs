/*
 * Stores one contact record through XPO. Each property with a setter writes through
 * SetPropertyValue, which updates the backing field and lets the owning Session track the change.
 * Size and Indexed attributes shape the database columns. A few read-only members (FullName,
 * FullAddress, StreetNamePlusNumber, Age, CardBarcode) have no backing field, so they recompute
 * from stored fields on every read and hold nothing of their own. Reference properties pair with
 * collections on the referenced class through a shared association name. The collections at the
 * end list the rows that point back at this contact.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA {
    /// <summary>
    /// Derives from XPLiteObject, so the table gets no optimistic-locking or deferred-deletion
    /// service columns. A delete removes the row at once, and concurrent edits are not detected by
    /// a lock field.
    /// </summary>
    public class Contacts : XPLiteObject {
        Guid fContactId;
        /// <summary>
        /// The key is generated automatically rather than supplied by callers, so code creating a
        /// contact should not assign ContactId itself.
        /// </summary>
        [Key(true)]
        public Guid ContactId {
            get { return fContactId; }
            set { SetPropertyValue<Guid>(nameof(ContactId), ref fContactId, value); }
        }
        /// <summary>
        /// NumericId is an ordinary column, not the key and not indexed. A new object holds 0 until
        /// something assigns it.
        /// </summary>
        int fNumericId;
        public int NumericId {
            get { return fNumericId; }
            set { SetPropertyValue<int>(nameof(NumericId), ref fNumericId, value); }
        }
        string fExternalCode;
        [Size(50)]
        public string ExternalCode {
            get { return fExternalCode; }
            set { SetPropertyValue<string>(nameof(ExternalCode), ref fExternalCode, value); }
        }
        string fFirstName;
        /// <summary>
        /// FirstName, LastName, City, FiscalCode and BirthDate each get a named database index so
        /// queries filtering on them can avoid full scans. The names must stay distinct across the
        /// schema.
        /// </summary>
        [Indexed(Name = "IX_Contacts_FirstName"), Size(400)]
        public string FirstName {
            get { return fFirstName; }
            set { SetPropertyValue<string>(nameof(FirstName), ref fFirstName, value); }
        }
        string fLastName;
        [Indexed(Name = "IX_Contacts_LastName"), Size(400)]
        public string LastName {
            get { return fLastName; }
            set { SetPropertyValue<string>(nameof(LastName), ref fLastName, value); }
        }
        /// <summary>
        /// Computed on each read from the two name fields. C# concatenation treats null as empty,
        /// so a null FirstName with LastName "Lee" gives " Lee", with a leading space, and both
        /// null gives a single space.
        /// </summary>
        [Size(500)]
        public string FullName {
            get {
                return fFirstName + " " + fLastName;
            }
        }
        /// <summary>
        /// Builds a one-line address from street, number, city and region only. Postal code,
        /// apartment and country are left out.
        /// </summary>
        [Size(500)]
        public string FullAddress {
            get {
                // Each part is appended only when non-empty. For street "Main St", number "5",
                // city "Rome" and region "RM", the result is "Main St ,No.5 ,Rome (RM)". With no
                // street but a number, it starts with " ,No.5". When all four parts are empty, it
                // returns "".
                string o = "";
                if (!string.IsNullOrEmpty(fStreetName)) {
                    o = o + fStreetName;
                }
                if (!string.IsNullOrEmpty(fStreetNumber)) {
                    o = o + " ,No." + fStreetNumber;
                }
                if (!string.IsNullOrEmpty(fCity)) {
                    o = o + " ," + fCity;
                }
                if (!string.IsNullOrEmpty(fRegionCode)) {
                    o = o + " (" + fRegionCode + ")";
                }
                return o;
            }
        }
        private string fVatCode;
        [Size(500)]
        public string VatCode {
            get { return fVatCode; }
            set { SetPropertyValue<string>(nameof(VatCode), ref fVatCode, value); }
        }
        string fFiscalCode;
        [Indexed(Name = "IX_Contacts_FiscalCode"), Size(50)]
        public string FiscalCode {
            get { return fFiscalCode; }
            set { SetPropertyValue<string>(nameof(FiscalCode), ref fFiscalCode, value); }
        }
        string fStreetName;
        [Size(500)]
        public string StreetName {
            get { return fStreetName; }
            set { SetPropertyValue<string>(nameof(StreetName), ref fStreetName, value); }
        }
        string fStreetNumber;
        [Size(50)]
        public string StreetNumber {
            get { return fStreetNumber; }
            set { SetPropertyValue<string>(nameof(StreetNumber), ref fStreetNumber, value); }
        }
        /// <summary>
        /// Uses a plain ", " separator, unlike FullAddress. For street "Main St" and number "5", it
        /// returns "Main St, 5".
        /// </summary>
        [Size(500)]
        public string StreetNamePlusNumber {
            get {
                // An empty or null number returns the street name alone, which is itself null when
                // no street was set.
                if (fStreetNumber != null && fStreetNumber != string.Empty) {
                    return fStreetName + ", " + fStreetNumber;
                } else {
                    return fStreetName;
                }
            }
        }
        string fApartmentNumber;
        [Size(50)]
        public string ApartmentNumber {
            get { return fApartmentNumber; }
            set { SetPropertyValue<string>(nameof(ApartmentNumber), ref fApartmentNumber, value); }
        }
        string fPostalCode;
        [Size(500)]
        public string PostalCode {
            get { return fPostalCode; }
            set { SetPropertyValue<string>(nameof(PostalCode), ref fPostalCode, value); }
        }
        string fCity;
        [Indexed(Name = "IX_Contacts_City"), Size(400)]
        public string City {
            get { return fCity; }
            set { SetPropertyValue<string>(nameof(City), ref fCity, value); }
        }
        string fRegionCode;
        [Size(5)]
        public string RegionCode {
            get { return fRegionCode; }
            set { SetPropertyValue<string>(nameof(RegionCode), ref fRegionCode, value); }
        }
        /// <summary>
        /// Despite the name, this holds a Countries object, not an id. The association name matches
        /// Countries.ContactsCollection, so setting it here adds this contact to that country's
        /// collection.
        /// </summary>
        Countries fCountryId;
        [Association("ContactsReferencesCountries")]
        public Countries CountryId {
            get { return fCountryId; }
            set { SetPropertyValue<Countries>(nameof(CountryId), ref fCountryId, value); }
        }
        /// <summary>
        /// These bool? fields are tri-state. Null is kept distinct from false and is stored as a
        /// database null.
        /// </summary>
        bool? fRestrictedTrafficZone;
        public bool? RestrictedTrafficZone {
            get { return fRestrictedTrafficZone; }
            set { SetPropertyValue<bool?>(nameof(RestrictedTrafficZone), ref fRestrictedTrafficZone, value); }
        }
        bool? fLift;
        public bool? Lift {
            get { return fLift; }
            set { SetPropertyValue<bool?>(nameof(Lift), ref fLift, value); }
        }
        string fTel;
        [Size(500)]
        public string Tel {
            get { return fTel; }
            set { SetPropertyValue<string>(nameof(Tel), ref fTel, value); }
        }
        string fMobile;
        [Size(500)]
        public string Mobile {
            get { return fMobile; }
            set { SetPropertyValue<string>(nameof(Mobile), ref fMobile, value); }
        }
        string fFax;
        [Size(500)]
        public string Fax {
            get { return fFax; }
            set { SetPropertyValue<string>(nameof(Fax), ref fFax, value); }
        }
        string fEmail;
        [Size(500)]
        public string Email {
            get { return fEmail; }
            set { SetPropertyValue<string>(nameof(Email), ref fEmail, value); }
        }
        /// <summary>
        /// BirthDate is the only input to Age. The three child birth dates are stored alongside it
        /// but not used by any member here.
        /// </summary>
        DateTime? fBirthDate;
        [Indexed(Name = "IX_Contacts_BirthDate")]
        public DateTime? BirthDate {
            get { return fBirthDate; }
            set { SetPropertyValue<DateTime?>(nameof(BirthDate), ref fBirthDate, value); }
        }
        DateTime? fBirthDateChild1;
        public DateTime? BirthDateChild1 {
            get { return fBirthDateChild1; }
            set { SetPropertyValue<DateTime?>(nameof(BirthDateChild1), ref fBirthDateChild1, value); }
        }
        DateTime? fBirthDateChild2;
        public DateTime? BirthDateChild2 {
            get { return fBirthDateChild2; }
            set { SetPropertyValue<DateTime?>(nameof(BirthDateChild2), ref fBirthDateChild2, value); }
        }
        DateTime? fBirthDateChild3;
        public DateTime? BirthDateChild3 {
            get { return fBirthDateChild3; }
            set { SetPropertyValue<DateTime?>(nameof(BirthDateChild3), ref fBirthDateChild3, value); }
        }
        String fBirthCity;
        public String BirthCity {
            get { return fBirthCity; }
            set { SetPropertyValue<String>(nameof(BirthCity), ref fBirthCity, value); }
        }
        string fGender;
        [Size(1)]
        public string Gender {
            get { return fGender; }
            set { SetPropertyValue<string>(nameof(Gender), ref fGender, value); }
        }
        /// <summary>
        /// CreateTime and LastUpdateTime are non-nullable, and nothing in this class assigns them.
        /// Unless the caller sets them, they keep DateTime.MinValue.
        /// </summary>
        DateTime fCreateTime;
        public DateTime CreateTime {
            get { return fCreateTime; }
            set { SetPropertyValue<DateTime>(nameof(CreateTime), ref fCreateTime, value); }
        }
        DateTime fLastUpdateTime;
        public DateTime LastUpdateTime {
            get { return fLastUpdateTime; }
            set { SetPropertyValue<DateTime>(nameof(LastUpdateTime), ref fLastUpdateTime, value); }
        }
        string fFacebookId;
        [Size(50)]
        public string FacebookId {
            get { return fFacebookId; }
            set { SetPropertyValue<string>(nameof(FacebookId), ref fFacebookId, value); }
        }
        string fTwitterId;
        [Size(50)]
        public string TwitterId {
            get { return fTwitterId; }
            set { SetPropertyValue<string>(nameof(TwitterId), ref fTwitterId, value); }
        }
        DateTime? fTransferTime;
        public DateTime? TransferTime {
            get { return fTransferTime; }
            set { SetPropertyValue<DateTime?>(nameof(TransferTime), ref fTransferTime, value); }
        }
        string fNotes;
        [Size(1000)]
        public string Notes {
            get { return fNotes; }
            set { SetPropertyValue<string>(nameof(Notes), ref fNotes, value); }
        }
        ContactTypes fContactTypeId;
        [Association("ContactsReferencesContactTypes")]
        public ContactTypes ContactTypeId {
            get { return fContactTypeId; }
            set { SetPropertyValue<ContactTypes>(nameof(ContactTypeId), ref fContactTypeId, value); }
        }
        Stores fCreateStoreId;
        [Association("ContactsReferencesStores")]
        public Stores CreateStoreId {
            get { return fCreateStoreId; }
            set { SetPropertyValue<Stores>(nameof(CreateStoreId), ref fCreateStoreId, value); }
        }
        DateTime? fLastPurchaseDate;
        public DateTime? LastPurchaseDate {
            get { return fLastPurchaseDate; }
            set { SetPropertyValue<DateTime?>(nameof(LastPurchaseDate), ref fLastPurchaseDate, value); }
        }
        /// <summary>
        /// Kept as a plain nullable number rather than an XPO reference. Nothing here ties it to an
        /// entry in AlternativeAddressesCollection or checks that such an address exists.
        /// </summary>
        int? fDefaultDeliveryAlternativeAddressId;
        public int? DefaultDeliveryAlternativeAddressId {
            get { return fDefaultDeliveryAlternativeAddressId; }
            set { SetPropertyValue<int?>(nameof(DefaultDeliveryAlternativeAddressId), ref fDefaultDeliveryAlternativeAddressId, value); }
        }
        string fPublicAdministrationCode;
        [Size(50)]
        public string PublicAdministrationCode {
            get { return fPublicAdministrationCode; }
            set { SetPropertyValue<string>(nameof(PublicAdministrationCode), ref fPublicAdministrationCode, value); }
        }
        DateTime? fPublicAdministrationActivationDate;
        public DateTime? PublicAdministrationActivationDate {
            get { return fPublicAdministrationActivationDate; }
            set { SetPropertyValue<DateTime?>(nameof(PublicAdministrationActivationDate), ref fPublicAdministrationActivationDate, value); }
        }
        CountryVats fCountryVatId;
        [Association("ContactsReferencesCountryVats")]
        public CountryVats CountryVatId {
            get { return fCountryVatId; }
            set { SetPropertyValue<CountryVats>(nameof(CountryVatId), ref fCountryVatId, value); }
        }

        /// <summary>
        /// Stored on the contact independently of Countries.IsUE. Changing the contact's country
        /// does not update this flag.
        /// </summary>
        bool fIsUE;
        public bool IsUE {
            get { return fIsUE; }
            set { SetPropertyValue<bool>(nameof(IsUE), ref fIsUE, value); }
        }

        bool fIsLegalPerson;
        public bool IsLegalPerson {
            get { return fIsLegalPerson; }
            set { SetPropertyValue<bool>(nameof(IsLegalPerson), ref fIsLegalPerson, value); }
        }

        DateTime fReceiveTime;
        public DateTime ReceiveTime {
            get { return fReceiveTime; }
            set { SetPropertyValue<DateTime>(nameof(ReceiveTime), ref fReceiveTime, value); }
        }
        bool? fAuthMarketingNotifications;
        public bool? AuthMarketingNotifications {
            get { return fAuthMarketingNotifications; }
            set { SetPropertyValue<bool?>(nameof(AuthMarketingNotifications), ref fAuthMarketingNotifications, value); }
        }
        bool? fAuthThirdPartiesAnalysis;
        public bool? AuthThirdPartiesAnalysis {
            get { return fAuthThirdPartiesAnalysis; }
            set { SetPropertyValue<bool?>(nameof(AuthThirdPartiesAnalysis), ref fAuthThirdPartiesAnalysis, value); }
        }
        bool? fAuthMarketingAnalysis;
        public bool? AuthMarketingAnalysis {
            get { return fAuthMarketingAnalysis; }
            set { SetPropertyValue<bool?>(nameof(AuthMarketingAnalysis), ref fAuthMarketingAnalysis, value); }
        }
        bool? fAuthSensitiveData;
        public bool? AuthSensitiveData {
            get { return fAuthSensitiveData; }
            set { SetPropertyValue<bool?>(nameof(AuthSensitiveData), ref fAuthSensitiveData, value); }
        }
        DateTime? fDisableTime;
        public DateTime? DisableTime {
            get { return fDisableTime; }
            set { SetPropertyValue<DateTime?>(nameof(DisableTime), ref fDisableTime, value); }
        }
        string fOlapUserId;
        public string OlapUserId {
            get { return fOlapUserId; }
            set { SetPropertyValue<string>(nameof(OlapUserId), ref fOlapUserId, value); }
        }
        /// <summary>
        /// ExpiryDateFrom and ExpiryDateTo are independent non-nullable columns. No member here
        /// checks that From precedes To.
        /// </summary>
        DateTime fExpiryDateFrom;
        public DateTime ExpiryDateFrom {
            get { return fExpiryDateFrom; }
            set { SetPropertyValue<DateTime>(nameof(ExpiryDateFrom), ref fExpiryDateFrom, value); }
        }
        DateTime fExpiryDateTo;
        public DateTime ExpiryDateTo {
            get { return fExpiryDateTo; }
            set { SetPropertyValue<DateTime>(nameof(ExpiryDateTo), ref fExpiryDateTo, value); }
        }
        /// <summary>
        /// Display text is FullName, so an unnamed contact shows as a single space.
        /// </summary>
        public override string ToString() {
            return FullName;
        }
        /// <summary>
        /// Marked NonPersistent, so it gets no column and is computed from BirthDate against the
        /// local clock on every read.
        /// </summary>
        [NonPersistent]
        public int? Age {
            get {
                if (BirthDate == null) {
                    return null;
                } else {
                    // Years up to 1900 count as not given and return null. The age is a difference
                    // of calendar years only, so a birth in December 2000 reads as 24 for all of
                    // 2024.
                    if (BirthDate.Value.Year > 1900) {
                        return DateTime.Now.Year - BirthDate.Value.Year;
                    } else {
                        return null;
                    }

                }
            }
        }
        /// <summary>
        /// Not stored. Reading it loads FidelityCardsCollection if it is not loaded yet.
        /// </summary>
        [NonPersistent]
        public string CardBarcode {
            get {
                // No cards gives "". Otherwise the barcode of the first card in the collection's
                // current order is returned, with no sort applied here, and it is null if that
                // card has no barcode.
                if (FidelityCardsCollection.Count == 0) {
                    return "";
                } else {
                    return FidelityCardsCollection[0].CardBarcode;
                }
            }
        }

        Banks fBankId;
        /// <summary>
        /// An unnamed association leaves XPO to pair this reference with the matching collection on
        /// Banks by type. PaymentTypeId and VatId below work the same way.
        /// </summary>
        [Association]
        public Banks BankId {
            get { return fBankId; }
            set { SetPropertyValue<Banks>(nameof(BankId), ref fBankId, value); }
        }
        PaymentTypes fPaymentTypeId;
        [Association]
        public PaymentTypes PaymentTypeId {
            get { return fPaymentTypeId; }
            set { SetPropertyValue<PaymentTypes>(nameof(PaymentTypeId), ref fPaymentTypeId, value); }
        }
        Vats fVatId;
        [Association]
        public Vats VatId {
            get { return fVatId; }
            set { SetPropertyValue<Vats>(nameof(VatId), ref fVatId, value); }
        }

        string fEIDestinationCode;
        public string EIDestinationCode {
            get { return fEIDestinationCode; }
            set { SetPropertyValue<string>(nameof(EIDestinationCode), ref fEIDestinationCode, value); }
        }
        DateTime? fPrivacySignTime;
        public DateTime? PrivacySignTime {
            get { return fPrivacySignTime; }
            set { SetPropertyValue<DateTime?>(nameof(PrivacySignTime), ref fPrivacySignTime, value); }
        }

        string fFidelityCustomerId;
        public string FidelityCustomerId {
            get { return fFidelityCustomerId; }
            set { SetPropertyValue<string>(nameof(FidelityCustomerId), ref fFidelityCustomerId, value); }
        }
        /// <summary>
        /// Each collection is created on demand by GetCollection. It is tied to the reference of
        /// the same association name on the other class, so adding an item there sets that item's
        /// reference to this contact.
        /// </summary>
        [Association("AlternativeAddressesReferencesContacts")]
        public XPCollection<AlternativeAddresses> AlternativeAddressesCollection { get { return GetCollection<AlternativeAddresses>(nameof(AlternativeAddressesCollection)); } }
        [Association("ClientOrdersReferencesContacts")]
        public XPCollection<ClientOrders> ClientOrdersCollection { get { return GetCollection<ClientOrders>(nameof(ClientOrdersCollection)); } }
        [Association("ClinicalStatusReferencesContacts")]
        public XPCollection<ClinicalStatus> ClinicalStatusCollection { get { return GetCollection<ClinicalStatus>(nameof(ClinicalStatusCollection)); } }
        /// <summary>
        /// ContactLinks points at Contacts through two different references, so each needs its own
        /// association name and its own collection here.
        /// </summary>
        [Association("ContactLinksReferencesContacts")]
        public XPCollection<ContactLinks> ContactLinksCollection { get { return GetCollection<ContactLinks>(nameof(ContactLinksCollection)); } }
        [Association("ContactLinksReferencesContacts1")]
        public XPCollection<ContactLinks> ContactLinksCollection1 { get { return GetCollection<ContactLinks>(nameof(ContactLinksCollection1)); } }
        [Association("InvoicesReferencesContacts")]
        public XPCollection<Invoices> InvoicesCollection { get { return GetCollection<Invoices>(nameof(InvoicesCollection)); } }
        [Association("OrdersReferencesContacts")]
        public XPCollection<Orders> OrdersCollection { get { return GetCollection<Orders>(nameof(OrdersCollection)); } }
        [Association("DeliveryDocumentsReferencesContacts")]
        public XPCollection<DeliveryDocuments> DeliveryDocumentsCollection { get { return GetCollection<DeliveryDocuments>(nameof(DeliveryDocumentsCollection)); } }
        /// <summary>
        /// Receipts likewise reference a contact in two roles, and each association name selects
        /// which receipt reference fills which collection.
        /// </summary>
        [Association("ReceiptsInvoiceContacts")]
        public XPCollection<Receipts> ReceiptsCollection { get { return GetCollection<Receipts>(nameof(ReceiptsCollection)); } }
        [Association("ReceiptsContacts")]
        public XPCollection<Receipts> ReceiptsContactsCollection { get { return GetCollection<Receipts>(nameof(ReceiptsContactsCollection)); } }
        [Association("SuspendedReceiptsReferencesContacts")]
        public XPCollection<SuspendedReceipts> SuspendedReceiptsCollection { get { return GetCollection<SuspendedReceipts>(nameof(SuspendedReceiptsCollection)); } }
        [Association("AppointmentsReferencesContacts")]
        public XPCollection<Appointments> AppointmentsCollection { get { return GetCollection<Appointments>(nameof(AppointmentsCollection)); } }
        [Association("OptometryReferencesContacts")]
        public XPCollection<Optometry> Optometries { get { return GetCollection<Optometry>(nameof(Optometries)); } }
        [Association("KeratometryReferencesContacts")]
        public XPCollection<Keratometry> KeratometryCollection { get { return GetCollection<Keratometry>(nameof(KeratometryCollection)); } }
        [Association("TrialLensesReferencesContacts")]
        public XPCollection<TrialLenses> TrialLensesCollection { get { return GetCollection<TrialLenses>(nameof(TrialLensesCollection)); } }
        /// <summary>
        /// CardBarcode reads the first element of this collection.
        /// </summary>
        [Association("FidelityCardsReferencesContacts")]
        public XPCollection<FidelityCards> FidelityCardsCollection { get { return GetCollection<FidelityCards>(nameof(FidelityCardsCollection)); } }
        /// <summary>
        /// The second argument names the element type on the other end. The association name must
        /// match the one used on the B2BPriceLists reference.
        /// </summary>
        [Association("DestinationContactId", typeof(B2BPriceLists))]
        public XPCollection<B2BPriceLists> B2BPriceListsDestinationCollection { get { return GetCollection<B2BPriceLists>(nameof(B2BPriceListsDestinationCollection)); } }
        [Association("ContactClusterDetailsReferencesContacts")]
        public XPCollection<ContactClusterDetails> ContactClusterDetailsCollection { get { return GetCollection<ContactClusterDetails>(nameof(ContactClusterDetailsCollection)); } }
        [Association("AccountantRegistrationsReferencesContacts")]
        public XPCollection<AccountantRegistrations> AccountantRegistrationsCollection { get { return GetCollection<AccountantRegistrations>(nameof(AccountantRegistrationsCollection)); } }

        /// <summary>
        /// XPO needs this Session constructor both to load rows and to create new objects bound to
        /// that session.
        /// </summary>
        public Contacts(Session session) : base(session) { }



        /// <summary>
        /// XPO calls AfterConstruction only for objects created in code, not for rows loaded from
        /// the database, so defaults for new contacts belong here after the base call.
        /// </summary>
        public override void AfterConstruction() {
            base.AfterConstruction();
        }

    }
}
