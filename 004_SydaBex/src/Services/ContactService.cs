/*
 * Reads and writes customer contacts through one shared XPO unit of work, mapping persisted
 * Contacts to ContactDto and back. Reads materialize the contacts first, then
 * BuildPrefetchContextAsync loads their fidelity cards, cluster details, receipts, card types and
 * redemption rules in a handful of batch queries, and MapXpoToDto builds each DTO from those
 * in-memory maps without further database access. CreateUpdateAsync validates a DTO, finds the
 * contact by id, external code or email or creates one, copies fields according to its fullUpdate
 * flag, attaches a fidelity card and clusters, commits twice and returns the contact re-read
 * through GetAsync. The remaining methods compute voucher validity periods, list and generate
 * discounts, and list or record fidelity point transactions. Because every method uses the unit of
 * work given to the constructor, any CommitChangesAsync here also saves whatever other pending
 * changes that unit of work holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;

using System.Net.Mail;

namespace SydaBex.Services
{
    /// <summary>
    /// Serves both the read contract (get by Guid, list by DateListFilter) and the create-update
    /// contract for ContactDto; the two XPCollections and the default store are bound to the
    /// constructor's unit of work for the lifetime of the instance.
    /// </summary>
    public class ContactService : BaseService, ICruService<ContactDto, Guid, DateListFilter>, ICreateUpdateService<ContactDto, ContactDto>
    {
        /// <summary>
        /// All stores and all countries of the unit of work; CreateUpdateAsync searches these with
        /// FirstOrDefault on the collection itself instead of issuing a filtered query for each
        /// lookup.
        /// </summary>
        private XPCollection<Stores> storesXpo;
        private XPCollection<Countries> countriesXpo;

        /// <summary>
        /// Store with key 1, read once at construction; CreateUpdateAsync falls back to it as the
        /// card's activation store when the DTO's ActivationStoreCode matches no store.
        /// </summary>
        private Stores defaultStore;

        public string connectionString;

        /// <summary>
        /// Both collections are created before ReadDefaults runs, and all three read through the
        /// inherited unitOfWork, so every object they hold belongs to the same session used by the
        /// other methods.
        /// </summary>
        public ContactService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
            storesXpo = new XPCollection<Stores>(unitOfWork);
            countriesXpo = new XPCollection<Countries>(unitOfWork);
            ReadDefaults();
        }

        private void ReadDefaults()
        {
            // GetObjectByKey returns null when no store has key 1; in that case the
            // activation-store fallback in CreateUpdateAsync also yields null.
            defaultStore = unitOfWork.GetObjectByKey<Stores>(1);
        }
        /// <summary>
        /// Throws a plain Exception rather than returning null when the id is unknown; the mapping
        /// runs a full prefetch for a one-element batch. CreateUpdateAsync ends by calling this to
        /// return the saved state.
        /// </summary>
        public async Task<ContactDto> GetAsync(Guid id)
        {
            var c = await unitOfWork.Query<Contacts>().FirstOrDefaultAsync(x => x.ContactId == id);
            if (c == null)
            {
                throw new Exception("The Contact with the specified ContactId does not exist");
            }
            return await MapContactAsync(c);
        }


        public async Task<List<ContactDto>> GetListAsync(DateListFilter filter)
        {
            return await GetBulkListAsync(filter);
        }

        /// <summary>
        /// Builds one prefetch context for the whole result, so the number of queries stays fixed
        /// however many contacts match: the contact query plus at most seven batch queries (cards,
        /// cluster details, receipts, the setup flag, cluster definitions, card types, redemption
        /// rules).
        /// </summary>
        public async Task<List<ContactDto>> GetBulkListAsync(DateListFilter filter)
        {
            var query = unitOfWork.Query<Contacts>().AsQueryable();

            // Each bound is optional and inclusive; with neither set every contact is returned,
            // and with only ToDate set every contact updated at or before it.
            if (filter.FromDate.HasValue)
            {
                query = query.Where(x => x.LastUpdateTime >= filter.FromDate);
            }

            if (filter.ToDate.HasValue)
            {
                query = query.Where(x => x.LastUpdateTime <= filter.ToDate);
            }

            // Results ascend by LastUpdateTime; contacts with equal times have no defined relative
            // order.
            var contactsXpo = await query
                .OrderBy(x => x.LastUpdateTime)
                .ToListAsync();

            // The contacts are materialized before the prefetch because the batch queries need the
            // full id list.
            var ctx = await BuildPrefetchContextAsync(contactsXpo);

            return contactsXpo
                .Select(c => MapXpoToDto(c, ctx))
                .ToList();
        }



        /// <summary>
        /// Exact match on Email; if several contacts share the address, whichever the query returns
        /// first is mapped.
        /// </summary>
        public async Task<ContactDto> GetByEmail(string email)
        {
            var contactXpo = await unitOfWork.Query<Contacts>().FirstOrDefaultAsync(x => x.Email == email);
            if (contactXpo == null)
            {
                throw new Exception("Contact not found with the email: " + email);
            }
            return await MapContactAsync(contactXpo);
        }

        /// <summary>
        /// Matches a contact when any of its cards carries the barcode, not only the first card; no
        /// match throws.
        /// </summary>
        public async Task<ContactDto> GetConctactByFidelityCardBarcode(string barcode)
        {
            Contacts c = await unitOfWork.Query<Contacts>().FirstOrDefaultAsync(x => x.FidelityCardsCollection.Any(card => card.CardBarcode == barcode));
            if (c == null)
            {
                throw new Exception("Contact not found with the fidelityCard : " + barcode);
            }
            return await MapContactAsync(c);
        }

        /// <summary>
        /// Lookups built once per batch by BuildPrefetchContextAsync and only read afterwards by
        /// MapXpoToDto and MapFidelityCard, which is what lets mapping run without database calls.
        /// Contacts with no data of a kind are simply absent from the matching dictionary.
        /// </summary>
        private sealed class ContactPrefetchContext
        {
            /// <summary>
            /// One card per contact: when a contact has several cards, the first in the loaded
            /// group is kept and the others are not mapped.
            /// </summary>
            public Dictionary<Guid, FidelityCards> FidelityCardByContactId { get; init; }
                = new Dictionary<Guid, FidelityCards>();

            /// <summary>
            /// Code and name pairs of each contact's clusters; a contact with no cluster detail
            /// rows has no key here.
            /// </summary>
            public Dictionary<Guid, List<ContactClustersDto>> ClustersByContactId { get; init; }
                = new Dictionary<Guid, List<ContactClustersDto>>();

            /// <summary>
            /// Point balance in stored integer units per (contact, card type), already clamped at
            /// zero; a missing pair reads as 0.
            /// </summary>
            public Dictionary<(Guid contactId, int typeId), int> BalanceByContactAndType { get; init; }
                = new Dictionary<(Guid, int), int>();

            /// <summary>
            /// Redemption steps per card type id; every loaded card type has an entry, empty when
            /// the type has no redemption type or its redemption type has no rules.
            /// </summary>
            public Dictionary<int, RedemptionStep[]> RedemptionStepsByTypeId { get; init; }
                = new Dictionary<int, RedemptionStep[]>();

            /// <summary>
            /// Copied from StoreSetup; when true, stored points are hundredths and MapFidelityCard
            /// divides them by 100.
            /// </summary>
            public bool FormatDecimals { get; init; }
        }

        /// <summary>
        /// Builds the lookup maps for a batch of contacts. The first three queries filter on the
        /// contact id list; the later ones depend on ids found in earlier results (cluster ids from
        /// details, type ids from cards, redemption ids from types), so their order matters.
        /// </summary>
        private async Task<ContactPrefetchContext> BuildPrefetchContextAsync(
        IReadOnlyCollection<Contacts> contactsXpo)
        {
            // Distinct so each id appears once in the Contains lists that every batch query
            // filters on.
            var contactIds = contactsXpo.Select(c => c.ContactId).Distinct().ToList();

            // ---- Query batch: fidelity cards per i contatti ----
            var fidelityCards = await unitOfWork.Query<FidelityCards>()
                .Where(fc => contactIds.Contains(fc.ContactId.ContactId))
                .ToListAsync();

            // ---- Query batch: contact cluster detail ----
            var clusterDetails = await unitOfWork.Query<ContactClusterDetails>()
                .Where(c => contactIds.Contains(c.ContactId.ContactId))
                .ToListAsync();

            // ---- Query batch: recepirs for the current point balance ----
            var receipts = await unitOfWork.Query<Receipts>()
                .Where(r => contactIds.Contains(r.ContactId.ContactId))
                .ToListAsync();

            // ---- Flag globale da StoreSetup  ----
            var formatSetup = await unitOfWork.Query<StoreSetup>()
                .Where(x => x.ParameterName == "FormatFidelityCardPointsWithDecimals")
                .Select(x => x.ParameterValue)
                .FirstOrDefaultAsync();
            // Convert.ToBoolean on a string gives false for null, accepts "true"/"false" in any
            // case, and throws FormatException on other text, which makes the whole read fail;
            // CreateFidelityTransactionAsync reads the same parameter with bool.TryParse instead.
            var formatDecimals = Convert.ToBoolean(formatSetup);

            // ---- In-memory maps ----
            var fidelityCardByContactId = fidelityCards
                .GroupBy(fc => fc.ContactId.ContactId)
                .ToDictionary(g => g.Key, g => g.FirstOrDefault());

            // ---- Query batch: cluster definitions ----
            var clusterIds = clusterDetails
                .Select(d => d.ContactClusterId.ContactClusterId)
                .Distinct()
                .ToList();

            // The query is skipped when no ids were found, so a batch with no cluster details
            // costs no extra round trip; the same pattern guards the card type and redemption rule
            // queries below.
            var clusterDefinitions = clusterIds.Count == 0
                ? new List<ContactClusters>()
                : await unitOfWork.Query<ContactClusters>()
                    .Where(cc => clusterIds.Contains(cc.ContactClusterId))
                    .ToListAsync();

            // Keys are cluster ids returned by a query on the key column, so each id occurs once
            // and ToDictionary has no duplicates to reject.
            var clusterById = clusterDefinitions.ToDictionary(c => c.ContactClusterId, c => c);

            // Detail rows are taken regardless of their IsEnabled flag, and each contact's list
            // keeps the order in which the details were loaded.
            var clustersByContactId = clusterDetails
                .GroupBy(d => d.ContactId.ContactId)
                .ToDictionary(
                    g => g.Key,
                    g => g.Select(d =>
                    {
                        // A detail whose cluster was not loaded yields null here and is dropped by
                        // the Where that follows, so the list holds only resolvable clusters.
                        if (!clusterById.TryGetValue(d.ContactClusterId.ContactClusterId, out var c))
                            return null;
                        return new ContactClustersDto { Code = c.Code, Name = c.Name };
                    })
                    .Where(x => x != null)
                    .ToList());

            // ---- Query batch: card types ----
            var fidelityTypeIds = fidelityCards
                .Select(fc => fc.FidelityCardTypeId.FidelityCardTypeId)
                .Distinct()
                .ToList();

            // Only the types actually used by the loaded cards are read.
            var fidelityTypes = fidelityTypeIds.Count == 0
                ? new List<FidelityCardTypes>()
                : await unitOfWork.Query<FidelityCardTypes>()
                    .Where(t => fidelityTypeIds.Contains(t.FidelityCardTypeId))
                    .ToListAsync();

            // ---- Query batch: redemption rules for the involved types ----
            var redemptionTypeIds = fidelityTypes
                .Where(t => t.FidelityRedemptionTypeId != null)
                .Select(t => t.FidelityRedemptionTypeId.FidelityRedemptionTypeId)
                .Distinct()
                .ToList();

            // Types without a redemption type were excluded above, so only rules that some loaded
            // card can reach are fetched.
            var rulesByTypeRaw = redemptionTypeIds.Count == 0
                ? new List<FidelityRedemptionRules>()
                : await unitOfWork.Query<FidelityRedemptionRules>()
                    .Where(r => redemptionTypeIds.Contains(r.FidelityRedemptionTypeId.FidelityRedemptionTypeId))
                    .ToListAsync();

            // Steps keep the order the rules were returned in; RequiredPoints and RedemptionValue
            // are copied unchanged and no sorting is applied.
            var redemptionStepsByRedemptionTypeId = rulesByTypeRaw
                .GroupBy(r => r.FidelityRedemptionTypeId.FidelityRedemptionTypeId)
                .ToDictionary(
                    g => g.Key,
                    g => g.Select(r => new RedemptionStep
                    {
                        RequiredPoints = r.RequiredPoints,
                        RedemptionValue = r.RedemptionValue
                    }).ToArray()
                );

            // cardTypeId -> steps array (eventually empty)
            var redemptionStepsByTypeId = new Dictionary<int, RedemptionStep[]>();
            // Re-keys the steps from redemption type id to card type id so MapFidelityCard needs a
            // single lookup by the card's type.
            foreach (var t in fidelityTypes)
            {
                // A type with no redemption type still gets an entry, an empty array, so it is
                // distinguishable from a type that was never loaded.
                if (t.FidelityRedemptionTypeId == null)
                {
                    redemptionStepsByTypeId[t.FidelityCardTypeId] = Array.Empty<RedemptionStep>();
                    continue;
                }
                var rid = t.FidelityRedemptionTypeId.FidelityRedemptionTypeId;
                // A redemption type that exists but has no rules also maps to an empty array.
                redemptionStepsByTypeId[t.FidelityCardTypeId] =
                    redemptionStepsByRedemptionTypeId.TryGetValue(rid, out var steps)
                        ? steps
                        : Array.Empty<RedemptionStep>();
            }

            // ---- Precalculated balance for (contactId, typeId) pair ----
            var balanceByContactAndType = new Dictionary<(Guid, int), int>();
            // Receipts are grouped once per contact so each card below scans only its own
            // contact's receipts.
            var receiptsByContact = receipts
                .GroupBy(r => r.ContactId.ContactId)
                .ToDictionary(g => g.Key, g => g.ToArray());

            // One balance per card, keyed by (contact, type); two cards of the same contact and
            // type read the same receipts and window, so the second write stores the same sum.
            foreach (var fc in fidelityCards)
            {
                var contactGuid = fc.ContactId.ContactId;
                var typeId = fc.FidelityCardTypeId.FidelityCardTypeId;
                // A contact without receipts gets no entry; MapFidelityCard then reads a balance
                // of 0 through TryGetValue.
                if (!receiptsByContact.TryGetValue(contactGuid, out var contactReceipts))
                    continue;

                // The points window comes from the card type, and every receipt of the contact is
                // counted inside it, not only receipts tied to this particular card.
                var startDate = fc.FidelityCardTypeId.PointsStartDate;
                var endDate = fc.FidelityCardTypeId.PointsEndDate;

                var sum = 0;
                foreach (var rcp in contactReceipts)
                {
                    // Start bound inclusive; a start of DateTime.MinValue excludes nothing.
                    if (rcp.Day < startDate) continue;
                    // An end of DateTime.MinValue means no upper limit; otherwise the end is
                    // inclusive as well.
                    if (endDate != DateTime.MinValue && rcp.Day > endDate) continue;
                    // Each receipt adds signed gained points minus used points, with null counts
                    // taken as 0. Example: gained 10, sign 1, used 3 adds 7; gained 5, sign -1,
                    // used 0 adds -5; these two together give 2.
                    sum += (rcp.GainedPoints ?? 0) * rcp.TransactionSign - (rcp.UsedPoints ?? 0);
                }

                // A negative total is reported as 0, so a sum of -5 becomes 0; positive sums are
                // kept as they are.
                balanceByContactAndType[(contactGuid, typeId)] = Math.Max(0, sum);
            }

            return new ContactPrefetchContext
            {
                FidelityCardByContactId = fidelityCardByContactId,
                ClustersByContactId = clustersByContactId,
                BalanceByContactAndType = balanceByContactAndType,
                RedemptionStepsByTypeId = redemptionStepsByTypeId,
                FormatDecimals = formatDecimals,
            };
        }


        /// <summary>
        /// Runs the full prefetch for a single contact, so each call costs the same batch queries
        /// as a list read; list reads build the context once for all contacts instead.
        /// </summary>
        private async Task<ContactDto> MapContactAsync(Contacts contactXpo)
        {
            var ctx = await BuildPrefetchContextAsync(new[] { contactXpo });
            return MapXpoToDto(contactXpo, ctx);
        }




        /// <summary>
        /// Builds the card DTO purely from the context; the card's type reference must be set
        /// because its id is read without a null check.
        /// </summary>
        private FidelityCardDto MapFidelityCard(FidelityCards fidelityCardXpo, ContactPrefetchContext ctx)
        {
            var cardTypeId = fidelityCardXpo.FidelityCardTypeId.FidelityCardTypeId;

            // A missing (contact, type) pair leaves balance at 0.
            ctx.BalanceByContactAndType.TryGetValue(
                (fidelityCardXpo.ContactId.ContactId, cardTypeId), out var balance);
            // A type absent from the map leaves redemptionSteps null, which the DTO below replaces
            // with an empty array.
            ctx.RedemptionStepsByTypeId.TryGetValue(cardTypeId, out var redemptionSteps);

            // Stored points are integers; with FormatDecimals 1234 becomes 12.34, otherwise 1234.
            // Both branches are returned as decimal.
            var availableBalance = ctx.FormatDecimals ? (decimal)balance / 100 : balance;

            // ActivationStoreId falls back to 0 and ActivationStoreCode to null when the card has
            // no activation store.
            return new FidelityCardDto
            {
                ActivationStoreCode = fidelityCardXpo.ActivationStoreId?.Code,
                ActivationStoreId = fidelityCardXpo.ActivationStoreId?.StoreId ?? 0,
                CardBarcode = fidelityCardXpo.CardBarcode,
                ActivationTime = fidelityCardXpo.ActivationTime,
                ContactId = fidelityCardXpo.ContactId.ContactId,
                FidelityCardTypeId = cardTypeId,
                IsEnabled = fidelityCardXpo.IsEnabled,
                FidelityCardTypeName = fidelityCardXpo.FidelityCardTypeId?.Name,
                FidelityPointsAccount = new FidelityPointsAccount
                {
                    AvailableBalance = availableBalance,
                    RedemptionSteps = redemptionSteps ?? Array.Empty<RedemptionStep>(),
                },
            };
        }

        /// <summary>
        /// Maps one contact using only its own fields and the prefetch context. Legal persons keep
        /// their name in FirstName, which is surfaced as LegalPersonName while FirstName and
        /// LastName stay null; this mirrors how CreateUpdateAsync stores them.
        /// </summary>
        private ContactDto MapXpoToDto(Contacts contactXpo, ContactPrefetchContext ctx)
        {
            // BirthDate before year 1900 is returned as null; IsEnabled is true exactly when
            // DisableTime is null; the single EIDestinationCode column is split by '@', so a value
            // containing '@' appears as EInvoiceCertifiedEmail and any other value as
            // EInvoiceDestinationCode.
            var contactDto = new ContactDto
            {
                ContactId = contactXpo.ContactId,
                ExternalId = contactXpo.ExternalCode,
                CreateTime = contactXpo.CreateTime,
                ModifyTime = contactXpo.LastUpdateTime,
                CustomerNumber = contactXpo.NumericId,
                CreateStoreId = contactXpo.CreateStoreId?.StoreId,
                IsLegalPerson = contactXpo.IsLegalPerson,
                LegalPersonName = contactXpo.IsLegalPerson ? contactXpo.FirstName : null,
                FirstName = !contactXpo.IsLegalPerson ? contactXpo.FirstName : null,
                LastName = !contactXpo.IsLegalPerson ? contactXpo.LastName : null,
                VatCode = contactXpo.VatCode,
                FiscalCode = contactXpo.FiscalCode,
                BirthDate = contactXpo.BirthDate != null && contactXpo.BirthDate.Value.Year >= 1900 ? contactXpo.BirthDate : (DateTime?)null,
                BirthCity = contactXpo.BirthCity,
                StreetName = contactXpo.StreetName,
                StreetNumber = contactXpo.StreetNumber,
                ApartmentNumber = contactXpo.ApartmentNumber,
                PostalCode = contactXpo.PostalCode,
                City = contactXpo.City,
                RegionCode = contactXpo.RegionCode,
                Phone = contactXpo.Tel,
                Mobile = contactXpo.Mobile,
                Email = contactXpo.Email,
                Notes = contactXpo.Notes,
                IsEnabled = contactXpo.DisableTime == null ? true : false,
                StoreCode = contactXpo.CreateStoreId?.Code,
                PublicAdministrationCode = contactXpo.PublicAdministrationCode,
                PublicAdministrationActivationDate = contactXpo.PublicAdministrationActivationDate,
                EInvoiceCertifiedEmail = contactXpo.EIDestinationCode != null && contactXpo.EIDestinationCode.Contains('@') ? contactXpo.EIDestinationCode : null,
                EInvoiceDestinationCode = contactXpo.EIDestinationCode != null && !contactXpo.EIDestinationCode.Contains('@') ? contactXpo.EIDestinationCode : null,
                StoreBrandCode = contactXpo.CreateStoreId != null && contactXpo.CreateStoreId.StoreBrandId != null
                        ? contactXpo.CreateStoreId.StoreBrandId.Code : null,
                AuthMarketingNotifications = contactXpo.AuthMarketingNotifications,
                AuthMarketingAnalysis = contactXpo.AuthMarketingAnalysis,
                AuthSensitiveData = contactXpo.AuthSensitiveData,
                AuthThirdPartiesAnalysis = contactXpo.AuthThirdPartiesAnalysis,
                AuthSignTime = contactXpo.PrivacySignTime
            };

            // FidelityCardBarcode is filled from the same card that is mapped into FidelityCard,
            // so the two always agree.
            if (ctx.FidelityCardByContactId.TryGetValue(contactXpo.ContactId, out var cardXpo) && cardXpo != null)
            {
                contactDto.FidelityCard = MapFidelityCard(cardXpo, ctx);
                contactDto.FidelityCardBarcode = cardXpo.CardBarcode;
            }

            if (contactXpo.CountryId != null)
            {
                contactDto.CountryCodeISO = contactXpo.CountryId.CodeISO2;
            }

            contactDto.BirthdayChild1 = contactXpo.BirthDateChild1;
            contactDto.BirthdayChild2 = contactXpo.BirthDateChild2;
            contactDto.BirthdayChild3 = contactXpo.BirthDateChild3;

            // Only the exact uppercase values "M" and "F" pass through; "m" or any other stored
            // value is returned as null.
            if (contactXpo.Gender == "M")
            {
                contactDto.Gender = "M";
            }
            else if (contactXpo.Gender == "F")
            {
                contactDto.Gender = "F";
            }
            else
            {
                contactDto.Gender = null;
            }

            // ContactClusters is never null: contacts without clusters get an empty list.
            contactDto.ContactClusters = ctx.ClustersByContactId.TryGetValue(contactXpo.ContactId, out var cls)
                ? cls
                : new List<ContactClustersDto>();

            return contactDto;
        }

        /// <summary>
        /// Defaults to a full update, in which every optional field is overwritten, including with
        /// null or empty values.
        /// </summary>
        public async Task<ContactDto> CreateUpdateAsync(ContactDto contactDto)
        {
            return await CreateUpdateAsync(contactDto, true);
        }

        /// <summary>
        /// Creates or updates one contact and returns the stored result. With fullUpdate false,
        /// string fields are written only when non-empty and nullable fields only when they have a
        /// value, so a partial update with Phone null keeps the stored Tel; with fullUpdate true
        /// the same call clears it. Validation failures throw before anything is written to the
        /// contact.
        /// </summary>
        public async Task<ContactDto> CreateUpdateAsync(ContactDto contactDto, bool fullUpdate)
        {
            if (contactDto == null)
                throw new ArgumentException("ContactDto cannot be null");

            // Must run first: for contacts whose Notes start with "BRAND:" it may rewrite
            // StoreCode, the card's ActivationStoreCode and FidelityCardTypeId, which the lookups
            // below then read.
            SetCustomMivavikStoreCode(contactDto);
            // Defaults for newly created contacts only: the store with id 1 and the country whose
            // ISO2 code is "IT".
            var store = storesXpo.FirstOrDefault(x => x.StoreId == 1);
            var country = await unitOfWork.Query<Countries>().FirstOrDefaultAsync(x => x.CodeISO2 == "IT");
            Stores storeBasedOnStoreCode = null;
            var countryBasedOnCountryCode = (Countries)null;
            var fidelityCardTypeXpo = (FidelityCardTypes)null;
            var activationStoreXpo = (Stores)null;




            // An invalid certified email is logged and cleared instead of rejected, so later the
            // destination code, if any, is stored in its place.
            if (!string.IsNullOrEmpty(contactDto.EInvoiceCertifiedEmail))
            {
                if (!IsValidEmailAddress(contactDto.EInvoiceCertifiedEmail))
                {
                    LogHelper.LogInfo($"Invalid format of Electronic Invoice Certified Email: {contactDto.EInvoiceCertifiedEmail} ");
                    contactDto.EInvoiceCertifiedEmail = null;
                }
            }

            // An unknown store code is reported through utilityService.RaiseEntityNotExists with
            // the field name and value.
            if (!string.IsNullOrEmpty(contactDto.StoreCode))
            {
                storeBasedOnStoreCode = storesXpo.FirstOrDefault(x => x.Code == contactDto.StoreCode);
                if (storeBasedOnStoreCode == null)
                {
                    utilityService.RaiseEntityNotExists("Customer.StoreCode", contactDto.StoreCode);
                }
            }

            // Two letters are matched against CodeISO2 and three against CodeISO3, for example
            // "IT" or "ITA"; any other length throws with the value and ExternalId in the message.
            if (!string.IsNullOrEmpty(contactDto.CountryCodeISO))
            {
                if (contactDto.CountryCodeISO.Length == 2)
                {
                    countryBasedOnCountryCode = countriesXpo.FirstOrDefault(x => x.CodeISO2 == contactDto.CountryCodeISO);
                }
                else if (contactDto.CountryCodeISO.Length == 3)
                {
                    countryBasedOnCountryCode = countriesXpo.FirstOrDefault(x => x.CodeISO3 == contactDto.CountryCodeISO);
                }
                else
                {
                    throw new Exception($"Customer.CountryCodeISO must be in ISO 3166 format (alpha-3 or alpha-2). Value={contactDto.CountryCodeISO}, ExternalId={contactDto.ExternalId}");
                }

                if (countryBasedOnCountryCode == null)
                {
                    utilityService.RaiseEntityNotExists("Customer.CountryCodeISO", contactDto.CountryCodeISO);
                }
            }

            // Legal persons need LegalPersonName; individuals need both FirstName and LastName.
            // These checks run before any contact lookup.
            if (contactDto.IsLegalPerson && string.IsNullOrEmpty(contactDto.LegalPersonName))
            {
                throw new Exception($"LegalEntityName is mandatory for legal persons");
            }
            else if (!contactDto.IsLegalPerson)
            {
                if (string.IsNullOrEmpty(contactDto.FirstName) || string.IsNullOrEmpty(contactDto.LastName))
                {
                    throw new Exception($"FirstName and LastName are mandatory for individual persons");
                }
            }

            // The card type comes from the DTO's FidelityCardTypeId; the activation store is
            // looked up by code, and when no store has that code, including a null code, the
            // default store is used.
            if (fidelityCardTypeXpo == null && contactDto.FidelityCard != null)
            {
                fidelityCardTypeXpo = await unitOfWork.Query<FidelityCardTypes>().FirstOrDefaultAsync(x => x.FidelityCardTypeId == contactDto.FidelityCard.FidelityCardTypeId);
                if (fidelityCardTypeXpo == null)
                {

                    utilityService.RaiseEntityNotExists("FidelityCardType", contactDto.FidelityCard.FidelityCardTypeId.ToString());
                }
                var r = await unitOfWork.Query<Stores>().FirstOrDefaultAsync(x => x.Code == contactDto.FidelityCard.ActivationStoreCode);
                activationStoreXpo = r ?? defaultStore;
            }

            Contacts contactXpo = null;

            // Key precedence is ContactId, then ExternalId, then Email. An unknown ContactId
            // throws, while an unknown ExternalId or Email leads to creating a new contact; a DTO
            // with none of the three throws.
            if (contactDto.ContactId.HasValue)
            {
                contactXpo = await unitOfWork.Query<Contacts>().FirstOrDefaultAsync(x => x.ContactId == contactDto.ContactId);
                if (contactXpo == null)
                {
                    throw new Exception("The Contact with the specified contactId does not exist");
                }

            }
            else if (!string.IsNullOrEmpty(contactDto.ExternalId))
            {

                contactXpo = await unitOfWork.Query<Contacts>().FirstOrDefaultAsync(x => x.ExternalCode == contactDto.ExternalId);

            }
            else if (!string.IsNullOrEmpty(contactDto.Email))
            {
                contactXpo = await unitOfWork.Query<Contacts>().FirstOrDefaultAsync(x => x.Email == contactDto.Email);
            }
            else
                throw new Exception("The specified Key Field is invalid");

            // New-contact path; the existing-contact path skips straight to the field copying
            // below.
            if (contactXpo == null)
            {
                //controllo del codice fiscale
                if (!string.IsNullOrEmpty(contactDto.FiscalCode) && (string.IsNullOrEmpty(contactDto.CountryCodeISO) || contactDto.CountryCodeISO.StartsWith("IT")))
                {
                    // Duplicate fiscal codes are refused only when the country is empty or starts
                    // with "IT", and only among contacts with the same IsLegalPerson value.
                    var contactFiscalCode = await unitOfWork.Query<Contacts>().FirstOrDefaultAsync(x => x.FiscalCode == contactDto.FiscalCode && x.IsLegalPerson == contactDto.IsLegalPerson);
                    if (contactFiscalCode != null)
                    {
                        throw new Exception($"Error creating new contact, The Fiscal Code {contactDto.FiscalCode} already exists in IPOS for the fidelityCard {contactFiscalCode.ContactId} {contactFiscalCode.FirstName} {contactFiscalCode.LastName}");
                    }
                }

                contactXpo = new Contacts(unitOfWork);
                // CreateTime comes from the DTO when given, while ReceiveTime always records the
                // time of this call.
                contactXpo.CreateTime = contactDto.CreateTime ?? DateTime.Now;
                contactXpo.ReceiveTime = DateTime.Now;
                // An ExternalId that parses as a Guid becomes the new ContactId, so later reads by
                // ContactId and by ExternalId reach the same contact; any other ExternalId gets a
                // fresh Guid.
                if (!string.IsNullOrEmpty(contactDto.ExternalId) && Guid.TryParse(contactDto.ExternalId, out Guid guidValue))
                {
                    contactXpo.ContactId = guidValue;
                }
                else
                {
                    contactXpo.ContactId = Guid.NewGuid();
                }
                // Creation store and country are set from the DTO's codes when resolved, otherwise
                // from the defaults; on updates they change only in the steps further down that
                // run when a code was resolved.
                contactXpo.CreateStoreId = storeBasedOnStoreCode ?? store;
                contactXpo.CountryId = countryBasedOnCountryCode ?? country;
            }

            // ExternalCode and NumericId are written on every call, partial or full; a null
            // CustomerNumber stores 0.
            contactXpo.ExternalCode = contactDto.ExternalId;

            contactXpo.NumericId = contactDto.CustomerNumber ?? 0;

            contactXpo.IsLegalPerson = contactDto.IsLegalPerson;
            // For legal persons the name goes into FirstName with an empty LastName, matching
            // MapXpoToDto. Only the DTO's birth and gender fields are set to null here; the
            // contact's stored BirthDate, BirthCity and Gender keep their values.
            if (contactDto.IsLegalPerson)
            {
                contactXpo.FirstName = contactDto.LegalPersonName;
                contactXpo.LastName = string.Empty;
                contactXpo.VatCode = contactDto.VatCode;
                contactDto.BirthDate = null;
                contactDto.BirthCity = null;
                contactDto.Gender = null;
            }
            else
            {
                contactXpo.FirstName = contactDto.FirstName;
                contactXpo.LastName = contactDto.LastName;
                contactXpo.VatCode = null;
                // The birth fields follow the partial/full rule: a null date or empty city leaves
                // the stored value unless fullUpdate is true.
                if (contactDto.BirthDate != null || fullUpdate)
                {
                    contactXpo.BirthDate = contactDto.BirthDate;
                }
                if (!string.IsNullOrEmpty(contactDto.BirthCity) || fullUpdate)
                {
                    contactXpo.BirthCity = contactDto.BirthCity;
                }
                // Values other than "M", "F" or null, such as "X", match no case and leave the
                // stored gender unchanged even on a full update.
                switch (contactDto.Gender)
                {
                    case "M":
                        contactXpo.Gender = "M";
                        break;
                    case "F":
                        contactXpo.Gender = "F";
                        break;
                    case null:
                        if (fullUpdate)
                        {
                            contactXpo.Gender = null;
                        }
                        break;
                }
            }

            // An empty string counts as absent: with fullUpdate false, FiscalCode "" keeps the
            // stored value, with fullUpdate true it is stored as "".
            if (!string.IsNullOrEmpty(contactDto.FiscalCode) || fullUpdate)
            {
                contactXpo.FiscalCode = contactDto.FiscalCode;
            }
            if (!string.IsNullOrEmpty(contactDto.StreetName) || fullUpdate)
            {
                contactXpo.StreetName = contactDto.StreetName;
            }
            if (!string.IsNullOrEmpty(contactDto.StreetNumber) || fullUpdate)
            {
                contactXpo.StreetNumber = contactDto.StreetNumber;
            }
            if (!string.IsNullOrEmpty(contactDto.ApartmentNumber) || fullUpdate)
            {
                contactXpo.ApartmentNumber = contactDto.ApartmentNumber;
            }
            if (!string.IsNullOrEmpty(contactDto.PostalCode) || fullUpdate)
            {
                contactXpo.PostalCode = contactDto.PostalCode;
            }
            if (!string.IsNullOrEmpty(contactDto.City) || fullUpdate)
            {
                contactXpo.City = contactDto.City;
            }

            if (!string.IsNullOrEmpty(contactDto.RegionCode) || fullUpdate)
            {
                contactXpo.RegionCode = contactDto.RegionCode;
            }

            // A resolved country code replaces the stored country on updates too; an empty or
            // unresolved code leaves it unchanged.
            if (countryBasedOnCountryCode != null)
            {
                contactXpo.CountryId = countryBasedOnCountryCode;
            }

            if (!string.IsNullOrEmpty(contactDto.Phone) || fullUpdate)
            {
                contactXpo.Tel = contactDto.Phone;
            }
            if (!string.IsNullOrEmpty(contactDto.Mobile) || fullUpdate)
            {
                contactXpo.Mobile = contactDto.Mobile;
            }
            if (!string.IsNullOrEmpty(contactDto.Email) || fullUpdate)

            {
                contactXpo.Email = contactDto.Email;
            }
            if (!string.IsNullOrEmpty(contactDto.Notes) || fullUpdate)
            {
                contactXpo.Notes = contactDto.Notes;
            }

            if (storeBasedOnStoreCode != null)
            {
                contactXpo.CreateStoreId = storeBasedOnStoreCode;
            }

            // The certified email wins over the destination code when both are given; both share
            // one column, which MapXpoToDto later tells apart by the '@' character.
            string tmpElectronicInvoice = contactDto.EInvoiceCertifiedEmail ?? contactDto.EInvoiceDestinationCode;

            if (!string.IsNullOrEmpty(tmpElectronicInvoice) || fullUpdate)
            {
                contactXpo.EIDestinationCode = tmpElectronicInvoice;
            }


            // The authorization flags are nullable, so HasValue decides whether a partial update
            // touches them.
            if (contactDto.AuthMarketingNotifications.HasValue || fullUpdate)
            {
                contactXpo.AuthMarketingNotifications = contactDto.AuthMarketingNotifications;
            }

            if (contactDto.AuthMarketingAnalysis.HasValue || fullUpdate)
            {
                contactXpo.AuthMarketingAnalysis = contactDto.AuthMarketingAnalysis;
            }

            if (contactDto.AuthSensitiveData.HasValue || fullUpdate)
            {
                contactXpo.AuthSensitiveData = contactDto.AuthSensitiveData;
            }
            if (contactDto.AuthThirdPartiesAnalysis.HasValue || fullUpdate)
            {
                contactXpo.AuthThirdPartiesAnalysis = contactDto.AuthThirdPartiesAnalysis;
            }

            if (contactDto.PrivacySignTime.HasValue || fullUpdate)
            {
                contactXpo.PrivacySignTime = contactDto.PrivacySignTime;
            }


            // IsEnabled false stamps the current time on every such call, even if the contact was
            // already disabled; true clears DisableTime; null clears it only on a full update.
            if (contactDto.IsEnabled.HasValue)
            {
                contactXpo.DisableTime = !contactDto.IsEnabled.Value ? DateTime.Now : (DateTime?)null;
            }
            else if (fullUpdate)
            {
                contactXpo.DisableTime = null;
            }

            if (!string.IsNullOrEmpty(contactDto.PublicAdministrationCode) || fullUpdate)
            {
                contactXpo.PublicAdministrationCode = contactDto.PublicAdministrationCode;
            }

            if (contactDto.PublicAdministrationActivationDate.HasValue || fullUpdate)
            {
                contactXpo.PublicAdministrationActivationDate = contactDto.PublicAdministrationActivationDate;
            }

            // Writes the same PrivacySignTime column as the PrivacySignTime step above; running
            // later, AuthSignTime's value is the one kept whenever both steps write.
            if (contactDto.AuthSignTime.HasValue || fullUpdate)
            {
                contactXpo.PrivacySignTime = contactDto.AuthSignTime;
            }

            // Card handling runs only when the DTO carries a card. The contact's existing first
            // card is reused; a new card is created only when the contact has none.
            if (contactDto.FidelityCard != null)
            {
                // Refuses a barcode already held by a card of another contact.
                var fidelityCardXpo = await unitOfWork.Query<FidelityCards>().FirstOrDefaultAsync(x => x.CardBarcode == contactDto.FidelityCard.CardBarcode
                    && x.ContactId != contactXpo);
                if (fidelityCardXpo != null)
                {
                    throw new Exception($"The CardBarcode {contactDto.FidelityCard.CardBarcode} is already assinged to a different customer, with ContactId {fidelityCardXpo.ContactId.ContactId}");
                }

                if (contactXpo.FidelityCardsCollection.Count > 0)
                {
                    fidelityCardXpo = contactXpo.FidelityCardsCollection[0];
                }
                else
                {
                    // Without a barcode a virtual card is created whose barcode is generated from
                    // the card type's prefix; with a barcode a plain card is created and the
                    // barcode is set below.
                    if (contactDto.FidelityCard.CardBarcode == null)
                    {
                        fidelityCardXpo = await CreateVirtualFidelityCard(unitOfWork, contactXpo,
                        fidelityCardTypeXpo, activationStoreXpo, contactDto.FidelityCard.ActivationTime);
                    }
                    else
                    {
                        fidelityCardXpo = new FidelityCards(unitOfWork)
                        {
                            ContactId = contactXpo,
                            ActivationStoreId = activationStoreXpo,
                            ActivationTime = contactDto.FidelityCard.ActivationTime,
                        };
                    }
                }

                // For contacts whose Notes start with "BRAND:" the card's activation store is
                // forced to the contact's creation store, overriding the looked-up activation
                // store.
                if (IsMivavikContact(contactDto))
                {
                    //Assign Fidelity Card Activation store based on Notes
                    fidelityCardXpo.ActivationStoreId = contactXpo.CreateStoreId;
                }

                // Type and enabled flag are overwritten on every call; the barcode is replaced
                // only when the DTO supplies one, and the DTO receives the final barcode and type
                // name.
                fidelityCardXpo.FidelityCardTypeId = fidelityCardTypeXpo;
                fidelityCardXpo.IsEnabled = contactDto.FidelityCard.IsEnabled;
                if (contactDto.FidelityCard.CardBarcode != null)
                {
                    fidelityCardXpo.CardBarcode = contactDto.FidelityCard.CardBarcode;
                }
                contactDto.FidelityCard.CardBarcode = fidelityCardXpo.CardBarcode;
                // Reads the type name through the card's type, so a card type must have been
                // resolved by this point.
                contactDto.FidelityCard.FidelityCardTypeName = fidelityCardXpo.FidelityCardTypeId.Name;
            }

            // Child birthdays follow the partial/full rule for nullable dates.
            if (contactDto.BirthdayChild1 != null || fullUpdate)
            {
                contactXpo.BirthDateChild1 = contactDto.BirthdayChild1;
            }
            if (contactDto.BirthdayChild2 != null || fullUpdate)
            {
                contactXpo.BirthDateChild2 = contactDto.BirthdayChild2;
            }
            if (contactDto.BirthdayChild3 != null || fullUpdate)
            {
                contactXpo.BirthDateChild3 = contactDto.BirthdayChild3;
            }

            // First commit, so the contact and its card are saved before the stored procedure
            // below reads them.
            await unitOfWork.CommitChangesAsync();

            if (IsMivavikContact(contactDto))
            {
                //Verify if the newly created card is of Mivavik
                //In that case recalculate the points balance for sure the card type has been already saved
                if (contactXpo.FidelityCardsCollection.Count > 0)
                {
                    // The ContactId is passed as the procedure's @FidelityCardId; when the first
                    // row has a non-null third value it is read as a card type id and copied, with
                    // its name and the store code, into the returned card DTO.
                    var result = await unitOfWork.ExecuteQueryAsync($@"EXEC FidelityCardGetPoints @FidelityCardId = '{contactXpo.ContactId}'");
                    var cardType = result?.ResultSet?.FirstOrDefault()?.Rows?.FirstOrDefault();
                    if (cardType != null && cardType.Values.Length > 2 && cardType.Values[2] != null)
                    {
                        fidelityCardTypeXpo = await unitOfWork.Query<FidelityCardTypes>().FirstOrDefaultAsync(x => x.FidelityCardTypeId == (int)cardType.Values[2]);
                        contactDto.FidelityCard.FidelityCardTypeId = fidelityCardTypeXpo.FidelityCardTypeId;
                        contactDto.FidelityCard.FidelityCardTypeName = fidelityCardTypeXpo.Name;
                        contactDto.FidelityCard.ActivationStoreCode = contactDto.StoreCode;
                    }
                }
            }

            // Listed cluster codes are added or refreshed; unknown codes are logged and skipped,
            // existing details only get a new LastUpdateTime, and clusters not listed are left as
            // they are.
            if (contactDto.ContactClusters != null && contactDto.ContactClusters.Any())
            {

                foreach (var code in contactDto.ContactClusters.Select(X => X.Code))
                {
                    var contactCluster = unitOfWork.Query<ContactClusters>().FirstOrDefault(x => x.Code == code);
                    if (contactCluster == null)
                    {
                        LogHelper.LogError("Contact cluster with code " + code + " does not exist.");
                        continue;
                    }

                    var contactClusterDetails = unitOfWork.Query<ContactClusterDetails>().FirstOrDefault(x => x.ContactId == contactXpo && x.ContactClusterId == contactCluster);

                    if (contactClusterDetails == null)
                    {
                        contactClusterDetails = new ContactClusterDetails(unitOfWork)
                        {
                            ContactClusterId = contactCluster,
                            ContactId = contactXpo,
                            IsEnabled = true,
                            LastUpdateTime = DateTime.Now
                        };
                    }
                    else
                    {
                        contactClusterDetails.LastUpdateTime = DateTime.Now;
                    }
                }
            }

            // Second commit, saving the cluster details created or touched above.
            await unitOfWork.CommitChangesAsync();

            LogHelper.LogInfo("Contact saved.");

            // The result is re-read through GetAsync, so the caller sees the stored and mapped
            // state, including balances and clusters, rather than the input DTO.
            contactDto = await GetAsync(contactXpo.ContactId);

            return contactDto;
        }



        /// <summary>
        /// Applies only to contacts whose Notes start with "BRAND:". It resolves the brand's card
        /// type into the DTO's card and may replace StoreCode with a brand-specific store code,
        /// changing only the DTO.
        /// </summary>
        private void SetCustomMivavikStoreCode(ContactDto contactDto)
        {
            if (IsMivavikContact(contactDto))
            {
                //Example contactDto.Notes "BRAND:102"
                var bravandArray = contactDto.Notes.Split(":");
                // "BRAND:102" splits into "BRAND" and "102", giving brand code "102"; "BRAND:1:2"
                // gives "1"; "BRAND:" gives an empty brand code, which passes this check; text
                // with no colon throws.
                if (bravandArray.Length < 2)
                {
                    throw new Exception($"Brand not specified. Set the brand in Notes in the format BRAND:{{BrandCode}}");
                }

                var brandCode = bravandArray[1];

                if (contactDto.FidelityCard != null)
                {
                    // Picks the first card type whose store brand has this code; no match throws.
                    var fidelityCardType = unitOfWork.Query<FidelityCardTypes>().FirstOrDefault(x => x.StoreBrandId.Code == brandCode);
                    if (fidelityCardType == null)
                    {
                        throw new Exception("Cannot find fidelity card type associated with brand: " + brandCode);
                    }
                    contactDto.FidelityCard.FidelityCardTypeId = fidelityCardType.FidelityCardTypeId;
                }

                Stores store = null;
                // Any store code containing "E-COMMERCE", in any case, is replaced by the store
                // coded "E" plus the brand code, for example "E102", and that code also overwrites
                // the card's activation store code.
                if (!string.IsNullOrEmpty(contactDto.StoreCode) && contactDto.StoreCode.ToUpper().Contains("E-COMMERCE"))
                {
                    //It could be "E-COMMERCE" or "E-COMMERCE 04"
                    store = unitOfWork.Query<Stores>().FirstOrDefault(x => x.StoreBrandId != null && x.Code == $"E{brandCode}");
                    if (store != null)
                    {
                        contactDto.StoreCode = store.Code;
                        if (contactDto.FidelityCard != null)
                        {
                            contactDto.FidelityCard.ActivationStoreCode = contactDto.StoreCode;
                            return;
                        }
                    }
                }
                else if (string.IsNullOrEmpty(contactDto.StoreCode) || (!string.IsNullOrEmpty(contactDto.StoreCode) && contactDto.StoreCode.Trim().Equals("QR")))
                {
                    //Example contactDto.StoreCode "QR"
                    store = unitOfWork.Query<Stores>().FirstOrDefault(x => x.Code.ToUpper().Trim().StartsWith("QR")  && x.StoreBrandId != null && x.StoreBrandId.Code == brandCode.Trim());
                    // An empty store code or exactly "QR" (after trimming) resolves to a store
                    // whose code starts with "QR" and whose brand matches; here the card's
                    // activation code is set only if it was empty.
                    if (store != null)
                    {
                        contactDto.StoreCode = store.Code;
                        if (contactDto.FidelityCard != null && string.IsNullOrEmpty(contactDto.FidelityCard.ActivationStoreCode))
                        {
                            contactDto.FidelityCard.ActivationStoreCode = contactDto.StoreCode;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The prefix test is case-insensitive, so "brand:102" qualifies as well.
        /// </summary>
        private static bool IsMivavikContact(ContactDto contactDto)
        {
            return !string.IsNullOrEmpty(contactDto.Notes) && contactDto.Notes.ToUpper().StartsWith("BRAND:");
        }

        /// <summary>
        /// Contacts are saved one by one with full updates; the first failure stops the loop, and
        /// contacts saved before it stay committed.
        /// </summary>
        public async Task CreateOrUpdateList(List<ContactDto> contactsDto)
        {
            foreach (var contact in contactsDto)
            {
                await CreateUpdateAsync(contact);
            }
        }

        public async Task<ContactDto> CreateUpdateByEmailAsync(string email, ContactDto contactDto)
        {
            //controlla se il contatto esiste già per email, se esiste fa l'upload
            //altrimenti crea un nuovo contatto, in tal caso l'email necessaria da passare nel parametro
            //dovrà essere inserita anche nel contactDto

            Contacts existingContactXpo = await unitOfWork.Query<Contacts>().FirstOrDefaultAsync(x => x.Email == email);

            if (existingContactXpo != null)
            {
                // Setting ContactId routes CreateUpdateAsync to the lookup by id, so the contact
                // found by email is updated with a full update.
                contactDto.ContactId = existingContactXpo.ContactId;

                return await CreateUpdateAsync(contactDto);
            }
            else
            {
                // Copying the email lets the new contact store it; CreateUpdateAsync still looks
                // up by ExternalId first when one is set.
                contactDto.Email = email;

                return await CreateUpdateAsync(contactDto);
            }
        }

        protected bool IsValidEmailAddress(string email)
        {
            var trimmedEmail = email.Trim();

            if (trimmedEmail.EndsWith(".") || trimmedEmail.EndsWith("_"))
            {
                return false;
            }
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == trimmedEmail;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Opens a second data layer from the connection string plus the password read by
        /// reflection from the connection's non-public options, draws the next card progressive in
        /// a transaction there, and builds the card in the caller's unit of work.
        /// </summary>
        public async Task<FidelityCards> CreateVirtualFidelityCard(UnitOfWork unitOfWork,
            Contacts contactXpo, FidelityCardTypes fidelityCardTypeXpo, Stores activationStoreXpo, DateTime activationTime)
        {
            // The progressive is drawn on the database of the caller's unit of work, as for vouchers.
            var connectionOptions = unitOfWork.Connection.GetType().GetProperty("ConnectionOptions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(unitOfWork.Connection);
            var password = connectionOptions.GetType().GetProperty("Password", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(connectionOptions);
            var dataLayer = ProgressivesHelper.CreateSimpleDataLayer(out var disposables, unitOfWork.Connection.ConnectionString + ";Password=" + ((string)password));
            using UnitOfWork saveUow = new UnitOfWork(dataLayer);
            try
            {
                try
                {
                    await saveUow.ExplicitBeginTransactionAsync();
                    string newIdentificationCode = ProgressivesHelper.GenerateNewCardBarcodeEAN13(saveUow, "FidelityCards", fidelityCardTypeXpo.Prefix);
                    // The card belongs to the caller's unit of work, not saveUow, so it is saved
                    // only when the caller commits, as CreateUpdateAsync does after this returns.
                    FidelityCards fidelityCardXpo = new FidelityCards(unitOfWork)
                    {
                        ContactId = contactXpo,
                        CardBarcode = newIdentificationCode,
                        ActivationStoreId = activationStoreXpo,
                        ActivationTime = activationTime,
                        FidelityCardTypeId = fidelityCardTypeXpo,
                        IsEnabled = true,
                    };

                    // Only the progressive drawn through saveUow is committed here; the card
                    // itself is still pending in the caller's unit of work.
                    await saveUow.ExplicitCommitTransactionAsync();
                    return fidelityCardXpo;
                }
                catch (Exception)
                {
                    // Rolls back the progressive transaction and rethrows, so no card is returned
                    // on failure.
                    await saveUow.ExplicitRollbackTransactionAsync();
                    throw;
                }
            }
            finally
            {
                // Disposables of the separate data layer are released in every case; saveUow
                // itself is released by its using declaration.
                if (disposables != null)
                {
                    foreach (var disposable in disposables)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the birthday occurrence, checked in the previous, current and next year in that
        /// order, that lies within toleranceDays of today, or null. Example with tolerance 5: a Jan
        /// 2 birthday checked on Dec 30 misses this year's and last year's dates but matches next
        /// year's, three days ahead.
        /// </summary>
        public DateTime? GetCurrentBirthdayWithTolerance(DateTime contactBirthDate, int toleranceDays)
        {
            var currentDate = DateTime.Now.Date;

            // Check for both current, previous, and next year to handle edge cases
            int[] yearsToCheck = { currentDate.Year - 1, currentDate.Year, currentDate.Year + 1 };

            foreach (var year in yearsToCheck)
            {
                DateTime adjustedBirthday;

                // Handle leap year birthdays
                if (contactBirthDate.Month == 2 && contactBirthDate.Day == 29 && !DateTime.IsLeapYear(year))
                {
                    // A Feb 29 birthday is observed on Mar 1 in non-leap years.
                    adjustedBirthday = new DateTime(year, 3, 1); // Move to March 1st if not a leap year
                }
                else
                {
                    adjustedBirthday = new DateTime(year, contactBirthDate.Month, contactBirthDate.Day);
                }

                // Check if the adjusted birthday falls within tolerance range
                if (currentDate >= adjustedBirthday.AddDays(-toleranceDays) &&
                    currentDate <= adjustedBirthday.AddDays(toleranceDays))
                {
                    return adjustedBirthday;
                }
            }

            return null;
        }



        /// <summary>
        /// Same parse-and-compare test as IsValidEmailAddress, but only a trailing "." is rejected
        /// beforehand, not a trailing "_".
        /// </summary>
        public bool IsValidEmail(string email)
        {
            var trimmedEmail = email.Trim();

            if (trimmedEmail.EndsWith("."))
            {
                return false;
            }
            try
            {
                var addr = new MailAddress(email);
                return addr.Address == trimmedEmail;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Works out the period a promotion voucher is valid for one card holder: an existing
        /// voucher for the promotion and contact decides; otherwise "REGISTER" and "BIRTHDAY"
        /// promotions compute their own window and any other promotion uses the store's promotion
        /// dates. The REGISTER and BIRTHDAY cases throw when the contact doesn't qualify.
        /// </summary>
        public async Task<DatePeriod> GetVoucherValidityPeriodFromPromo(PromotionStores promotionStore, FidelityCards fidelityCard)
        {
            var voucherValidityPeriod = new DatePeriod();

            var contact = fidelityCard.ContactId;
            var promotion = promotionStore.PromotionId;

            //Se il voucher per questa promozione è già stato generato (cioè attivato con mail etc per questo cliente) allora mostro la validità di questo voucher:
            var voucher = await unitOfWork.Query<Vouchers>().FirstOrDefaultAsync(
                x => x.PromotionId.PromotionId == promotion.PromotionId && x.ContactId == contact.ContactId);
            if (voucher != null)
            {
                // A voucher without activation time starts today; one without expiry ends one year
                // from now, time of day included.
                voucherValidityPeriod.StartDate = voucher.ActivationTime ?? DateTime.Now.Date;
                voucherValidityPeriod.EndDate = voucher.ExpireDate ?? DateTime.Now.AddYears(1);
            }
            else
            {
                if (promotion.Code == "REGISTER")
                {
                    if (promotion.TriggerVoucherGeneratorId == null)
                    {
                        throw new Exception($"The Register promo requires a TriggerVoucherGeneratorId on the Promotion");
                    }

                    // The window runs from the card's activation day for ValidityDays days; for
                    // example, 30 validity days end 30 days after activation.
                    voucherValidityPeriod.StartDate = fidelityCard.ActivationTime.Date;
                    voucherValidityPeriod.EndDate = fidelityCard.ActivationTime.Date
                    .AddDays(Convert.ToDouble(promotion.TriggerVoucherGeneratorId.ValidityDays)).Date;
                    // An end before today means the registration offer has lapsed, so this throws
                    // instead of returning a past window.
                    if (voucherValidityPeriod.EndDate < DateTime.Now.Date)
                    {
                        throw new Exception($"The Register promo has expired for the current contact. The fidelity registration time is {voucherValidityPeriod.EndDate}");
                    }
                }
                else if (promotion.Code == "BIRTHDAY")
                {
                    //Verifica che il contatto sia compleanno
                    if (contact.BirthDate == null || contact.IsLegalPerson == true)
                    {
                        throw new Exception($"The Birthday promo requires a Contact with LegalPerson=false with a birthdate not null");
                    }
                    // With 5 days of tolerance the voucher covers 11 days: from 5 days before to 5
                    // days after the birthday found.
                    var tolleranceInDays = 5;
                    DateTime? currentBirthday = GetCurrentBirthdayWithTolerance((DateTime)contact.BirthDate, tolleranceInDays);
                    if (currentBirthday == null)
                    {
                        throw new Exception($"Now it's not the contact's birthday!");
                    }

                    voucherValidityPeriod.StartDate = (DateTime)currentBirthday.Value.AddDays(-tolleranceInDays);
                    voucherValidityPeriod.EndDate = (DateTime)currentBirthday.Value.AddDays(+tolleranceInDays);
                }
                else
                {
                    // Other promotions take the dates of the store's promotion row unchanged.
                    voucherValidityPeriod.StartDate = promotionStore.StartDate;
                    voucherValidityPeriod.EndDate = promotionStore.EndDate;
                }

            }

            return voucherValidityPeriod;
        }

        /// <summary>
        /// Returns null when the contact is unknown or when anything throws, including a contact
        /// without a card. Activated vouchers without a promotion are listed unless they expired
        /// more than three months ago; then enabled promotions of store 1 for the card's type that
        /// are current today and either open to all or limited to a cluster holding an enabled
        /// detail for this contact.
        /// </summary>
        public async Task<List<DiscountDto>> GetDiscountsForContactAsync(Guid contactId)
        {
            try
            {
                var contact = await unitOfWork.Query<Contacts>().FirstOrDefaultAsync(x => x.ContactId == contactId);

                if (contact == null) return null;

                // Only the first card is considered; its type selects the promotions.
                var fidelityCard = contact.FidelityCardsCollection.FirstOrDefault();
                if (fidelityCard == null)
                {
                    throw new Exception("The following contact does not have a fidelity card.");
                }
                var fidelityCardTypeId = fidelityCard.FidelityCardTypeId.FidelityCardTypeId;

                var discountsFromVoucherNoPromo = await unitOfWork.Query<Vouchers>()
                    .Where(v => v.ContactId == contactId
                    && v.ActivationTime != null && v.PromotionId == null
                    && v.ExpireDate > DateTime.Now.AddMonths(-3)
                    )
                    .Select(v => new DiscountDto(unitOfWork, v))
                .ToListAsync();

                var discountsFromPromo = new List<DiscountDto>();
                //PromotionStores must have Active == true, date between StartDate and EndDate, and store must be the default
                //Apply the promotion only if the contact has no cluster or if the contact has the cluster
                var promoList = await unitOfWork.Query<PromotionStores>()
                    .Where(ps => ps.IsEnabled == true
                    && DateTime.Now.Date >= ps.StartDate && DateTime.Now.Date <= ps.EndDate
                    && ps.PromotionId.CardTypeId.FidelityCardTypeId == fidelityCard.FidelityCardTypeId.FidelityCardTypeId
                    && (ps.PromotionId.ContactClusterId == null
                    || ps.PromotionId.ContactClusterId.ContactClusterDetailsCollection.Any(x => x.ContactId == contact && x.IsEnabled == true))
                    && ps.StoreId.StoreId == 1)
                    .ToListAsync();

                foreach (var promotionStore in promoList)
                {
                    try
                    {
                        // The Task is read through Result, so a failure arrives wrapped in
                        // AggregateException and is swallowed by the empty catch, leaving that
                        // promotion out of the list.
                        var voucherValidityPeriod = GetVoucherValidityPeriodFromPromo(promotionStore, fidelityCard);
                        discountsFromPromo.Add(new DiscountDto(unitOfWork, promotionStore, contact, voucherValidityPeriod.Result.StartDate, voucherValidityPeriod.Result.EndDate));

                    }
                    catch
                    {
                    }
                }

                // Standalone vouchers come first, then the promotion discounts in query order.
                return discountsFromVoucherNoPromo.Concat(discountsFromPromo).ToList();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Generates a promotion voucher when discountTypeId is "P" followed by a promotion id, for
        /// example "P15" for promotion 15. Missing contact, store 1, promotion, "Admin" user,
        /// voucher generator or store row, and any validity error, all give null; a duplicate
        /// voucher or missing card throws ArgumentException.
        /// </summary>
        public async Task<DiscountDto> GenerateDiscountForContact(Guid contactId, string discountTypeId)
        {
            var contact = await unitOfWork.Query<Contacts>().FirstOrDefaultAsync(x => x.ContactId == contactId);

            if (contact == null) return null;

            var store = await unitOfWork.Query<Stores>().FirstOrDefaultAsync(x => x.StoreId == 1); //default store
            if (store == null) return null;

            int promotionId = 0;
            // The "P" is case-sensitive: "p15", "P" alone and "PX" all take the null branch.
            if (discountTypeId.StartsWith("P") && discountTypeId.Length > 1 && int.TryParse(discountTypeId.Substring(1), out promotionId))
            {
                //attenzione non fa le estrazioni una volta generato il voucher
                //il voucher viene comunque generato in questa fase
                var promotion = await unitOfWork.Query<Promotions>().FirstOrDefaultAsync(x => x.PromotionId == promotionId);
                if (promotion == null) return null;

                var user = await unitOfWork.Query<SecuritySystemUser>().FirstOrDefaultAsync(x => x.UserName == "Admin");
                if (user == null)
                {
                    return null;
                }
                if (promotion.TriggerVoucherGeneratorId == null)
                {
                    return null;
                }

                var promotionStore = promotion.PromotionStoresCollection.FirstOrDefault(x => x.StoreId == store);
                if (promotionStore == null) return null;

                // At most one voucher per promotion and contact.
                if (promotion.VouchersCollection.Any(x => x.PromotionId == promotion && x.ContactId == contact.ContactId))
                {
                    throw new ArgumentException("Voucher has already been generated");
                }

                var fidelityCard = contact.FidelityCardsCollection.FirstOrDefault();
                if (fidelityCard == null)
                {
                    throw new ArgumentException("The following contact has no fidelity card");
                }

                DatePeriod voucherValidityPeriod;
                try
                {
                    // Validity failures, such as a lapsed registration or a date that isn't the
                    // birthday, yield null instead of an exception.
                    voucherValidityPeriod = await GetVoucherValidityPeriodFromPromo(promotionStore, fidelityCard);
                }
                catch (Exception)
                {
                    return null;
                }


                // The voucher code is drawn from a separate data layer built like the one in
                // CreateVirtualFidelityCard, inside its own transaction.
                var voucherGenerator = promotion.TriggerVoucherGeneratorId;

                var connectionOptions = unitOfWork.Connection.GetType().GetProperty("ConnectionOptions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(unitOfWork.Connection);
                var password = connectionOptions.GetType().GetProperty("Password", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(connectionOptions);

                string connectionStringXpo = unitOfWork.Connection.ConnectionString + ";Password=" + ((string)password);
                var dataLayer = ProgressivesHelper.CreateSimpleDataLayer(out var disposables, connectionStringXpo);
                using UnitOfWork saveUow = new UnitOfWork(dataLayer);
                try
                {
                    try
                    {
                        await saveUow.ExplicitBeginTransactionAsync();
                        var cashRegister = (byte)0;
                        // When the generator has no prefix, a fixed prefix is used for the code.
                        var prefix = voucherGenerator.Prefix ?? "04";
                        string newIdentificationCode = ProgressivesHelper.GenerateNewCardBarcodeEAN13(saveUow, "Voucher", prefix);
                        // The voucher is created in the main unit of work with number 1, zero
                        // discount values, the currency of the store's company country, activation
                        // now and expiry at the period's end date.
                        Vouchers voucherXpo = new Vouchers(unitOfWork)
                        {
                            VoucherGeneratorId = voucherGenerator,
                            StoreId = store,
                            CashRegister = cashRegister,
                            VoucherNumber = 1,
                            DiscountValue = 0M,
                            DiscountPercentage = 0M,
                            CurrencyId = store.CompanyId.CountryId.CurrencyId,
                            ContactId = contactId,
                            VoucherCode = newIdentificationCode,
                            CreateTime = DateTime.Now,
                            CreateUserId = user,
                            ActivationTime = DateTime.Now,
                            PromotionId = promotion,
                            ExpireDate = voucherValidityPeriod.EndDate,
                        };

                        // The voucher is committed before the progressive transaction; if either
                        // step throws, the progressive transaction is rolled back and the
                        // exception rethrown.
                        await unitOfWork.CommitChangesAsync();
                        await saveUow.ExplicitCommitTransactionAsync();

                        // The returned discount carries the full computed period, whose start may
                        // differ from the voucher's activation time.
                        return new DiscountDto(unitOfWork, promotionStore, contact, voucherValidityPeriod.StartDate, voucherValidityPeriod.EndDate);
                    }
                    catch (Exception)
                    {
                        await saveUow.ExplicitRollbackTransactionAsync();
                        throw;
                    }
                }
                finally
                {
                    if (disposables != null)
                    {
                        foreach (var disposable in disposables)
                        {
                            disposable.Dispose();
                        }
                    }
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Lists receipts whose FidelityCardId equals the contact id, as
        /// CreateFidelityTransactionAsync stores it, ordered by Day then CreateTime. The card
        /// type's points window is tested against the current time, not each receipt's day, so
        /// either all of the card's receipts are returned or none.
        /// </summary>
        public async Task<List<FidelityTransactionDto>> GetFidelityTransactionsAsync(Guid contactId)
        {
            var fidelityCardXpo = await unitOfWork.Query<FidelityCards>()
                .FirstOrDefaultAsync(x => x.ContactId.ContactId == contactId);
            if (fidelityCardXpo == null)
            {
                throw new Exception("No Fidelity Card found for the following barcode");
            }

            return await unitOfWork.Query<Receipts>().Where(x => x.FidelityCardId == fidelityCardXpo.ContactId.ContactId
                && (fidelityCardXpo.FidelityCardTypeId.PointsEndDate == DateTime.MinValue || DateTime.Now < fidelityCardXpo.FidelityCardTypeId.PointsEndDate)
                && (fidelityCardXpo.FidelityCardTypeId.PointsStartDate == DateTime.MinValue || DateTime.Now > fidelityCardXpo.FidelityCardTypeId.PointsStartDate))
                .OrderBy(x => x.Day).ThenBy(x => x.CreateTime)
                .Select(x => new FidelityTransactionDto(unitOfWork, x)).ToListAsync();
        }

        /// <summary>
        /// Records a points receipt on the contact's first card and returns the input DTO filled
        /// with the saved id, time and store. Both validation failures and a missing user throw
        /// before anything is created.
        /// </summary>
        public async Task<FidelityTransactionDto> CreateFidelityTransactionAsync(Guid contactId, FidelityTransactionDto fidelityTransactionDto)
        {
            var contact = await unitOfWork.Query<Contacts>().FirstOrDefaultAsync(x => x.ContactId == contactId);
            if (contact == null)
            {
                throw new Exception($"The Contact with ContactId '{contactId}' does not exist.");
            }
            if (contact.FidelityCardsCollection.Count == 0)
            {
                throw new Exception("The contact has no fidelity card associated.");
            }
            var fidelityCard = contact.FidelityCardsCollection.First();
            var store = await unitOfWork.Query<Stores>().FirstOrDefaultAsync(x => x.Code == fidelityTransactionDto.StoreCode);
            if (store == null)
            {
                throw new Exception("The store with code " + fidelityTransactionDto.StoreCode + " does not exist.");
            }

            // An unset transaction time (DateTime.MinValue) becomes now.
            if (fidelityTransactionDto.TransactionDateTime == DateTime.MinValue)
            {
                fidelityTransactionDto.TransactionDateTime = DateTime.Now;
            }
            // Tries the "admin" or "adminbbc" user, then any user at all, before giving up.
            var defaultUser = await unitOfWork.Query<SecuritySystemUser>().FirstOrDefaultAsync(x => x.UserName == "admin" || x.UserName == "adminbbc");
            if (defaultUser == null)
            {
                defaultUser = await unitOfWork.Query<SecuritySystemUser>().FirstOrDefaultAsync();
            }
            if (defaultUser == null)
            {
                throw new Exception("There is no user defined in the database.");
            }


            // Explicit Points win; otherwise the transaction amount is used as the point count.
            decimal gainedPoints;
            if (fidelityTransactionDto.Points != null)
            {
                gainedPoints = fidelityTransactionDto.Points.Value;
            }
            else
            {
                gainedPoints = fidelityTransactionDto.TransactionTotalAmount;
            }

            bool formatFidelityPointsWithDecimals = false;
            StoreSetup fidelityConfigParameter = await unitOfWork.Query<StoreSetup>()
                .FirstOrDefaultAsync(x => x.ParameterName == "FormatFidelityCardPointsWithDecimals");
            // A missing or non-boolean parameter value leaves the flag false, so points are stored
            // unscaled.
            if (fidelityConfigParameter != null && fidelityConfigParameter.ParameterValue != null && bool.TryParse(fidelityConfigParameter.ParameterValue, out formatFidelityPointsWithDecimals)
                && formatFidelityPointsWithDecimals)
            {
                // Stored points are hundredths when the flag is set: 12.5 points become 1250.
                gainedPoints = gainedPoints * 100;
            }
            // The sign comes from the amount: a positive total gives 1, zero or negative gives -1.
            // GainedPoints stores the absolute value rounded by Convert.ToInt32, so 2.5 becomes 2
            // and 3.5 becomes 4; BuildPrefetchContextAsync later applies the sign when summing
            // balances.
            var receipt = new Receipts(unitOfWork)
            {
                CashierUserId = defaultUser,
                ContactId = contact,
                CreateTime = fidelityTransactionDto.TransactionDateTime,
                Day = fidelityTransactionDto.TransactionDateTime,
                FidelityCardId = fidelityCard.ContactId.ContactId,
                ReceiptNumber = fidelityTransactionDto.TransactionNumber,
                ReceiptType = 'P',
                StoreId = store,
                CashRegister = (byte)fidelityTransactionDto.CashRegister,
                TransactionSign = (fidelityTransactionDto.TransactionTotalAmount > 0) ? 1 : -1,
                GainedPoints = Convert.ToInt32(Math.Abs(gainedPoints)),
                TotalAmount = Math.Abs(fidelityTransactionDto.TransactionTotalAmount)
            };
            // The receipt is committed before the stored procedure runs, so the procedure sees it.
            await unitOfWork.CommitChangesAsync();
            // The procedure's result is not read here.
            await unitOfWork.ExecuteQueryAsync($@"EXEC FidelityCardGetPoints @FidelityCardId = '{contactId}'");

            fidelityTransactionDto.TransactionId = receipt.ReceiptId;
            fidelityTransactionDto.CreateTime = receipt.CreateTime;
            fidelityTransactionDto.StoreId = receipt.StoreId.StoreId;
            // The returned points are divided back when scaled and keep the input's sign, while
            // the stored GainedPoints is the absolute value; Points -10 is returned as -10 but
            // stored as 10.
            fidelityTransactionDto.Points = formatFidelityPointsWithDecimals ? gainedPoints / 100: gainedPoints;

            return fidelityTransactionDto;
        }

    }
}
