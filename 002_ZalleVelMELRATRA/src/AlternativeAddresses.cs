/*
 * Persistent XPO record for an alternative address belonging to a company, supplier or contact,
 * with street, city, region, country and contact details plus a computed one-line address. Its two
 * Companies references use distinct association names so XPO can pair each with its own
 * collection, and DeliveryDocuments and Orders point back here through their own associations.
 * FullAddress reads the stored fields and the country's name each time it is accessed and is not
 * saved.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA {
    public class AlternativeAddresses : XPLiteObject {
        int fAlternativeAddressId;   [Key(true)]
        public int AlternativeAddressId {
            get => fAlternativeAddressId;
            set => SetPropertyValue<int>("AlternativeAddressId", ref fAlternativeAddressId, value);
        }

        Companies fCompanyId;
        [Association(@"AlternativeAddressesReferencesCompanies")]
        public Companies CompanyId {
            get => fCompanyId;
            set => SetPropertyValue<Companies>("CompanyId", ref fCompanyId, value);
        }
        /// <summary>
        /// SupplierId is also a Companies object; the association name ending in 1 keeps it
        /// separate from CompanyId.
        /// </summary>
        Companies fSupplierId;
        [Association(@"AlternativeAddressesReferencesCompanies1")]
        public Companies SupplierId {
            get => fSupplierId;
            set => SetPropertyValue<Companies>("SupplierId", ref fSupplierId, value);
        }
        Contacts fContactId;
        [Association(@"AlternativeAddressesReferencesContacts")]
        public Contacts ContactId {
            get => fContactId;
            set => SetPropertyValue<Contacts>("ContactId", ref fContactId, value);
        }
        string fCode;
        [Size(50)]
        public string Code {
            get => fCode;
            set => SetPropertyValue<string>("Code", ref fCode, value);
        }
        string fName;
        [Size(500)]
        public string Name {
            get => fName;
            set => SetPropertyValue<string>("Name", ref fName, value);
        }
        /// <summary>
        /// StreetName has no Size attribute, so it uses the XPO default string width, unlike the
        /// 500-character fields around it.
        /// </summary>
        string fStreetName;
        public string StreetName {
            get => fStreetName;
            set => SetPropertyValue<string>("StreetName", ref fStreetName, value);
        }
        string fPostalCode;
        [Size(500)]
        public string PostalCode {
            get => fPostalCode;
            set => SetPropertyValue<string>("PostalCode", ref fPostalCode, value);
        }
        string fCity;
        [Size(500)]
        public string City {
            get => fCity;
            set => SetPropertyValue<string>("City", ref fCity, value);
        }
        string fRegionCode;
        [Size(5)]
        public string RegionCode {
            get => fRegionCode;
            set => SetPropertyValue<string>("RegionCode", ref fRegionCode, value);
        }
        Countries fCountryId;
        [Association(@"AlternativeAddressesReferencesCountries")]
        public Countries CountryId {
            get => fCountryId;
            set => SetPropertyValue<Countries>("CountryId", ref fCountryId, value);
        }
        bool fRestrictedTrafficZone;
        public bool RestrictedTrafficZone {
            get => fRestrictedTrafficZone;
            set => SetPropertyValue<bool>("RestrictedTrafficZone", ref fRestrictedTrafficZone, value);
        }
        bool fLift;
        public bool Lift {
            get => fLift;
            set => SetPropertyValue<bool>("Lift", ref fLift, value);
        }
        string fTel;
        [Size(500)]
        public string Tel {
            get => fTel;
            set => SetPropertyValue<string>("Tel", ref fTel, value);
        }
        string fFax;
        [Size(500)]
        public string Fax {
            get => fFax;
            set => SetPropertyValue<string>("Fax", ref fFax, value);
        }
        string fEmail;
        [Size(500)]
        public string Email {
            get => fEmail;
            set => SetPropertyValue<string>("Email", ref fEmail, value);
        }
        string fStreetNumber;
        [Size(50)]
        public string StreetNumber {
            get => fStreetNumber;
            set => SetPropertyValue<string>("StreetNumber", ref fStreetNumber, value);
        }
        string fApartmentNumber;
        [Size(50)]
        public string ApartmentNumber {
            get => fApartmentNumber;
            set => SetPropertyValue<string>("ApartmentNumber", ref fApartmentNumber, value);
        }
        /// <summary>
        /// StoreId has no Association attribute, so it is saved as a plain reference with no paired
        /// collection to keep in sync.
        /// </summary>
        Stores fStoreId;
        public Stores StoreId {
            get => fStoreId;
            set => SetPropertyValue<Stores>("StoreId", ref fStoreId, value);
        }
        [Association(@"DeliveryDocumentsReferencesAlternativeAddresses")]
        public XPCollection<DeliveryDocuments> DeliveryDocumentsCollection { get { return GetCollection<DeliveryDocuments>("DeliveryDocumentsCollection"); } }
        [Association(@"OrdersReferencesAlternativeAddresses")]
        public XPCollection<Orders> OrdersCollection { get { return GetCollection<Orders>("OrdersCollection"); } }
        /// <summary>
        /// NonPersistent keeps FullAddress out of the table, and it is rebuilt from the fields on
        /// every read.
        /// </summary>
        [NonPersistent]
        public string FullAddress {
            get {
                // Parts are appended in a fixed order, each only when present, with its separator
                // placed before it. With street S, number 5, city C, region R, postal code P and a
                // country named N, the result is "S, No. 5, C (R), P, N".
                string o = "";
                // Because the separator comes before each later part, an empty street name makes
                // the text start with a comma. With every field empty and no country, the result
                // is an empty string.
                if (!string.IsNullOrEmpty(fStreetName)) {
                    o += fStreetName;
                }
                if (!string.IsNullOrEmpty(fStreetNumber)) {
                    o += $", No. {fStreetNumber}";
                }
                if (!string.IsNullOrEmpty(fCity)) {
                    o += $", {fCity}";
                }
                if (!string.IsNullOrEmpty(fRegionCode)) {
                    o += $" ({fRegionCode})";
                }
                if (!string.IsNullOrEmpty(fPostalCode)) {
                    o += $", {fPostalCode}";
                }
                // The country is a referenced object, so its Name is read from that object, and a
                // null reference simply leaves this part out.
                if (fCountryId != null) {
                    o += $", {fCountryId.Name}";
                }
                return o;
            }
        }

        public AlternativeAddresses(Session session) : base(session) { }
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
    }
}
