/*
 * Reads and writes vouchers through DevExpress XPO. Lookups by code, or by expiry range and store,
 * map stored entities to VoucherDto. CreateUpdateAsync resolves the generator, store, promotion
 * and currency codes, then inserts or updates a voucher. A second CreateVoucher overload issues a
 * new voucher for a contact from code. New codes come from ProgressivesHelper through a second
 * unit of work, numbers are the highest existing number plus one, and each new voucher gets an
 * opening movement for its discount value.
 */
using ZalleVel.MELRATRA;
using DevExpress.Xpo;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using System.Reflection;
using DevExpress.Xpo.DB;

namespace SydaBex.Services
{
    /// <summary>
    /// Every query and every new entity goes through the unit of work passed to the constructor;
    /// writes become permanent only when that unit of work is committed.
    /// </summary>
    public class VoucherService : BaseService, ICruService<VoucherDto, string, DateStoreListFilter>
    {
        public VoucherService(UnitOfWork unitOfWork) : base(unitOfWork)
        {

        }

        /// <summary>
        /// Looks up the voucher by VoucherCode and throws when none matches, instead of returning
        /// null.
        /// </summary>
        public async Task<VoucherDto> GetAsync(string id)
        {
            var voucherXpo = await unitOfWork.Query<Vouchers>().FirstOrDefaultAsync(x => x.VoucherCode == id);

            if (voucherXpo == null) throw new Exception("Currency Id not found");

            return MapXpoToDto(voucherXpo);
        }
        /// <summary>
        /// Filters are applied only when set: FromDate and ToDate bound ExpireDate inclusively, and
        /// SourceStoreCode must equal the voucher's store code. With an empty filter, every voucher
        /// is returned.
        /// </summary>
        public async Task<List<VoucherDto>> GetListAsync(DateStoreListFilter filter)
        {
            var query = unitOfWork.Query<Vouchers>().AsQueryable();

            if (filter.FromDate.HasValue)
                query = query.Where(x => x.ExpireDate >= filter.FromDate.Value);
            if (filter.ToDate.HasValue)
                query = query.Where(x => x.ExpireDate <= filter.ToDate.Value);

            if (!string.IsNullOrEmpty(filter.SourceStoreCode)) query = query.Where(x => x.StoreId.Code == filter.SourceStoreCode);

            var records = await query.ToListAsync();

            return records.Select(x => MapXpoToDto(x)).ToList();
        }

        /// <summary>
        /// Generator, store and currency are read without a null check, while the promotion may be
        /// absent, which gives a null PromotionCode.
        /// </summary>
        private VoucherDto MapXpoToDto(Vouchers voucherXpo)
        {
            return new VoucherDto
            {
                VoucherCode = voucherXpo.VoucherCode,
                VoucherNumber = voucherXpo.VoucherNumber,
                VoucherGeneratorCode = voucherXpo.VoucherGeneratorId.Code,
                PromotionCode = voucherXpo.PromotionId?.Code,
                StoreCode = voucherXpo.StoreId.Code,

                CashRegister = voucherXpo.CashRegister,
                DiscountValue = voucherXpo.DiscountValue,
                DiscountPercentage = voucherXpo.DiscountPercentage,
                CurrencyId = voucherXpo.CurrencyId.CurrencyId,
                CreateTime = voucherXpo.CreateTime,
                ExpireDate = voucherXpo.ExpireDate,

                ValidityStartDate = voucherXpo.ValidityStartDate,
                ActivationTime = voucherXpo.ActivationTime,
                DisableTime = voucherXpo.DisableTime,
                ContactId = voucherXpo.ContactId,
            };
        }

        /// <summary>
        /// The four codes are resolved first, in this order, and the first one that matches nothing
        /// throws before anything is created or changed; a PromotionCode that matches no promotion
        /// therefore also throws.
        /// </summary>
        public async Task<VoucherDto> CreateUpdateAsync(VoucherDto voucherDto)
        {
            VoucherGenerators voucherGeneratorXpo = await GetVoucherGenerator(voucherDto.VoucherGeneratorCode);
            Stores storeXpo = await GetStore(voucherDto.StoreCode);
            Promotions promotionXpo = await GetPromotion(voucherDto.PromotionCode);
            Currencies currencyXpo = await GetCurrency(voucherDto.CurrencyId);

            return await CreateVoucher(voucherDto, voucherGeneratorXpo, promotionXpo, currencyXpo, storeXpo);
        }

        // Helper method to get voucher generator
        private async Task<VoucherGenerators> GetVoucherGenerator(string code)
        {
            var voucherGeneratorXpo = await unitOfWork.Query<VoucherGenerators>()
                .FirstOrDefaultAsync(x => x.Code == code);

            if (voucherGeneratorXpo == null)
                throw new Exception("Voucher Generator not found");

            return voucherGeneratorXpo;
        }

        // Helper method to get store
        private async Task<Stores> GetStore(string code)
        {
            var storeXpo = await unitOfWork.Query<Stores>()
                .FirstOrDefaultAsync(x => x.Code == code);

            if (storeXpo == null)
                throw new Exception("Store Code not found");

            return storeXpo;
        }

        // Helper method to get promotion
        private async Task<Promotions> GetPromotion(string code)
        {
            var promotionXpo = await unitOfWork.Query<Promotions>()
                .FirstOrDefaultAsync(x => x.Code == code);

            if (promotionXpo == null)
                throw new Exception("Promotion Code not found");

            return promotionXpo;
        }

        // Helper method to get currency
        private async Task<Currencies> GetCurrency(string currencyId)
        {
            var currencyXpo = await unitOfWork.Query<Currencies>()
                .FirstOrDefaultAsync(x => x.CurrencyId == currencyId);

            if (currencyXpo == null)
                throw new Exception("Currency Id not found");

            return currencyXpo;
        }

        // Helper method to create voucher
        private async Task<VoucherDto> CreateVoucher(VoucherDto voucherDto, VoucherGenerators voucherGeneratorXpo, Promotions promotionXpo, Currencies currencyXpo, Stores storeXpo)
        {
            try
            {
                using UnitOfWork transactionUnitOfWork = new UnitOfWork(unitOfWork.DataLayer);

                // The code and next number are computed before the lookup, on updates too;
                // MapVoucherDetails applies them only to a voucher that has no code yet.
                string voucherCode = GenerateVoucherCode(transactionUnitOfWork, voucherGeneratorXpo.Prefix);
                int lastVoucherNumber = GetLastVoucherNumber();
                // Null when no user named admin exists; the result is stored as the creator either
                // way.
                SecuritySystemUser createUserId = GetAdminUser();

                // A matching code is loaded and updated; it keeps its code, number and opening
                // movement, as only a new voucher has no code yet.
                var voucherXpo = await unitOfWork.Query<Vouchers>()
                .FirstOrDefaultAsync(x => x.VoucherCode == voucherDto.VoucherCode) ?? new Vouchers(unitOfWork);
                // Must be read before MapVoucherDetails fills in VoucherCode, otherwise a new
                // voucher would look already stored and get no movement.
                bool isNewVoucher = voucherXpo.VoucherCode == null;

                // Map properties to XPO entity
                MapVoucherDetails(voucherXpo, voucherDto, storeXpo, voucherGeneratorXpo, promotionXpo, currencyXpo, voucherCode, lastVoucherNumber, createUserId);


                // Generate voucher movement
                if (isNewVoucher)
                    GenerateVoucherMovements(voucherXpo, unitOfWork, voucherDto.DiscountValue);

                // The second unit of work holds the progressive; the voucher and movement belong
                // to the injected unit of work, committed after it.
                await transactionUnitOfWork.CommitChangesAsync();
                await unitOfWork.CommitChangesAsync();

                // Returns the saved voucher, with its code and number.
                return MapXpoToDto(voucherXpo);
            }
            catch (Exception ex)
            {
                // The original exception, stack included, becomes the message text of a new plain
                // Exception, so callers can no longer catch it by its specific type.
                throw new Exception(ex.ToString());
            }
        }

        // Helper method to generate voucher code
        private string GenerateVoucherCode(UnitOfWork transactionUnitOfWork, string prefix)
        {
            // Builds an EAN-13 barcode from the "Voucher" progressive and the generator's prefix.
            return ProgressivesHelper.GenerateNewCardBarcodeEAN13(transactionUnitOfWork, "Voucher", prefix);
        }

        // Helper method to get the last voucher number
        private int GetLastVoucherNumber()
        {
            // Max over all vouchers, not per store or generator; 0 when there is none yet.
            return unitOfWork.Query<Vouchers>().Max(x => (int?)x.VoucherNumber) ?? 0;
        }

        // Helper method to get admin user
        private SecuritySystemUser GetAdminUser()
        {
            // Returns null when no such user exists.
            return unitOfWork.Query<SecuritySystemUser>().FirstOrDefault(x => x.UserName == "admin");
        }

        // Helper method to map voucher details
        private void MapVoucherDetails(Vouchers voucherXpo, VoucherDto voucherDto, Stores storeXpo, VoucherGenerators voucherGeneratorXpo, Promotions promotionXpo, Currencies currencyXpo, string voucherCode, int lastVoucherNumber, SecuritySystemUser createUserId)
        {
            voucherXpo.StoreId = storeXpo;
            // A stored voucher keeps its code and number.
            if (voucherXpo.VoucherCode == null)
            {
                voucherXpo.VoucherCode = voucherCode;
                voucherXpo.VoucherNumber = lastVoucherNumber + 1;
            }
            // The remaining fields are overwritten from the DTO on create and update alike.
            voucherXpo.VoucherGeneratorId = voucherGeneratorXpo;
            voucherXpo.PromotionId = promotionXpo;
            voucherXpo.CurrencyId = currencyXpo;
            // A missing CreateTime becomes the current local time, also when updating a stored
            // voucher.
            voucherXpo.CreateTime = voucherDto.CreateTime ?? DateTime.Now;
            voucherXpo.ContactId = voucherDto.ContactId;
            voucherXpo.DisableTime = voucherDto.DisableTime;
            voucherXpo.ActivationTime = voucherDto.ActivationTime;
            voucherXpo.ExpireDate = voucherDto.ExpireDate;
            // A null ValidityStartDate throws InvalidOperationException here, which CreateVoucher
            // then rewraps.
            voucherXpo.ValidityStartDate = voucherDto.ValidityStartDate!.Value;
            voucherXpo.CreateUserId = createUserId;
            voucherXpo.DiscountValue = voucherDto.DiscountValue;
        }

        /// <summary>
        /// Issues a new voucher for a contact from the generator with the given id. A separate data
        /// layer is built from the current connection string plus the password read by reflection
        /// from the connection's non-public ConnectionOptions, so the code progressive runs in its
        /// own explicit transaction. The voucher and its opening movement are created in the
        /// injected unit of work and are left uncommitted by this method. The extra data layer's
        /// disposables are released in the finally block, whether the call succeeds or fails.
        /// </summary>
        public async Task<Vouchers> CreateVoucher(decimal discoutValue, Currencies currencyXpo, Contacts contactXpo, Stores storeXpo, int voucherGeneratorId)
        {
            IDisposable[] disposableObjects = null;
            try
            {
                var propertyInfo = unitOfWork.Connection.GetType().GetProperty("ConnectionOptions", BindingFlags.Instance | BindingFlags.NonPublic);
                var connectionOptions = propertyInfo.GetValue(unitOfWork.Connection);

                var passwordProperty = connectionOptions.GetType().GetProperty("Password", BindingFlags.Instance | BindingFlags.NonPublic);
                string passwordValue = (string)passwordProperty.GetValue(connectionOptions);

                var pass = unitOfWork.Connection.ConnectionString + ";" + "Password=" + passwordValue;

                IDataLayer dataLayer = ProgressivesHelper.CreateSimpleDataLayer(out disposableObjects, pass);
                using UnitOfWork transactionUnitOfWork = new UnitOfWork(dataLayer);

                // The explicit transaction covers only the work done in transactionUnitOfWork,
                // which is drawing the code progressive.
                transactionUnitOfWork.ExplicitBeginTransaction();

                // A generator id that matches none yields null, and GenerateVoucher then fails on
                // its Prefix; the generator's ValidityDays must also have a value.
                var voucherGeneratorsXpo = await unitOfWork.Query<VoucherGenerators>().FirstOrDefaultAsync(x => x.VoucherGeneratorId == voucherGeneratorId);
                // Looks up the user named Admin; if none exists, null is passed on as the creator.
                SecuritySystemUser adminUserXpo = await unitOfWork.Query<SecuritySystemUser>().FirstOrDefaultAsync(x => x.UserName == "Admin");
                Vouchers voucherXpo = await GenerateVoucher(discoutValue, transactionUnitOfWork, voucherGeneratorsXpo, currencyXpo, adminUserXpo, contactXpo, storeXpo);
                GenerateVoucherMovements(voucherXpo, unitOfWork, voucherXpo.DiscountValue);

                transactionUnitOfWork.ExplicitCommitTransaction();

                return voucherXpo;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }
            finally
            {
                // disposableObjects is still null if the failure happens before the data layer is
                // created, hence the check.
                if (disposableObjects != null)
                    Array.ForEach(disposableObjects, (o) => o.Dispose());
            }
        }

        /// <summary>
        /// Builds the voucher entity without saving it. The code is drawn through
        /// transactionUnitOfWork and the number through the injected unit of work; activation is
        /// now, validity starts today, and expiry is now plus the generator's ValidityDays. For
        /// example, ValidityDays 30 at 10:00 gives an expiry 30 days later at 10:00.
        /// </summary>
        public async Task<Vouchers> GenerateVoucher(decimal discountValue, UnitOfWork transactionUnitOfWork, VoucherGenerators voucherGeneratorsXpo, Currencies currencyPaymentXpo, SecuritySystemUser adminUserXpo, Contacts contactXpo, Stores storeXpo)
        {
            string voucherCode = ProgressivesHelper.GenerateNewCardBarcodeEAN13(transactionUnitOfWork, "Voucher", voucherGeneratorsXpo.Prefix);
            // Read through the injected unit of work; the new voucher is this maximum plus one
            // (1 when there is none yet).
            int maxNumber = await unitOfWork.Query<Vouchers>().MaxAsync(x => (int?)x.VoucherNumber) ?? 0;

            // The entity belongs to the injected unit of work, not transactionUnitOfWork, so it is
            // saved only when the injected one commits.
            Vouchers voucherXpo = new Vouchers(unitOfWork)
            {
                VoucherCode = voucherCode,
                VoucherGeneratorId = voucherGeneratorsXpo,
                DiscountValue = discountValue,
                DiscountPercentage = 0,
                ActivationTime = DateTime.Now,
                ExpireDate = DateTime.Now.AddDays((double)voucherGeneratorsXpo.ValidityDays.Value),
                ContactId = contactXpo.ContactId,
                CurrencyId = currencyPaymentXpo,
                CreateUserId = adminUserXpo,
                StoreId = storeXpo,
                CashRegister = 0,
                VoucherNumber = maxNumber + 1,
                CreateTime = DateTime.Now,
                ValidityStartDate = DateTime.Now.Date
            };
            return voucherXpo;
        }

        /// <summary>
        /// Creates the opening movement in the given unit of work, copying the voucher's code and
        /// store, with movement number 0, receipt number 1, no receipt and the amount as Value;
        /// nothing is saved here. VoucherCode and StoreId must already be set on the voucher.
        /// </summary>
        public VoucherMovements GenerateVoucherMovements(Vouchers voucherXpo, UnitOfWork unitOfWork, decimal amount)
        {
            VoucherMovements voucherMovementsXpo = new VoucherMovements(unitOfWork)
            {
                VoucherCode = voucherXpo.VoucherCode,
                StoreId = voucherXpo.StoreId,
                CashRegister = 0,
                MovementNumber = 0,
                ReceiptDay = DateTime.Now.Date,
                ReceiptNumber = 1,
                MovementTime = DateTime.Now,
                Value = amount,
                ReceiptId = null
            };

            return voucherMovementsXpo;
        }

        /// <summary>
        /// Returns null both when the contact does not exist and when any exception occurs, and an
        /// empty list when the contact has no vouchers, so callers cannot tell an error from a
        /// missing contact.
        /// </summary>
        public async Task<List<VoucherDto>> GetVouchersForContactAsync(Guid contactId)
        {
            try
            {
                if (await unitOfWork.Query<Contacts>().FirstOrDefaultAsync(x => x.ContactId == contactId) == null)
                    return null;

                // Each result is built with VoucherDto's unitOfWork-based constructor rather than
                // MapXpoToDto.
                return await unitOfWork.Query<Vouchers>().Where(v => v.ContactId == contactId).Select(i => new VoucherDto(unitOfWork, i)).ToListAsync();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
