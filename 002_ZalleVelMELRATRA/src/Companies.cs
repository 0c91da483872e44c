/*
 * Maps a company row that sits at the hub of many tables: besides its own identity, address, tax
 * and contact fields it exposes one collection for each association in which another table points
 * at a company. Several tables point at a company through more than one reference, so their
 * collections come in numbered sets (AccountantRegistrations, AlternativeAddresses, BuyerPlans,
 * DeliveryDocuments, Movements) or carry the member name in the association (EICompaniesSenders).
 * Each collection belongs to exactly one association name, and the referencing class must use the
 * same string for XPO to pair the two ends. Collections load lazily, so only those that are read
 * cost a query.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Company: an owner of stores or, by its type, a supplier.
/// </summary>
public class Companies : XPLiteObject {
    public Companies(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    /// <summary>
    /// Database-generated; a new company holds 0 until its unit of work commits it.
    /// </summary>
    int fCompanyId;
    [Key(true)]
    public int CompanyId {
        get { return fCompanyId; }
        set { SetPropertyValue<int>(nameof(CompanyId), ref fCompanyId, value); }
    }

    /// <summary>
    /// Associated, so Countries can list its companies; the name must match the one declared there.
    /// </summary>
    Countries fCountryId;
    [Association("CompaniesReferencesCountries")]
    public Countries CountryId {
        get { return fCountryId; }
        set { SetPropertyValue<Countries>(nameof(CountryId), ref fCountryId, value); }
    }

    string fExternalCode;
    [Size(50)]
    public string ExternalCode {
        get { return fExternalCode; }
        set { SetPropertyValue<string>(nameof(ExternalCode), ref fExternalCode, value); }
    }

    /// <summary>
    /// Non-nullable bool, so a new company starts with IsInConsignment false until set.
    /// </summary>
    bool fIsInConsignment;
    public bool IsInConsignment {
        get { return fIsInConsignment; }
        set { SetPropertyValue<bool>(nameof(IsInConsignment), ref fIsInConsignment, value); }
    }

    string fCode;
    [Size(50)]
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

    /// <summary>
    /// Plain reference without association, so CompanyTypes keeps no list of companies; the kind of
    /// company is read from here.
    /// </summary>
    CompanyTypes fType;
    public CompanyTypes Type {
        get { return fType; }
        set { SetPropertyValue<CompanyTypes>(nameof(Type), ref fType, value); }
    }

    /// <summary>
    /// Description, VatCode, FiscalCode and the address and contact strings carry no [Size], so
    /// their columns use XPO's default string length.
    /// </summary>
    string fDescription;
    public string Description {
        get { return fDescription; }
        set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
    }

    string fVatCode;
    public string VatCode {
        get { return fVatCode; }
        set { SetPropertyValue<string>(nameof(VatCode), ref fVatCode, value); }
    }

    string fFiscalCode;
    public string FiscalCode {
        get { return fFiscalCode; }
        set { SetPropertyValue<string>(nameof(FiscalCode), ref fFiscalCode, value); }
    }

    string fAddress;
    public string Address {
        get { return fAddress; }
        set { SetPropertyValue<string>(nameof(Address), ref fAddress, value); }
    }

    string fPostalCode;
    public string PostalCode {
        get { return fPostalCode; }
        set { SetPropertyValue<string>(nameof(PostalCode), ref fPostalCode, value); }
    }

    string fCity;
    public string City {
        get { return fCity; }
        set { SetPropertyValue<string>(nameof(City), ref fCity, value); }
    }

    string fRegionCode;
    public string RegionCode {
        get { return fRegionCode; }
        set { SetPropertyValue<string>(nameof(RegionCode), ref fRegionCode, value); }
    }

    string fTel;
    public string Tel {
        get { return fTel; }
        set { SetPropertyValue<string>(nameof(Tel), ref fTel, value); }
    }

    string fFax;
    public string Fax {
        get { return fFax; }
        set { SetPropertyValue<string>(nameof(Fax), ref fFax, value); }
    }

    string fEmail;
    public string Email {
        get { return fEmail; }
        set { SetPropertyValue<string>(nameof(Email), ref fEmail, value); }
    }

    /// <summary>
    /// Stored as free text rather than an enum, so any string is accepted and nothing here checks
    /// it.
    /// </summary>
    string fIsolationLevel;
    public string IsolationLevel {
        get { return fIsolationLevel; }
        set { SetPropertyValue<string>(nameof(IsolationLevel), ref fIsolationLevel, value); }
    }

    /// <summary>
    /// Two associations from AccountantRegistrations: the suffix 1 marks the second company
    /// reference on that class, and each collection lists only the rows that point here through its
    /// own reference.
    /// </summary>
    [Association("AccountantRegistrationsReferencesCompanies")]
    public XPCollection<AccountantRegistrations> AccountantRegistrationsCollection {
        get { return GetCollection<AccountantRegistrations>(nameof(AccountantRegistrationsCollection)); }
    }

    [Association("AccountantRegistrationsReferencesCompanies1")]
    public XPCollection<AccountantRegistrations> AccountantRegistrationsCollection1 {
        get { return GetCollection<AccountantRegistrations>(nameof(AccountantRegistrationsCollection1)); }
    }

    [Association("AgentsReferencesCompanies")]
    public XPCollection<Agents> AgentsCollection {
        get { return GetCollection<Agents>(nameof(AgentsCollection)); }
    }

    /// <summary>
    /// As with accountant registrations, these two collections come from two different company
    /// references on AlternativeAddresses; a row pointing at this company through both appears in
    /// both.
    /// </summary>
    [Association("AlternativeAddressesReferencesCompanies")]
    public XPCollection<AlternativeAddresses> AlternativeAddressesCollection {
        get { return GetCollection<AlternativeAddresses>(nameof(AlternativeAddressesCollection)); }
    }

    [Association("AlternativeAddressesReferencesCompanies1")]
    public XPCollection<AlternativeAddresses> AlternativeAddressesCollection1 {
        get { return GetCollection<AlternativeAddresses>(nameof(AlternativeAddressesCollection1)); }
    }

    /// <summary>
    /// BuyerPlans also refers to a company twice, one collection per reference.
    /// </summary>
    [Association("BuyerPlansReferencesCompanies")]
    public XPCollection<BuyerPlans> BuyerPlansCollection {
        get { return GetCollection<BuyerPlans>(nameof(BuyerPlansCollection)); }
    }

    [Association("BuyerPlansReferencesCompanies1")]
    public XPCollection<BuyerPlans> BuyerPlansCollection1 {
        get { return GetCollection<BuyerPlans>(nameof(BuyerPlansCollection1)); }
    }

    [Association("CarriersReferencesCompanies")]
    public XPCollection<Carriers> CarriersCollection {
        get { return GetCollection<Carriers>(nameof(CarriersCollection)); }
    }

    /// <summary>
    /// DeliveryDocuments refers to a company through four separate references, numbered from none
    /// to 3; finding every document that involves this company means reading and merging all four
    /// collections.
    /// </summary>
    [Association("DeliveryDocumentsReferencesCompanies")]
    public XPCollection<DeliveryDocuments> DeliveryDocumentsCollection {
        get { return GetCollection<DeliveryDocuments>(nameof(DeliveryDocumentsCollection)); }
    }

    [Association("DeliveryDocumentsReferencesCompanies1")]
    public XPCollection<DeliveryDocuments> DeliveryDocumentsCollection1 {
        get { return GetCollection<DeliveryDocuments>(nameof(DeliveryDocumentsCollection1)); }
    }

    [Association("DeliveryDocumentsReferencesCompanies2")]
    public XPCollection<DeliveryDocuments> DeliveryDocumentsCollection2 {
        get { return GetCollection<DeliveryDocuments>(nameof(DeliveryDocumentsCollection2)); }
    }

    [Association("DeliveryDocumentsReferencesCompanies3")]
    public XPCollection<DeliveryDocuments> DeliveryDocumentsCollection3 {
        get { return GetCollection<DeliveryDocuments>(nameof(DeliveryDocumentsCollection3)); }
    }

    /// <summary>
    /// Here the association names carry the member name instead of a number, so the CompanyId end
    /// and the SenderCompanyId end of EICompaniesSenders each fill their own collection.
    /// </summary>
    [Association("CompaniesReferencesEICompaniesSenders_CompanyId")]
    public XPCollection<EICompaniesSenders> EICompaniesSendersCollectionCompanyId {
        get { return GetCollection<EICompaniesSenders>(nameof(EICompaniesSendersCollectionCompanyId)); }
    }

    [Association("CompaniesReferencesEICompaniesSenders_SenderCompanyId")]
    public XPCollection<EICompaniesSenders> EICompaniesSendersCollectionSenderCompanyId {
        get { return GetCollection<EICompaniesSenders>(nameof(EICompaniesSendersCollectionSenderCompanyId)); }
    }

    [Association("EntranceGoodsReferencesCompanies")]
    public XPCollection<EntranceGoods> EntranceGoodsCollection {
        get { return GetCollection<EntranceGoods>(nameof(EntranceGoodsCollection)); }
    }

    [Association("FidelityCardTypesReferencesCompanies")]
    public XPCollection<FidelityCardTypes> FidelityCardTypesCollection {
        get { return GetCollection<FidelityCardTypes>(nameof(FidelityCardTypesCollection)); }
    }

    /// <summary>
    /// Movements, like BuyerPlans, refers to a company twice.
    /// </summary>
    [Association("MovementsReferencesCompanies")]
    public XPCollection<Movements> MovementsCollection {
        get { return GetCollection<Movements>(nameof(MovementsCollection)); }
    }

    [Association("MovementsReferencesCompanies1")]
    public XPCollection<Movements> MovementsCollection1 {
        get { return GetCollection<Movements>(nameof(MovementsCollection1)); }
    }

    [Association("ProductsReferencesCompanies")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }

    /// <summary>
    /// Declared without a name, unlike the other collections here, so no name string ties it to its
    /// StoreLayouts end.
    /// </summary>
    [Association()]
    public XPCollection<StoreLayouts> StoreLayoutsCollection {
        get { return GetCollection<StoreLayouts>(nameof(StoreLayoutsCollection)); }
    }

    /// <summary>
    /// StoreOrders has a single association to companies, so one collection covers it.
    /// </summary>
    [Association("StoreOrdersReferencesCompanies")]
    public XPCollection<StoreOrders> StoreOrdersCollection {
        get { return GetCollection<StoreOrders>(nameof(StoreOrdersCollection)); }
    }
}
