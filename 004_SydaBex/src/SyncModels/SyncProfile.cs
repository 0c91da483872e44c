/*
 * Configures AutoMapper to turn the tables read for the sync endpoints into the flat row types
 * they serve. Each map goes one way only, from table to row type, since none calls ReverseMap. A
 * row type keeps only the members it declares, so a table member without a matching name is left
 * out of the answer.
 */
using AutoMapper;
using ZalleVel.MELRATRA;

namespace SydaBex.SyncModels
{
    /// <summary>
    /// Maps each table served by the sync endpoints onto its row type. Members match by name;
    /// a reference is flattened to its key (reference CountryId → CountryIdCountryId).
    /// </summary>
    public class SyncProfile : Profile
    {
        /// <summary>
        /// All maps are registered when the profile is built. Serving another table takes a row
        /// type and one more CreateMap line here, and the order of the lines does not matter.
        /// </summary>
        public SyncProfile()
        {
            CreateMap<AccountTypes, SyncAccountTypeDto>();
            CreateMap<AccountantKeysCategories, SyncAccountantKeyCategoryDto>();
            CreateMap<AccountantKeys, SyncAccountantKeyDto>();
            CreateMap<AlternativeAddresses, SyncAlternativeAddressesDto>();
            // SyncAttachmentTypeDto declares only its key, so this map sends nothing else of an
            // attachment type.
            CreateMap<AttachmentTypes, SyncAttachmentTypeDto>();
            CreateMap<B2BPriceListDetails, SyncB2BPriceListDetailDto>();
            CreateMap<B2BPriceLists, SyncB2BPriceListDto>();
            CreateMap<B2CPriceLists, SyncB2CPriceListDto>();
            CreateMap<Banks, SyncBankDto>();
            CreateMap<BarcodeTypes, SyncBarcodeTypeDto>();
            CreateMap<Carriers, SyncCarrierDto>();
            CreateMap<CauseGroups, SyncCauseGroupDto>();
            CreateMap<Causes, SyncCauseDto>();
            CreateMap<Cities, SyncCityDto>();
            CreateMap<ClinicalParameters, SyncClinicalParametersDto>();
            CreateMap<ClinicalStatus, SyncClinicalStatusDto>();
            CreateMap<ClusterCategories, SyncClusterCategoryDto>();
            CreateMap<ColorGroups, SyncColorGroupDto>();
            CreateMap<Colors, SyncColorDto>();
            CreateMap<Companies, SyncCompanyDto>();
            CreateMap<CompanyTypes, SyncCompanyTypeDto>();
            CreateMap<Compositions, SyncCompositionDto>();
            CreateMap<ContactClusters, SyncContactClusterDto>();
            // CurrencyIdCurrencyId and LanguageIdLanguageId are strings because the keys of
            // Currencies and Languages are strings, as their row types show.
            CreateMap<Countries, SyncCountryDto>();
            CreateMap<CountryVatRules, SyncCountryVatRuleDto>();
            CreateMap<CountryVats, SyncCountryVatDto>();
            CreateMap<Currencies, SyncCurrencyDto>();
            CreateMap<CurrenciesRates, SyncCurrenciesRateDto>();
            CreateMap<CurrencyDivisions, SyncCurrencyDivisionDto>();
            CreateMap<CustomResources, SyncCustomResourceDto>();
            CreateMap<CustomsCodes, SyncCustomsCodeDto>();
            // Each of the five cause references of a default cause is flattened on its own to that
            // cause's CauseId; for example, CauseId2CauseId is read from CauseId2.CauseId.
            CreateMap<DefaultCauses, SyncDefaultCauseDto>();
            CreateMap<DiscountCauses, SyncDiscountCauseDto>();
            CreateMap<Events, SyncEventDto>();
            CreateMap<FeatureValues, SyncFeatureValueDto>();
            CreateMap<Features, SyncFeatureDto>();
            CreateMap<FidelityCardTypes, SyncFidelityCardTypeDto>();
            CreateMap<FidelityRedemptionRules, SyncFidelityRedemptionRulesDto>();
            CreateMap<FidelityRedemptionTypes, SyncFidelityRedemptionTypeDto>();
            CreateMap<FiscalExpenseTypes, SyncFiscalExpenseTypeDto>();
            CreateMap<GoodsAppearances, SyncGoodsAppearanceDto>();
            CreateMap<LabelTypes, SyncLabelTypeDto>();
            CreateMap<Languages, SyncLanguageDto>();
            CreateMap<Linkages, SyncLinkageDto>();
            CreateMap<Materials, SyncMaterialDto>();
            CreateMap<MoneyMovementTypes, SyncMoneyMovementTypeDto>();
            CreateMap<OrderTypes, SyncOrderTypeDto>();
            CreateMap<OriginCountries, SyncOriginCountryDto>();
        }
    }
}
