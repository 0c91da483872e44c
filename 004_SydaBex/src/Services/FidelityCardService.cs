/*
 * Reads, upserts and creates fidelity cards, lists a card's receipts, and redeems points into
 * vouchers, all through a DevExpress XPO unit of work supplied at construction. Barcode lookups
 * feed a shared mapper that turns card entities into DTOs. The upsert and create paths first
 * resolve the store, card type and contact entities, and throw when a required one is missing.
 * Virtual card creation and point redemption open a second unit of work on a separate data layer
 * so they can run inside an explicit database transaction, and dispose it on every exit. Point
 * balances are computed on demand by summing the linked contact's receipts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;

namespace SydaBex.Services

{
    /// <summary>
    /// Implements the generic create/read/update contract, with the card barcode as the string key
    /// and a date range as the list filter.
    /// </summary>
    public class FidelityCardService : BaseService, ICruService<FidelityCardDto, string, DateListFilter>
    {

        /// <summary>
        /// Every query and the upsert commit go through this injected unit of work, which the base
        /// class holds.
        /// </summary>
        public FidelityCardService(UnitOfWork unitOfWork) : base(unitOfWork) { }



        /// <summary>
        /// The id is matched against CardBarcode, not a database key. A missing card raises a plain
        /// Exception rather than returning null.
        /// </summary>
        public async Task<FidelityCardDto> GetAsync(string id)
        {
            // Fetch the XPO FidelityCard entity by id
            var fidelityCardXpo = await unitOfWork.Query<FidelityCards>()
                .FirstOrDefaultAsync(x => x.CardBarcode == id);

            // Check if the fidelity card was found
            if (fidelityCardXpo == null)
            {
                throw new Exception("Fidelity card not found");
            }

            // Convert the XPO entity to a DTO and return it
            return MapXpoToDto(fidelityCardXpo);
        }

        /// <summary>
        /// Both bounds are optional and inclusive. With only FromDate set, every card activated at
        /// or after it is returned. With neither bound set, all cards are returned.
        /// </summary>
        public async Task<List<FidelityCardDto>> GetListAsync(DateListFilter input)
        {

            IQueryable<FidelityCards> query = unitOfWork.Query<FidelityCards>().AsQueryable();

            if (input.FromDate.HasValue)
            {
                query = query.Where(x => x.ActivationTime >= input.FromDate);
            }

            if (input.ToDate.HasValue)
            {
                query = query.Where(x => x.ActivationTime <= input.ToDate);
            }

            // The query is materialised first and mapped in memory, because MapXpoToDto is
            // ordinary C# that the database query cannot translate. Results are ordered by
            // activation time, oldest first.
            return (await query.OrderBy(x => x.ActivationTime).ToListAsync())
                .Select(x =>
                {
                    return MapXpoToDto(x);
                })
                .ToList();
        }

        /// <summary>
        /// Copies entity fields into a new DTO. It expects the activation store and card type
        /// references to be set, since both are dereferenced without a null check. A missing
        /// contact yields Guid.Empty for ContactId.
        /// </summary>
        private FidelityCardDto MapXpoToDto(FidelityCards fidelityCardXpo)
        {

            return new FidelityCardDto
            {
                FidelityCardId = fidelityCardXpo.ContactId?.ToString(),
                ActivationStoreId = fidelityCardXpo.ActivationStoreId.StoreId,
                ActivationTime = fidelityCardXpo.ActivationTime,
                CardBarcode = fidelityCardXpo.CardBarcode,
                FidelityCardTypeId = fidelityCardXpo.FidelityCardTypeId.FidelityCardTypeId,
                ContactId = fidelityCardXpo.ContactId?.ContactId ?? Guid.Empty,
                IsEnabled = fidelityCardXpo.IsEnabled
            };
        }

        /// <summary>
        /// Upserts a card keyed by CardBarcode. If a card with that barcode exists, its fields are
        /// overwritten; otherwise a new entity is created in the same unit of work. The store and
        /// card type must exist, or the method throws before anything is changed.
        /// </summary>
        public async Task<FidelityCardDto> CreateUpdateAsync(FidelityCardDto fidelityCardDto)
        {
            if (fidelityCardDto == null)
            {
                throw new ArgumentException("FidelityCardDto cannot be null");
            }

            // Load related entities from the database if needed
            var storeXpo = await unitOfWork.Query<Stores>()
                .FirstOrDefaultAsync(x => x.StoreId == fidelityCardDto.ActivationStoreId);

            if (storeXpo == null)
            {
                throw new Exception("Store not found");
            }

            var fidelityCardTypeXpo = await unitOfWork.Query<FidelityCardTypes>()
                .FirstOrDefaultAsync(x => x.FidelityCardTypeId == fidelityCardDto.FidelityCardTypeId);

            if (fidelityCardTypeXpo == null)
            {
                throw new Exception("Fidelity card type not found");
            }

            // The contact is resolved by the first identifier present, in this order: ContactId,
            // then ExternalId, then ContactEmail. Only an explicit ContactId must match an
            // existing contact. An unmatched external id or email leaves the contact null.
            Contacts contactXpo = null;
            if (fidelityCardDto.ContactId != Guid.Empty)
            {
                contactXpo = await unitOfWork.Query<Contacts>()
                    .FirstOrDefaultAsync(x => x.ContactId == fidelityCardDto.ContactId);
                if (contactXpo == null)
                {
                    throw new Exception($"The contact with the specified contactId does not exist");
                }
            }
            else if (!string.IsNullOrEmpty(fidelityCardDto.ExternalId))
            {
                contactXpo = await unitOfWork.Query<Contacts>()
                .FirstOrDefaultAsync(x => x.ExternalCode == fidelityCardDto.ExternalId);

            }
            else if (!string.IsNullOrEmpty(fidelityCardDto.ContactEmail))
            {
                contactXpo = await unitOfWork.Query<Contacts>()
                .FirstOrDefaultAsync(x => x.Email == fidelityCardDto.ContactEmail);
            }


            // Looking the card up by barcode is what makes this an upsert. Two calls with the same
            // barcode update one row instead of creating two.
            FidelityCards fidelityCardXpo = await unitOfWork.Query<FidelityCards>()
                .FirstOrDefaultAsync(x => x.CardBarcode == fidelityCardDto.CardBarcode);

            if (fidelityCardXpo == null)
            {
                fidelityCardXpo = new FidelityCards(unitOfWork);
            }

            // Update the FidelityCard properties
            fidelityCardXpo.ActivationStoreId = storeXpo != null ? storeXpo : default;
            fidelityCardXpo.ActivationTime = fidelityCardDto.ActivationTime != DateTime.MinValue ? fidelityCardDto.ActivationTime : DateTime.MinValue;
            fidelityCardXpo.CardBarcode = fidelityCardDto.CardBarcode != null ? fidelityCardDto.CardBarcode : null;
            fidelityCardXpo.FidelityCardTypeId = fidelityCardTypeXpo != null ? fidelityCardTypeXpo : default;
            fidelityCardXpo.IsEnabled = fidelityCardDto.IsEnabled;
            // When no contact was resolved, this clears any existing contact link on the card.
            fidelityCardXpo.ContactId = contactXpo != null ? contactXpo : default;


            // Save changes to the database
            await unitOfWork.CommitChangesAsync();

            // The returned DTO is the caller's own object with FidelityCardId filled in, so any
            // other field the caller sent is echoed back unchanged.
            fidelityCardDto.FidelityCardId = fidelityCardXpo.ContactId != null ? fidelityCardXpo.ContactId?.ToString() : null;

            return fidelityCardDto;
        }


        /// <summary>
        /// Receipts are linked to a card through the contact's ContactId, not through the card
        /// itself. A card without a contact therefore has no transactions.
        /// </summary>
        public async Task<List<FidelityTransactionDto>> GetTransactionsForCardBarcodeAsync(string cardBarcode)
        {
            var fidelityCard = await unitOfWork.Query<FidelityCards>().FirstOrDefaultAsync(x => x.CardBarcode == cardBarcode);

            if (fidelityCard == null)
            {
                throw new Exception("No Fidelity Card found for the following barcode");
            }

            if (fidelityCard.ContactId == null)
            {
                return new List<FidelityTransactionDto>();
            }

            // Receipts are sorted by day, then by creation time. Only the first 1000 in that order
            // are returned, so for a very active card the newest receipts fall outside the result.
            return await unitOfWork.Query<Receipts>()
                .Where(x => x.FidelityCardId == fidelityCard.ContactId.ContactId)
                .OrderBy(x => x.Day)
                .ThenBy(x => x.CreateTime)
                .Take(1000)
                .Select(x => new FidelityTransactionDto(unitOfWork, x))
                .ToListAsync();
        }

        /// <summary>
        /// Creates a card with a generated barcode for a contact that has none yet. The contact,
        /// card type and store are all checked before the transaction starts, and a second card for
        /// the same contact is refused.
        /// </summary>
        public async Task<FidelityCardDto> CreateVirtualFidelityCardAsync(FidelityCardDto fidelityCardDto)
        {
            var contactXpo = await unitOfWork.Query<Contacts>()
                .FirstOrDefaultAsync(x => x.ContactId == fidelityCardDto.ContactId);

            if (contactXpo == null)
            {
                throw new Exception($"The Contact with ContactId '{fidelityCardDto.ContactId}' does not exist ");
            }

            var fidelityCardTypeXpo = await unitOfWork.Query<FidelityCardTypes>()
            .FirstOrDefaultAsync(x => x.FidelityCardTypeId == fidelityCardDto.FidelityCardTypeId);

            // Get the FidelityCardType pattern of the card barcode
            if (fidelityCardTypeXpo == null)
            {
                throw new Exception($"The FidelityCardType '{fidelityCardDto.FidelityCardTypeId}' does not exist ");
            }

            var storeXpo = await unitOfWork.Query<Stores>()
                .FirstOrDefaultAsync(x => x.StoreId == fidelityCardDto.ActivationStoreId);

            if (storeXpo == null)
            {
                throw new Exception($"The Store with StoreId '{fidelityCardDto.ActivationStoreId}' does not exist ");
            }

            var existingCardForTheContact = await unitOfWork.Query<FidelityCards>()
            .FirstOrDefaultAsync(fc => fc.ContactId.ContactId == fidelityCardDto.ContactId);

            if (existingCardForTheContact != null)
            {
                throw new Exception("The Contact already has a Fidelity Card");
            }

            // START TRANSACTION CODE.  Alternative version using a safer and reliable way to use a separated connection.
            // This is because there is no explicit or automatic support to transactions within a InstantFeedback
            var dataLayer = unitOfWork.Connection.GetType().GetProperty("ConnectionOptions",
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .GetValue(unitOfWork.Connection);

            // The connection string exposed by the main connection does not include the password.
            // The password is read from a non-public options property by reflection and appended,
            // so that the separate data layer can open its own connection.
            var password = dataLayer.GetType().GetProperty("Password",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(dataLayer);

            string basicConnectionString = unitOfWork.Connection.ConnectionString;
            string newConnectionString = $"{basicConnectionString};Password={password}";

            // The helper returns the objects it created alongside the data layer. The finally
            // block disposes them together with the temporary unit of work.
            IDataLayer simpleDataLayer = ProgressivesHelper.CreateSimpleDataLayer(out IDisposable[] disposables, newConnectionString);
            UnitOfWork tempUnitOfWork = new UnitOfWork(simpleDataLayer);

            try
            {
                await tempUnitOfWork.ExplicitBeginTransactionAsync();

                // The barcode is generated inside the open transaction, using the card type's
                // prefix on the "FidelityCards" counter. A rollback therefore also discards the
                // counter step.
                string newCardBarcode = ProgressivesHelper.GenerateNewCardBarcodeEAN13(tempUnitOfWork, "FidelityCards", fidelityCardTypeXpo.Prefix);

                // Create a new FidelityCard
                var fidelityCardToCreateXpo = new FidelityCards(tempUnitOfWork)
                {
                    ContactId = tempUnitOfWork.GetObjectByKey<Contacts>(unitOfWork.GetKeyValue(contactXpo)),
                    CardBarcode = newCardBarcode,
                    ActivationStoreId = tempUnitOfWork.GetObjectByKey<Stores>(unitOfWork.GetKeyValue(storeXpo)),
                    ActivationTime = DateTime.Now,
                    FidelityCardTypeId = tempUnitOfWork.GetObjectByKey<FidelityCardTypes>(unitOfWork.GetKeyValue(fidelityCardTypeXpo)),
                    IsEnabled = true
                };

                // CommitChangesAsync writes the pending objects within the explicit transaction.
                // Nothing is final until the explicit commit that follows.
                await tempUnitOfWork.CommitChangesAsync();

                await tempUnitOfWork.ExplicitCommitTransactionAsync();

                return new FidelityCardDto(unitOfWork, fidelityCardToCreateXpo);
            }
            catch (Exception)
            {
                await tempUnitOfWork.ExplicitRollbackTransactionAsync();
                // Any failure, including one during barcode generation or commit, is rolled back
                // and replaced by this generic message, so callers do not see the underlying
                // exception.
                throw new Exception("Transaction was cancelled");
            }
            finally
            {
                if (disposables != null)
                {
                    foreach (IDisposable item in disposables)
                    {
                        item.Dispose();
                    }
                }
                // The temporary unit of work is disposed after the returned DTO has been built
                // from its object.
                tempUnitOfWork?.Dispose();
            }
            // END TRANSACTION CODE

        }

        /// <summary>
        /// It redeems FidelityPoints to its equivalent VoucherValue from the FidelityRedemptionRules/FidelityRedemptionTypes
        /// It also generates a Transaction of type 'V' so the balance of the FidelityCreditCounter continuously recalculates to 
        /// reflect the lost of points
        /// It emits a new Voucher in VoucherMovements
        /// </summary>
        public async Task<TransactionResult> RedeemPointsToVoucherAsync(string cardBarcode, int fidelityPoints, int storeId)
        {
            var fidelityCardXpo = await unitOfWork.Query<FidelityCards>()
               .FirstOrDefaultAsync(x => x.CardBarcode == cardBarcode);

            if (fidelityCardXpo == null)
            {
                throw new Exception("The FidelityCard does not exist");
            }

            var storeXpo = await unitOfWork.Query<Stores>()
                .FirstOrDefaultAsync(x => x.StoreId == storeId);

            if (storeXpo == null)
            {
                throw new Exception("StoreId is invalid");
            }

            // The points check comes after the card and store lookups, so an unknown barcode is
            // reported before a non-positive amount.
            if (fidelityPoints <= 0)
            {
                throw new Exception("The FidelityPoints must be a positive number");
            }

            var voucherGenerator = fidelityCardXpo.FidelityCardTypeId.VoucherGeneratorId;

            if (voucherGenerator == null)
            {
                throw new Exception("Configuration Error. The IPOS system administrator should configure in FidelityCards.VoucherGeneratorId the type of voucher to issue when redeeming the points.");
            }

            // Redemption receipts and vouchers are recorded against the user named "Admin", who
            // acts as both cashier and creator.
            SecuritySystemUser systemUser = await unitOfWork.Query<SecuritySystemUser>().FirstOrDefaultAsync(x => x.UserName == "Admin");

            if (systemUser == null)
            {
                throw new Exception("Configuration Error. The IPOS system administrator should define a username 'Admin' in Ipos the Users list (db table SecuritySystemUser)");
            }

            if (fidelityCardXpo.ContactId == null)
            {
                throw new Exception("The FidelityCard has no linked contact");
            }

            // The balance is computed from receipts before redemption and is reported back later
            // as OldBalance.
            var availableBalance = GetAvailableBalance(fidelityCardXpo.ContactId.ContactId);

            if (availableBalance == null || availableBalance < fidelityPoints)
            {
                throw new Exception($"Insufficient Balance to redeem. Available Points Balance={availableBalance}");
            }

            var fidelityRedemptionRules = fidelityCardXpo.FidelityCardTypeId.FidelityRedemptionTypeId.FidelityRedemptionRulesCollection;

            // The requested points must equal a rule's RequiredPoints exactly. For example, with
            // rules of 100 and 200 points, a request for 150 is rejected instead of being rounded
            // down to 100.
            var redemptionStep = fidelityRedemptionRules
                .Select(x => new RedemptionStep { RequiredPoints = x.RequiredPoints, RedemptionValue = x.RedemptionValue })
                .FirstOrDefault(x => x.RequiredPoints == fidelityPoints);

            if (redemptionStep == null)
            {
                throw new Exception($"Cannot redeem {fidelityPoints} fidelity points. There is no redemption step for that amount.");
            }

            byte cashRegister = 0; // pinpad or any other device (used to be VOL DEVICE...)

            // START TRANSACTION CODE.  Alternative version using a safer and reliable way to use a separated connection.
            // This is because there is no explicit or automatic support to transactions within a InstantFeedback
            var dataLayer = unitOfWork.Connection.GetType().GetProperty("ConnectionOptions",
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .GetValue(unitOfWork.Connection);

            var password = dataLayer.GetType().GetProperty("Password",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(dataLayer);

            string basicConnectionString = unitOfWork.Connection.ConnectionString;
            string newConnectionString = $"{basicConnectionString};Password={password}";

            IDataLayer simpleDataLayer = ProgressivesHelper.CreateSimpleDataLayer(out IDisposable[] disposables, newConnectionString);
            UnitOfWork tempUnitOfWork = new UnitOfWork(simpleDataLayer);

            try
            {
                await tempUnitOfWork.ExplicitBeginTransactionAsync();

                // The 'V' receipt stores the redeemed points as UsedPoints with zero gained.
                // Because GetAvailableBalance subtracts UsedPoints, it lowers the contact's
                // balance.
                Receipts fidelityTransaction = new Receipts(unitOfWork)
                {
                    ReceiptId = Guid.NewGuid(),
                    StoreId = storeXpo,
                    Day = DateTime.Now,
                    ReceiptNumber = 0,   // It doesn't belong to a real POS receipt
                    ReceiptFiscalNumber = 0,  // It doesn't belong to a real POS receipt
                    TotalAmount = 0,
                    GainedPoints = 0,
                    UsedPoints = fidelityPoints,
                    FidelityCardId = fidelityCardXpo.ContactId.ContactId,
                    CashierUserId = systemUser,
                    CreateTime = DateTime.Now,
                    ReceiptType = 'V',
                    Notes = "FIDELITY RED."
                };

                // Generate the XPO new voucher entity to persist
                string prefix = voucherGenerator.Prefix ?? "05";  // This prefix makes sense a Voucher
                // The voucher code goes through the same EAN-13 generator as card barcodes, on
                // the "Voucher" counter that every voucher shares; the "05" prefix is used only
                // when the generator has none.
                string voucherCode = ProgressivesHelper.GenerateNewCardBarcodeEAN13(tempUnitOfWork, "Voucher", prefix);

                // The voucher's value is the matched rule's RedemptionValue, and its currency
                // comes from the store's company country.
                Vouchers newVoucher = new Vouchers(unitOfWork)
                {
                    VoucherGeneratorId = voucherGenerator,
                    StoreId = storeXpo,
                    CashRegister = cashRegister,
                    VoucherNumber = 1,
                    DiscountValue = redemptionStep.RedemptionValue,
                    DiscountPercentage = 0,
                    CurrencyId = storeXpo.CompanyId.CountryId.CurrencyId,
                    ContactId = fidelityCardXpo.ContactId.ContactId,    // Additionally contact the Voucher to the ContactId
                    VoucherCode = voucherCode,
                    CreateTime = DateTime.Now,
                    CreateUserId = systemUser,
                    ActivationTime = DateTime.Now
                };

                // Obtain the VoucherValidityDay (Number of days of validity to add to the voucher)
                if (voucherGenerator.ValidityStartDate == null)
                {
                    newVoucher.ValidityStartDate = DateTime.Now;
                    newVoucher.ExpireDate = DateTime.Now.AddDays(voucherGenerator.ValidityDays ?? 30);
                }
                else
                {
                    newVoucher.ValidityStartDate = voucherGenerator.ValidityStartDate.Value;
                    newVoucher.ExpireDate = voucherGenerator.ValidityStartDate.Value.AddDays(voucherGenerator.ValidityDays ?? 30);
                }

                // The movement ties the voucher to the redemption receipt by copying its id, day,
                // number and creation time, with the voucher value as the amount.
                var voucherMovementXpo = new VoucherMovements(unitOfWork)
                {
                    VoucherCode = newVoucher.VoucherCode,
                    StoreId = storeXpo,
                    CashRegister = cashRegister,
                    MovementNumber = 0,
                    ReceiptId = fidelityTransaction.ReceiptId,
                    ReceiptDay = fidelityTransaction.Day,
                    ReceiptNumber = fidelityTransaction.ReceiptNumber,
                    MovementTime = fidelityTransaction.CreateTime,
                    Value = newVoucher.DiscountValue
                };

                await unitOfWork.CommitChangesAsync();
                await tempUnitOfWork.ExplicitCommitTransactionAsync();

                var result = new TransactionResult
                {
                    FidelityTransactionId = fidelityTransaction.ReceiptId,
                    GeneratedVoucherCode = voucherCode,
                    OldBalance = availableBalance,
                    NewBalance = GetAvailableBalance(fidelityCardXpo.ContactId.ContactId)
                };

                return result;
            }
            catch (Exception)
            {
                await tempUnitOfWork.ExplicitRollbackTransactionAsync();
                // Unlike card creation, the original exception is rethrown after the rollback.
                throw;
            }
            finally
            {
                if (disposables != null)
                {
                    foreach (IDisposable item in disposables)
                    {
                        item.Dispose();
                    }
                }
                tempUnitOfWork?.Dispose();
            }
            // END TRANSACTION CODE
        }

        /// <summary>
        /// Each receipt contributes its GainedPoints times TransactionSign, minus its UsedPoints,
        /// with missing points counted as zero. For example, gained 100 at sign 1, gained 20 at
        /// sign -1 and used 50 gives 100 - 20 - 50 = 30.
        /// </summary>
        private int? GetAvailableBalance(Guid fidelityCardId)
        {
            var query = unitOfWork.Query<Receipts>()
                .Where(r => r.FidelityCardId == fidelityCardId)
                .Sum(r => (r.GainedPoints ?? 0) * r.TransactionSign - (r.UsedPoints ?? 0));

            return query;
        }

    }
}
