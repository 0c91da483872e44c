/*
 * Stores one country through XPO and acts as a shared lookup that contacts, stores, banks, cities
 * and other records reference. Stored fields write through SetPropertyValue so the owning Session
 * records each change. Each collection property lists the rows whose reference names this country;
 * the pairing uses the same association name on both sides.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA {
    /// <summary>
    /// An XPLiteObject, so there are no optimistic-locking or deferred-deletion columns, and
    /// deletes are immediate.
    /// </summary>
    public class Countries : XPLiteObject {
        int fCountryId;
        /// <summary>
        /// The integer key is generated automatically when the row is saved, so callers should
        /// leave it unset.
        /// </summary>
        [Key(true)]
        public int CountryId {
            get { return fCountryId; }
            set { SetPropertyValue<int>(nameof(CountryId), ref fCountryId, value); }
        }
        string fCode;
        /// <summary>
        /// The unique index makes the database reject a second country with the same Code when the
        /// session commits.
        /// </summary>
        [Indexed(Name = "IdxCountries_Code", Unique = true), Size(50)]
        public string Code {
            get { return fCode; }
            set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
        }
        string fName;
        [Size(500)]
        public string Name {
            get { return fName; }
            set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
        }
        byte[] fFlagPhoto;
        /// <summary>
        /// The flag image is stored as a byte array with no length limit.
        /// MemberDesignTimeVisibility(true) keeps it visible to the XPO designer.
        /// </summary>
        [Size(SizeAttribute.Unlimited), MemberDesignTimeVisibility(true)]
        public byte[] FlagPhoto {
            get { return fFlagPhoto; }
            set { SetPropertyValue<byte[]>(nameof(FlagPhoto), ref fFlagPhoto, value); }
        }
        Currencies fCurrencyId;
        /// <summary>
        /// Holds a Currencies object, not a code string. Its association name must match the
        /// collection on Currencies. LanguageId below pairs with Languages the same way.
        /// </summary>
        [Size(3), Association("CountriesReferencesCurrencies")]
        public Currencies CurrencyId {
            get { return fCurrencyId; }
            set { SetPropertyValue<Currencies>(nameof(CurrencyId), ref fCurrencyId, value); }
        }
        Languages fLanguageId;
        [Size(5), Association("CountriesReferencesLanguages")]
        public Languages LanguageId {
            get { return fLanguageId; }
            set { SetPropertyValue<Languages>(nameof(LanguageId), ref fLanguageId, value); }
        }
        string fCodeISO3;
        /// <summary>
        /// CodeISO3 and CodeISO2 are sized to exactly three and two characters. NumericCode is a
        /// separate int that defaults to 0 until set.
        /// </summary>
        [Size(3)]
        public string CodeISO3 {
            get { return fCodeISO3; }
            set { SetPropertyValue<string>(nameof(CodeISO3), ref fCodeISO3, value); }
        }
        string fCodeISO2;
        [Size(2)]
        public string CodeISO2 {
            get { return fCodeISO2; }
            set { SetPropertyValue<string>(nameof(CodeISO2), ref fCodeISO2, value); }
        }
        int fNumericCode;
        public int NumericCode {
            get { return fNumericCode; }
            set { SetPropertyValue<int>(nameof(NumericCode), ref fNumericCode, value); }
        }
        /// <summary>
        /// Kept separately from each contact's own IsUE flag. Nothing here copies one into the
        /// other.
        /// </summary>
        bool fIsUE;
        public bool IsUE {
            get { return fIsUE; }
            set { SetPropertyValue<bool>(nameof(IsUE), ref fIsUE, value); }
        }
        [Association("AlternativeAddressesReferencesCountries")]
        public XPCollection<AlternativeAddresses> AlternativeAddressesCollection { get { return GetCollection<AlternativeAddresses>(nameof(AlternativeAddressesCollection)); } }
        [Association("BanksReferencesCountries")]
        public XPCollection<Banks> BanksCollection { get { return GetCollection<Banks>(nameof(BanksCollection)); } }
        [Association("CitiesReferencesCountries")]
        public XPCollection<Cities> CitiesCollection { get { return GetCollection<Cities>(nameof(CitiesCollection)); } }
        [Association("CompaniesReferencesCountries")]
        public XPCollection<Companies> CompaniesCollection { get { return GetCollection<Companies>(nameof(CompaniesCollection)); } }
        /// <summary>
        /// Pairs with Contacts.CountryId through the name "ContactsReferencesCountries". Renaming
        /// it on only one side breaks the link.
        /// </summary>
        [Association("ContactsReferencesCountries")]
        public XPCollection<Contacts> ContactsCollection { get { return GetCollection<Contacts>(nameof(ContactsCollection)); } }
        [Association("CountryVatsReferencesCountries")]
        public XPCollection<CountryVats> CountryVatsCollection { get { return GetCollection<CountryVats>(nameof(CountryVatsCollection)); } }
        [Association("CountryVatRulesReferencesCountries")]
        public XPCollection<CountryVatRules> CountryVatRulesCollection { get { return GetCollection<CountryVatRules>(nameof(CountryVatRulesCollection)); } }
        [Association("DiscountCausesReferencesCountries")]
        public XPCollection<DiscountCauses> DiscountCausesCollection { get { return GetCollection<DiscountCauses>(nameof(DiscountCausesCollection)); } }
        [Association("PromotionsReferencesCountries")]
        public XPCollection<Promotions> PromotionsCollection { get { return GetCollection<Promotions>(nameof(PromotionsCollection)); } }
        /// <summary>
        /// StorePrescribersCollection and StoreLayoutsCollection use unnamed associations, so XPO
        /// pairs each with the single Countries reference on the element type.
        /// </summary>
        [Association()]
        public XPCollection<Prescribers> StorePrescribersCollection { get { return GetCollection<Prescribers>(nameof(StorePrescribersCollection)); } }
        [Association("StoresReferencesCountries")]
        public XPCollection<Stores> StoresCollection { get { return GetCollection<Stores>(nameof(StoresCollection)); } }
        [Association()]
        public XPCollection<StoreLayouts> StoreLayoutsCollection { get { return GetCollection<StoreLayouts>(nameof(StoreLayoutsCollection)); } }
        [Association("CarriersReferencesCountries")]
        public XPCollection<Carriers> CarriersCollection { get { return GetCollection<Carriers>(nameof(CarriersCollection)); } }


        /// <summary>
        /// XPO needs this Session constructor to load rows and to create new countries.
        /// </summary>
        public Countries(Session session) : base(session) { }

        /// <summary>
        /// XPO runs AfterConstruction only for newly created objects, not loaded ones, so defaults
        /// for new countries would go after the base call.
        /// </summary>
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
        /// <summary>
        /// Shows Name, which returns null when no name was set.
        /// </summary>
        public override string ToString() {
            return Name;
        }
    }
}
