/*
 * Pulls customer data for every enabled local fidelity card from the WebNetCRM getCard endpoint
 * and writes it into local contacts. Run dispatches on an operation name to UpdateContacts, which
 * loops over card barcodes, calls GetContact over one shared HttpClient, picks the first valid
 * card item and passes the result of MapWebNetCardToContact to ContactService.CreateUpdateAsync.
 * Credentials and the base URL come from StoreSetup rows read once in the constructor. Failures
 * are isolated per card: each is logged and counted, and the loop goes on.
 */
using DevExpress.Xpo;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVel.Enums;
using ZalleVel.MELRATRA;
using CyreFen.Connectors.Dalmevia_WebNetCRM.Models;
using SydaBex.Services;
using SydaBex.Models;
using Newtonsoft.Json;
using ZalleVel.SiteOne;
using System.Globalization;

namespace CyreFen.Connectors.Dalmevia_WebNetCRM
{
    public class WebNetCRMConnector : IposConnector
    {
        private readonly string Username;
        private readonly string Password;
        private readonly string Endpoint;

        private readonly CultureInfo culture = CultureInfo.InvariantCulture;

        public WebNetCRMConnector(UnitOfWork unitOfWork) : base(unitOfWork, "WEB")
        {
            // Each setting is the ParameterValue of the StoreSetup row with that name; a missing
            // row leaves the field null.
            Username = unitOfWork.Query<StoreSetup>().FirstOrDefault(x => x.ParameterName == "DalmeviaCRMUsername")?.ParameterValue;
            Password = unitOfWork.Query<StoreSetup>().FirstOrDefault(x => x.ParameterName == "DalmeviaCRMPassword")?.ParameterValue;
            // Trailing slashes are trimmed so appending "/loyalty/getCard" never yields a double
            // slash, e.g. a value ending in "/api/" becomes "/api".
            Endpoint = unitOfWork.Query<StoreSetup>().FirstOrDefault(x => x.ParameterName == "DalmeviaCRMEndpoint")?.ParameterValue?.TrimEnd('/');
        }

        public async Task Run(string operationType)
        {
            // Only "IMPORT-UPDATECONTACTS" is handled; any other value, null included, throws.
            switch (operationType)
            {
                case "IMPORT-UPDATECONTACTS":
                    await UpdateContacts();
                    break;

                default:
                    throw new Exception("No operation type set.");
            }
        }

        /// <summary>
        /// Updates all enabled fidelity card contacts by looking up each card in WebNetCRM.
        /// </summary>
        private async Task UpdateContacts()
        {
            LogHelper.LogInfo("=== [UpdateContacts] Starting scheduled contact update for fidelity cards ===");

            // Get all enabled fidelity cards from the local DB
            var fidelityBarcodes = await unitOfWork.Query<FidelityCards>()
                .Where(x => x.IsEnabled)
                .Select(x => x.CardBarcode)
                .ToListAsync();

            LogHelper.LogInfo($"Found {fidelityBarcodes.Count} enabled fidelity cards to update.");

            var contactService = new ContactService(unitOfWork);

            int successCount = 0;
            int errorCount = 0;

            // One client serves every card; GetContact resets its Authorization header each call,
            // and a request exceeding 30 seconds fails only that card.
            using var client = new HttpClient();
            client.Timeout = TimeSpan.FromSeconds(30);

            foreach (var cardBarcode in fidelityBarcodes)
            {
                try
                {
                    LogHelper.LogInfo($"[UpdateContacts] Processing card {cardBarcode}...");

                    WebNetCRMResponse webNetResponse = await GetContact(client, cardBarcode);

                    // Root code 0 means success; any other code counts as an error and moves on to
                    // the next card.
                    if (webNetResponse.Response != 0)
                    {
                        LogHelper.LogError($"[UpdateContacts] Failed to retrieve contact for card {cardBarcode}. Response code: {webNetResponse.Response}");
                        errorCount++;
                        continue;
                    }

                    // Get the first valid card item from the response
                    var cardItem = webNetResponse.Cards?.FirstOrDefault(c => c.ResponseCard == 0);

                    // Reached when Cards is missing, empty or has no item with ResponseCard 0,
                    // including the empty response GetContact substitutes for a null
                    // deserialization.
                    if (cardItem == null)
                    {
                        LogHelper.LogError($"[UpdateContacts] No valid card item found for {cardBarcode}. (ResponseCard != 0)");
                        errorCount++;
                        continue;
                    }

                    // Map WebNet card to ContactDto and persist
                    ContactDto contactDto = MapWebNetCardToContact(cardItem);

                    await contactService.CreateUpdateAsync(contactDto);

                    LogHelper.LogDebug($"[UpdateContacts] Successfully updated contact for card {cardBarcode}.");
                    successCount++;
                }
                catch (Exception ex)
                {
                    // Any exception, whether HTTP, JSON, a rejected customer code or persistence,
                    // is logged with its card and counted, so one bad card does not stop the run.
                    LogHelper.LogError($"[UpdateContacts] Exception while updating card {cardBarcode}: {ex.Message}", ex);
                    errorCount++;
                }
            }

            LogHelper.LogInfo($"=== [UpdateContacts] Finished updating contacts. Success: {successCount}, Errors: {errorCount}, Total: {fidelityBarcodes.Count} ===");
        }

        /// <summary>
        /// Maps a WebNet CRM card item to the SydaBex.Models.ContactDto required by ContactService.CreateUpdateAsync.
        /// </summary>
        private ContactDto MapWebNetCardToContact(CardItem c)
        {
            // For legal entities BusinessName is used as-is, even if blank; otherwise a blank Name
            // becomes null. The same value fills both FirstName and LegalPersonName.
            string personName = c.LegalEntity != 0 ? c.BusinessName : (string.IsNullOrWhiteSpace(c.Name) ? null : c.Name);

            // 'customer' (fidelity customer code) is mandatory and must be positive
            if (c.Customer <= 0)
            {
                // Thrown before the lookups below; UpdateContacts catches it and counts the card
                // as an error.
                throw new InvalidOperationException("WebNet: 'customer' (fidelity customer code) is mandatory.");
            }

            var fidelityCardType = unitOfWork.Query<FidelityCardTypes>().FirstOrDefault(x => x.Code == c.Type);
            var fidelityCardTypeId = 0;
            if (fidelityCardType != null)
            {
                fidelityCardTypeId = fidelityCardType.FidelityCardTypeId;
            }

            // A non-blank NewCard takes precedence, e.g. Card "A1" with NewCard "B2" saves barcode
            // "B2".
            string effectiveCardNumber = string.IsNullOrWhiteSpace(c.NewCard) ? c.Card : c.NewCard;

            var clustersDto = new List<ContactClustersDto>();
            if (c.Clusters != null)
            {
                // Only ExtCode is carried over; Code, Description and the dates are dropped.
                var codes = c.Clusters.Select(x => x.ExtCode.ToString()).ToList();
                foreach (var code in codes)
                {
                    var clust = new ContactClustersDto { Code = code };
                    clustersDto.Add(clust);
                }
            }

            DateTime? privacySignTime = null;
            if (c.Privacy != null)
            {
                // StartDate values are compared as text, which for eight-digit yyyymmdd strings
                // puts the latest first; entries with a null StartDate are skipped, and no
                // remaining entry gives a null sign time.
                var lastPrivacy = c.Privacy
                    .Where(x => x.StartDate != null)
                    .OrderByDescending(x => x.StartDate)
                    .FirstOrDefault();

                privacySignTime = ParseYyyyMmDd(lastPrivacy?.StartDate);
            }

            // Both marketing flags read the privacy entry with code 2 and the sensitive-data flag
            // reads code 3, each true only when that entry's Status is "S". ContactId stays null,
            // CreateTime is the local current time, and fields with no WebNet counterpart are
            // null.
            return new ContactDto
            {
                ContactId = null,
                FirstName = personName,
                LastName = string.IsNullOrWhiteSpace(c.Surname) ? null : c.Surname,
                Email = string.IsNullOrWhiteSpace(c.Mail) ? null : c.Mail,
                ExternalId = c.Customer.ToString(),
                LegalPersonName = personName,
                Mobile = BuildPhone(c.CellPhonePref, c.CellPhoneNum),
                FidelityCard = new FidelityCardDto
                {
                    CardBarcode = effectiveCardNumber,
                    IsEnabled = c.Status == null || c.Status == "A",
                    FidelityCardTypeId = fidelityCardTypeId,
                },
                FiscalCode = string.IsNullOrWhiteSpace(c.FiscalCode) ? null : c.FiscalCode,
                VatCode = string.IsNullOrWhiteSpace(c.VatCode) ? null : c.VatCode,
                StreetName = string.IsNullOrWhiteSpace(c.Address) ? null : c.Address,
                StreetNumber = null,
                ApartmentNumber = null,
                City = string.IsNullOrWhiteSpace(c.City) ? null : c.City,
                PostalCode = string.IsNullOrWhiteSpace(c.Zip) ? null : c.Zip,
                RegionCode = string.IsNullOrWhiteSpace(c.Province) ? null : c.Province,
                CountryCodeISO = string.IsNullOrWhiteSpace(c.Country) ? null : c.Country,
                IsLegalPerson = c.LegalEntity != 0,
                CustomerNumber = c.Customer,
                BirthDate = ParseYyyyMmDd(c.BirthDate),
                BirthCity = null,
                Gender = string.IsNullOrWhiteSpace(c.Sex) ? null : c.Sex,
                FacebookId = null,
                Notes = null,
                CreateStoreId = null,
                LastPurchaseDate = null,
                ContactClusters = clustersDto,
                PrivacySignTime = privacySignTime,
                AuthMarketingAnalysis = c.Privacy != null && c.Privacy.FirstOrDefault(x => x.Code == 2)?.Status == "S",
                AuthMarketingNotifications = c.Privacy != null && c.Privacy.FirstOrDefault(x => x.Code == 2)?.Status == "S",
                AuthSensitiveData = c.Privacy != null && c.Privacy.FirstOrDefault(x => x.Code == 3)?.Status == "S",
                AuthThirdPartiesAnalysis = null,
                CreateTime = DateTime.Now,
                EIDestinationCode = string.IsNullOrWhiteSpace(c.Pec) ? (string.IsNullOrWhiteSpace(c.Sdi) ? null : c.Sdi) : c.Pec,
            };
        }

        /// <summary>
        /// Null for a blank number; otherwise both parts are trimmed and + is prefixed to a
        /// non-empty prefix lacking it, e.g. "39" and " 3331234567 " give "+393331234567".
        /// </summary>
        private static string? BuildPhone(string? pref, string? num)
        {
            if (string.IsNullOrWhiteSpace(num)) return null;

            var p = (pref ?? "").Trim();
            if (p.Length > 0 && !p.StartsWith("+")) p = "+" + p;

            return (p + num.Trim());
        }

        /// <summary>
        /// Parses a date string in yyyymmdd format (e.g. "19501023") into a DateTime, or null if invalid.
        /// </summary>
        private static DateTime? ParseYyyyMmDd(string? yyyymmdd)
        {
            // Checking length first keeps the slices at 0, 4 and 6 within the string.
            if (string.IsNullOrWhiteSpace(yyyymmdd) || yyyymmdd.Length != 8)
                return null;

            // Each part must parse as an integer, e.g. "19501023" gives 1950, 10 and 23.
            int? year = int.TryParse(yyyymmdd.Substring(0, 4), out int y) ? y : null;
            int? month = int.TryParse(yyyymmdd.Substring(4, 2), out int m) ? m : null;
            int? day = int.TryParse(yyyymmdd.Substring(6, 2), out int d) ? d : null;

            if (year == null || month == null || day == null)
                return null;

            // Parsed parts can still form an impossible date such as month 13; the DateTime
            // constructor then throws and null is returned instead.
            try
            {
                return new DateTime(year.Value, month.Value, day.Value);
            }
            catch
            {
                return null;
            }
        }

        private async Task<WebNetCRMResponse> GetContact(HttpClient client, string fidelityCard)
        {
            var endpoint = $"{Endpoint}/loyalty/getCard?cards={fidelityCard}";

            // Basic auth: user and password joined by a colon, ASCII-encoded, then Base64.
            var auth = Convert.ToBase64String(Encoding.ASCII.GetBytes($"{Username}:{Password}"));
            client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", auth);

            // The body is read before the status check so a failing reply's text goes into the
            // exception message.
            using var httpResp = await client.GetAsync(endpoint);
            var body = await httpResp.Content.ReadAsStringAsync();
            
            if (!httpResp.IsSuccessStatusCode)
                throw new Exception($"WebNet sendTransaction HTTP {httpResp.StatusCode}: {body}");

            // A body that deserializes to null is replaced by an empty response, Response 0 and
            // Cards null, which the caller reports as having no valid card item.
            WebNetCRMResponse cardResponse = JsonConvert.DeserializeObject<WebNetCRMResponse>(body) ?? new WebNetCRMResponse();

            return cardResponse;
        }
    }
}
