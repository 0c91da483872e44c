/*
 * Persists a store or warehouse with its codes, flags, address, contact and tax details,
 * coordinates and opening and closing dates, and links it to a country, a company and a brand.
 * Almost every other record reaches it through a named XPO association, and each of these appears
 * here as a lazily loaded collection of the rows whose matching reference points at this store.
 * Where another class refers to a store in more than one role, each role has its own association
 * name and its own collection, so one row can appear in several. The country link is two-way,
 * while the company and brand links are plain references.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Store or warehouse of a company; most documents, movements and settings refer to one.
/// </summary>
public class Stores : XPLiteObject {
    public Stores(Session session) : base(session) { }

    /// <summary>
    /// Runs only for newly created objects, never for loaded ones, and sets no defaults, so a new
    /// store starts with null strings, false flags and zero counts.
    /// </summary>
    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fStoreId;
    /// <summary>
    /// Identity assigned by the database on save; other records store this value as their foreign
    /// key.
    /// </summary>
    [Key(true)]
    public int StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<int>(nameof(StoreId), ref fStoreId, value); }
    }

    string fCode;
    /// <summary>
    /// Code and ExternalCode are capped at 50 characters and Name at 500; strings without a Size
    /// attribute get XPO's default length.
    /// </summary>
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    /// <summary>
    /// One table holds both stores and warehouses, and queries tell them apart by this flag.
    /// </summary>
    bool fIsWarehouse;
    public bool IsWarehouse {
        get { return fIsWarehouse; }
        set { SetPropertyValue<bool>(nameof(IsWarehouse), ref fIsWarehouse, value); }
    }

    /// <summary>
    /// Stored as given; this class does not check it against StoreBrandId, so a multi-brand store
    /// can still name a single brand.
    /// </summary>
    bool fIsMultiBrand;
    public bool IsMultiBrand {
        get { return fIsMultiBrand; }
        set { SetPropertyValue<bool>(nameof(IsMultiBrand), ref fIsMultiBrand, value); }
    }

    string fExternalCode;
    [Size(50)]
    public string ExternalCode {
        get { return fExternalCode; }
        set { SetPropertyValue<string>(nameof(ExternalCode), ref fExternalCode, value); }
    }

    /// <summary>
    /// Group and franchising type are free strings, not references, so nothing here ties them to a
    /// list of allowed values.
    /// </summary>
    string fStoreGroup;
    public string StoreGroup {
        get { return fStoreGroup; }
        set { SetPropertyValue<string>(nameof(StoreGroup), ref fStoreGroup, value); }
    }

    string fFranchisingType;
    public string FranchisingType {
        get { return fFranchisingType; }
        set { SetPropertyValue<string>(nameof(FranchisingType), ref fFranchisingType, value); }
    }

    /// <summary>
    /// Stored as given; nothing in this class reads it.
    /// </summary>
    bool fExportGidis;
    public bool ExportGidis {
        get { return fExportGidis; }
        set { SetPropertyValue<bool>(nameof(ExportGidis), ref fExportGidis, value); }
    }

    /// <summary>
    /// Two-way association: setting CountryId also updates the collection of stores that carries
    /// the same association name on Countries.
    /// </summary>
    Countries fCountryId;
    [Association("StoresReferencesCountries")]
    public Countries CountryId {
        get { return fCountryId; }
        set { SetPropertyValue<Countries>(nameof(CountryId), ref fCountryId, value); }
    }

    /// <summary>
    /// Plain reference without an association, so setting it adds nothing to any collection on
    /// Companies.
    /// </summary>
    Companies fCompanyId;
    public Companies CompanyId {
        get { return fCompanyId; }
        set { SetPropertyValue<Companies>(nameof(CompanyId), ref fCompanyId, value); }
    }

    string fName;
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    string fDescription;
    public string Description {
        get { return fDescription; }
        set { SetPropertyValue<string>(nameof(Description), ref fDescription, value); }
    }

    /// <summary>
    /// Non-nullable, so a new store holds DateTime.MinValue until a date is set; CloseDate, by
    /// contrast, is nullable and stays null while no close date is recorded.
    /// </summary>
    DateTime fOpenDate;
    public DateTime OpenDate {
        get { return fOpenDate; }
        set { SetPropertyValue<DateTime>(nameof(OpenDate), ref fOpenDate, value); }
    }

    DateTime? fCloseDate;
    public DateTime? CloseDate {
        get { return fCloseDate; }
        set { SetPropertyValue<DateTime?>(nameof(CloseDate), ref fCloseDate, value); }
    }

    string fNotes;
    public string Notes {
        get { return fNotes; }
        set { SetPropertyValue<string>(nameof(Notes), ref fNotes, value); }
    }

    /// <summary>
    /// Plain integer; nothing here keeps it in step with any list of registers.
    /// </summary>
    int fCashRegisterCount;
    public int CashRegisterCount {
        get { return fCashRegisterCount; }
        set { SetPropertyValue<int>(nameof(CashRegisterCount), ref fCashRegisterCount, value); }
    }

    /// <summary>
    /// The address is split into separate unsized strings (street, number, apartment, postal code,
    /// city, region), so each gets XPO's default length and nothing here checks their format.
    /// </summary>
    string fAddress;
    public string Address {
        get { return fAddress; }
        set { SetPropertyValue<string>(nameof(Address), ref fAddress, value); }
    }

    string fStreetNumber;
    public string StreetNumber {
        get { return fStreetNumber; }
        set { SetPropertyValue<string>(nameof(StreetNumber), ref fStreetNumber, value); }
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

    string fEmail;
    public string Email {
        get { return fEmail; }
        set { SetPropertyValue<string>(nameof(Email), ref fEmail, value); }
    }

    /// <summary>
    /// Both coordinates are nullable decimals that stay null when no location is known; nothing
    /// here requires them to be set together or checks their range.
    /// </summary>
    decimal? fLocationLat;
    public decimal? LocationLat {
        get { return fLocationLat; }
        set { SetPropertyValue<decimal?>(nameof(LocationLat), ref fLocationLat, value); }
    }

    decimal? fLocationLong;
    public decimal? LocationLong {
        get { return fLocationLong; }
        set { SetPropertyValue<decimal?>(nameof(LocationLong), ref fLocationLong, value); }
    }

    bool fIsLaboratory;
    public bool IsLaboratory {
        get { return fIsLaboratory; }
        set { SetPropertyValue<bool>(nameof(IsLaboratory), ref fIsLaboratory, value); }
    }

    /// <summary>
    /// Fiscal and VAT codes are free strings with no validation in this class.
    /// </summary>
    string fFiscalCode;
    public string FiscalCode {
        get { return fFiscalCode; }
        set { SetPropertyValue<string>(nameof(FiscalCode), ref fFiscalCode, value); }
    }

    string fVatCode;
    public string VatCode {
        get { return fVatCode; }
        set { SetPropertyValue<string>(nameof(VatCode), ref fVatCode, value); }
    }

    string fApartmentNumber;
    public string ApartmentNumber {
        get { return fApartmentNumber; }
        set { SetPropertyValue<string>(nameof(ApartmentNumber), ref fApartmentNumber, value); }
    }

    /// <summary>
    /// Kept as one free string; no structure is imposed here.
    /// </summary>
    string fBusinessHours;
    public string BusinessHours {
        get { return fBusinessHours; }
        set { SetPropertyValue<string>(nameof(BusinessHours), ref fBusinessHours, value); }
    }

    /// <summary>
    /// Plain reference, and StoreBrands has no stores collection, so the stores of a brand are
    /// found by querying this property.
    /// </summary>
    StoreBrands fStoreBrandId;
    public StoreBrands StoreBrandId {
        get { return fStoreBrandId; }
        set { SetPropertyValue<StoreBrands>(nameof(StoreBrandId), ref fStoreBrandId, value); }
    }

    /// <summary>
    /// Like RegionCode, a free string with no reference behind it.
    /// </summary>
    string fMacroRegionCode;
    public string MacroRegionCode {
        get { return fMacroRegionCode; }
        set { SetPropertyValue<string>(nameof(MacroRegionCode), ref fMacroRegionCode, value); }
    }

    /// <summary>
    /// Each collection loads on first access from the rows whose reference with the same
    /// association name points at this store; adding or removing an item sets or clears that row's
    /// reference.
    /// </summary>
    [Association("AccountantRegistrationsReferencesStores")]
    public XPCollection<AccountantRegistrations> AccountantRegistrationsCollection {
        get { return GetCollection<AccountantRegistrations>(nameof(AccountantRegistrationsCollection)); }
    }

    [Association("AccountantStoreKeysReferencesStores")]
    public XPCollection<AccountantStoreKeys> AccountantStoreKeysCollection {
        get { return GetCollection<AccountantStoreKeys>(nameof(AccountantStoreKeysCollection)); }
    }

    [Association("AgentsReferencesStores")]
    public XPCollection<Agents> AgentsCollection {
        get { return GetCollection<Agents>(nameof(AgentsCollection)); }
    }

    /// <summary>
    /// Two associations to BuyerPlanStores mean that class has two store references; each
    /// collection follows one of them, and the association name, not the property name, decides
    /// which role it stands for.
    /// </summary>
    [Association("BuyerPlanStoresReferencesStores")]
    public XPCollection<BuyerPlanStores> BuyerPlanStoresCollection {
        get { return GetCollection<BuyerPlanStores>(nameof(BuyerPlanStoresCollection)); }
    }

    [Association("BuyerPlanStoresReferencesStores1")]
    public XPCollection<BuyerPlanStores> BuyerPlanStoresCollection1 {
        get { return GetCollection<BuyerPlanStores>(nameof(BuyerPlanStoresCollection1)); }
    }

    [Association("ContactsReferencesStores")]
    public XPCollection<Contacts> ContactsCollection {
        get { return GetCollection<Contacts>(nameof(ContactsCollection)); }
    }

    /// <summary>
    /// As with buyer-plan stores, the two delivery-document collections follow two different store
    /// references on DeliveryDocuments.
    /// </summary>
    [Association("DeliveryDocumentsReferencesStores")]
    public XPCollection<DeliveryDocuments> DeliveryDocumentsCollection {
        get { return GetCollection<DeliveryDocuments>(nameof(DeliveryDocumentsCollection)); }
    }

    [Association("DeliveryDocumentsReferencesStores1")]
    public XPCollection<DeliveryDocuments> DeliveryDocumentsCollection1 {
        get { return GetCollection<DeliveryDocuments>(nameof(DeliveryDocumentsCollection1)); }
    }

    [Association("DistributionDetailsReferencesStores")]
    public XPCollection<DistributionDetails> DistributionDetailsCollection {
        get { return GetCollection<DistributionDetails>(nameof(DistributionDetailsCollection)); }
    }

    /// <summary>
    /// Unlike its neighbours, this association has no name.
    /// </summary>
    [Association()]
    public XPCollection<EICompaniesSenders> EICompaniesSendersCollection {
        get { return GetCollection<EICompaniesSenders>(nameof(EICompaniesSendersCollection)); }
    }

    [Association("EntranceGoodsReferencesStores")]
    public XPCollection<EntranceGoods> EntranceGoodsCollection {
        get { return GetCollection<EntranceGoods>(nameof(EntranceGoodsCollection)); }
    }

    /// <summary>
    /// EntranceGoods also refers to stores twice, so one goods entrance can appear in both this
    /// collection and the one above.
    /// </summary>
    [Association("EntranceGoodsReferencesStores1")]
    public XPCollection<EntranceGoods> EntranceGoodsCollection1 {
        get { return GetCollection<EntranceGoods>(nameof(EntranceGoodsCollection1)); }
    }

    [Association("FidelityCardsReferencesStores")]
    public XPCollection<FidelityCards> FidelityCardsCollection {
        get { return GetCollection<FidelityCards>(nameof(FidelityCardsCollection)); }
    }

    [Association("LicensesReferencesStores")]
    public XPCollection<Licenses> LicensesCollection {
        get { return GetCollection<Licenses>(nameof(LicensesCollection)); }
    }

    [Association("LockedDocumentsReferencesStores")]
    public XPCollection<LockedDocuments> LockedDocumentsCollection {
        get { return GetCollection<LockedDocuments>(nameof(LockedDocumentsCollection)); }
    }

    [Association("MoneyMovementTypesReferencesStores")]
    public XPCollection<MoneyMovementTypes> MoneyMovementTypesCollection {
        get { return GetCollection<MoneyMovementTypes>(nameof(MoneyMovementTypesCollection)); }
    }

    [Association("MoneyMovementsReferencesStores")]
    public XPCollection<MoneyMovements> MoneyMovementsCollection {
        get { return GetCollection<MoneyMovements>(nameof(MoneyMovementsCollection)); }
    }

    [Association("MovementAggregatesReferencesStores")]
    public XPCollection<MovementAggregates> MovementAggregatesCollection {
        get { return GetCollection<MovementAggregates>(nameof(MovementAggregatesCollection)); }
    }

    /// <summary>
    /// Movements refer to a store in three roles, each with its own collection, so a single
    /// movement can appear in up to three of them.
    /// </summary>
    [Association("MovementsReferencesStores")]
    public XPCollection<Movements> MovementsCollection {
        get { return GetCollection<Movements>(nameof(MovementsCollection)); }
    }

    [Association("MovementsReferencesStores1")]
    public XPCollection<Movements> MovementsCollection1 {
        get { return GetCollection<Movements>(nameof(MovementsCollection1)); }
    }

    [Association("MovementsReferencesStores2")]
    public XPCollection<Movements> MovementsCollection2 {
        get { return GetCollection<Movements>(nameof(MovementsCollection2)); }
    }

    [Association("NotificationsReferencesStores")]
    public XPCollection<Notifications> NotificationsCollection {
        get { return GetCollection<Notifications>(nameof(NotificationsCollection)); }
    }

    [Association("OptometryReferencesStores")]
    public XPCollection<Optometry> OptometryCollection {
        get { return GetCollection<Optometry>(nameof(OptometryCollection)); }
    }

    [Association("PromotionStoresReferencesStores")]
    public XPCollection<PromotionStores> PromotionStoresCollection {
        get { return GetCollection<PromotionStores>(nameof(PromotionStoresCollection)); }
    }

    [Association("StoreClusterDetailsReferencesStores")]
    public XPCollection<StoreClusterDetails> StoreClusterDetailsCollection {
        get { return GetCollection<StoreClusterDetails>(nameof(StoreClusterDetailsCollection)); }
    }

    [Association("StoreDayClosesReferencesStores")]
    public XPCollection<StoreDayCloses> StoreDayClosesCollection {
        get { return GetCollection<StoreDayCloses>(nameof(StoreDayClosesCollection)); }
    }

    /// <summary>
    /// Like the senders link above, these two associations carry no name.
    /// </summary>
    [Association()]
    public XPCollection<StoreIncrementDetails> StoreIncrementDetailsCollection {
        get { return GetCollection<StoreIncrementDetails>(nameof(StoreIncrementDetailsCollection)); }
    }

    [Association()]
    public XPCollection<StoreLayouts> StoreLayoutsCollection {
        get { return GetCollection<StoreLayouts>(nameof(StoreLayoutsCollection)); }
    }

    [Association("StoreOrderDetailsExportReferencesStores")]
    public XPCollection<StoreOrderDetailsExport> StoreOrderDetailsExportCollection {
        get { return GetCollection<StoreOrderDetailsExport>(nameof(StoreOrderDetailsExportCollection)); }
    }

    /// <summary>
    /// Store orders refer to stores in three roles marked by the suffixes Create, Delivery and
    /// Destination, and each of these collections follows one of them.
    /// </summary>
    [Association("StoreOrdersReferencesStores_Create")]
    public XPCollection<StoreOrders> StoreOrdersCollectionCreate {
        get { return GetCollection<StoreOrders>(nameof(StoreOrdersCollectionCreate)); }
    }

    [Association("StoreOrdersReferencesStores_Delivery")]
    public XPCollection<StoreOrders> StoreOrdersCollectionDelivery {
        get { return GetCollection<StoreOrders>(nameof(StoreOrdersCollectionDelivery)); }
    }

    [Association("StoreOrdersReferencesStores_Destination")]
    public XPCollection<StoreOrders> StoreOrdersCollectionDestination {
        get { return GetCollection<StoreOrders>(nameof(StoreOrdersCollectionDestination)); }
    }
}
