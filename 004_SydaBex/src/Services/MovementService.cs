/*
 * Creates, updates and reads stock movements, turning the codes in a MovementDto into the related
 * store, barcode, cause, VAT and currency records before saving. CreateUpdateAsync first checks
 * that required fields are present. It then resolves each reference, throwing an AppException with
 * an error code for any that cannot be found. Only after that does it find or create the Movements
 * row and commit it through the shared UnitOfWork. Stores are searched in a collection built once
 * per service instance, while the other references are queried on each call. Reads map Movements
 * rows back to DTOs, either one by MovementId or a list filtered by modification time.
 */
using ZalleVel.MELRATRA;
using SydaBex.Common;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using DevExpress.Xpo;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace SydaBex.Services
{
    public class MovementService : BaseService, ICruService<MovementDto, Guid, DateListFilter>
    {
        /// <summary>
        /// Holds the stores bound to the injected UnitOfWork; store codes are matched against it in
        /// memory with LINQ rather than by a database query.
        /// </summary>
        private XPCollection<Stores> storesXpo;

        public MovementService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
            storesXpo = new XPCollection<Stores>(unitOfWork);
        }

        public async Task<MovementDto> CreateUpdateAsync(MovementDto movementDto)
        {
            // validate
            if (movementDto == null)
            {
                throw new ArgumentException("MovementDto cannot be null");
            }

            // Validation runs before any lookup, so a DTO with an empty Barcode never reaches the
            // barcode query, and styleBarcodeXpo is always set by the time it is read below.
            ValidateMovementDto(movementDto);

            var storeXpo = storesXpo.FirstOrDefault(x => x.Code == movementDto.StoreCode);
            if (storeXpo == null)
            {
                throw new AppException("ERR_ORD_STORECODE_NOTFOUND", $"Orders.StoreCode {movementDto.StoreCode} not found in IPOS!");
            }

            // CreateStoreCode is optional. Only null skips the lookup; an empty string is looked
            // up like any other code.
            Stores createStoreXpo = null;
            if (movementDto.CreateStoreCode != null)
            {
                createStoreXpo = storesXpo.FirstOrDefault(x => x.Code == movementDto.CreateStoreCode);
                if (createStoreXpo == null)
                {
                    throw new AppException("ERR_ORD_STORECODE_NOTFOUND", $"Orders.CreateStoreCode {movementDto.CreateStoreCode} not found in IPOS!");
                }
            }

            Stores relatedStoreXpo = null;
            if (!string.IsNullOrEmpty(movementDto.RelatedStoreCode))
            {
                relatedStoreXpo = storesXpo.FirstOrDefault(x => x.Code == movementDto.RelatedStoreCode);
                if (relatedStoreXpo == null)
                {
                    throw new AppException("ERR_ORD_STORECODE_NOTFOUND", $"Orders.RelatedStoreCode {movementDto.RelatedStoreCode} not found in IPOS!");
                }
            }

            StyleBarcodes? styleBarcodeXpo = null;
            if (!string.IsNullOrEmpty(movementDto.Barcode))
            {
                // Only enabled barcodes count; a disabled one fails the same way as an unknown
                // one.
                styleBarcodeXpo = await unitOfWork.Query<StyleBarcodes>().FirstOrDefaultAsync(x => x.Barcode == movementDto.Barcode && x.IsEnabled);
                if (styleBarcodeXpo == null)
                {
                    throw new AppException("ERR_ORD_BARCODE_NOTFOUND", $"movementDto.Barcode: '{movementDto.Barcode}' not found in IPOS!");
                }
            }

            // it's not being used for now
            if (!string.IsNullOrEmpty(movementDto.WarehouseTypeCode))
            {
                var wareHouseType = await unitOfWork.Query<WarehouseTypes>().FirstOrDefaultAsync(x => x.Code == movementDto.WarehouseTypeCode);
                if (wareHouseType == null)
                {
                    throw new AppException("ERR_ORD_WAREHOUSE_NOTFOUND", $"movementDto.WarehouseTypeCode: '{movementDto.WarehouseTypeCode}' not found in IPOS!");
                }
            }

            // The numeric CauseId is tried first, and only when it finds nothing is CauseCode
            // matched against ExternalCode.
            var causeXpo = await unitOfWork.Query<Causes>().FirstOrDefaultAsync(x => x.CauseId == movementDto.CauseId)
                ?? await unitOfWork.Query<Causes>().FirstOrDefaultAsync(x => x.ExternalCode == movementDto.CauseCode);// external code makes it more secure but not mandatory

            if (causeXpo == null)
            {
                throw new AppException("ERR_ORD_CAUSE_NOTFOUND", $"Either movementDto.CauseExternalCode {movementDto.CauseCode} or movementDto.CauseId {movementDto.CauseId} not found in IPOS!");
            }

            Vats? vatXpo = null;
            if (!String.IsNullOrEmpty(movementDto.VatCode) || !string.IsNullOrEmpty(movementDto.VatCode))
            {
                // VatCode is matched against the VAT record's ExternalCode; with no VatCode, the
                // movement is saved without a VAT reference.
                vatXpo = await unitOfWork.Query<Vats>().FirstOrDefaultAsync(x => x.ExternalCode == movementDto.VatCode);
                if (vatXpo == null)
                {
                    throw new AppException("ERR_ORD_VAT_NOTFOUND", $"Either movementDto.VatCode {movementDto.VatCode} or movementDto.VatRate {movementDto.VatRate} not found in IPOS!");
                }
            }

            Currencies currencyXpo;
            if (!String.IsNullOrEmpty(movementDto.CurrencyCode))
            {
                currencyXpo = await unitOfWork.Query<Currencies>().FirstOrDefaultAsync(x => x.CurrencyId == movementDto.CurrencyCode);
                if (currencyXpo == null)
                {
                    throw new AppException("ERR_ORD_CURRENCY_NOTFOUND", $"Orders.CurrencyId {movementDto.CurrencyCode} not found in IPOS!");
                }
            }
            else
            {
                // Without a currency code, the movement takes the currency of the store's country.
                currencyXpo = storeXpo.CountryId.CurrencyId;
            }

            Movements? movementXpo;

            // An explicit MovementId wins. Otherwise ExternalId is matched against Notes, where it
            // is written below, together with the day of CreateTime against MovementDate, so that
            // resending the same movement finds the earlier row and updates it.
            if (movementDto.MovementId != null)
            {
                movementXpo = await unitOfWork.Query<Movements>().FirstOrDefaultAsync(x => x.MovementId == movementDto.MovementId);
            }
            else if (!string.IsNullOrEmpty(movementDto.ExternalId))
            {
                movementXpo = await unitOfWork.Query<Movements>().FirstOrDefaultAsync(x => x.Notes == movementDto.ExternalId && x.MovementDate == movementDto.CreateTime.Date);
            }
            else
            {
                throw new AppException("ERR_MOVEMENT_KEY", "Either movementDto.ExternalId or movementDto.MovementId are mandatory");
            }

            // A new row gets a fresh Guid, MovementNumber 0 and CashRegister 1; these are set only
            // on insert, so an update keeps the stored values.
            if (movementXpo == null)
            {
                movementXpo = new Movements(unitOfWork);
                movementXpo.SystemTime = movementDto.CreateTime;
                movementXpo.MovementId = Guid.NewGuid();
                movementXpo.MovementNumber = 0;
                movementXpo.CashRegister = 1;
            }

            movementXpo.MovementTime = movementDto.CreateTime;
            movementXpo.Year = (short)movementDto.CreateTime.Year;
            movementXpo.StoreId = storeXpo;
            movementXpo.CreateStoreId = createStoreXpo;
            movementXpo.CauseId = causeXpo;
            movementXpo.Barcode = movementDto.Barcode;
            // styleBarcodeXpo is non-null here because ValidateMovementDto requires a Barcode and
            // the lookup above throws when that barcode is not found.
            movementXpo.StyleId = styleBarcodeXpo.StyleId;
            movementXpo.Quantity = movementDto.Quantity;
            // Notes carries the ExternalId, which the ExternalId lookup above searches on.
            movementXpo.Notes = movementDto.ExternalId;
            movementXpo.DocumentNumber = movementDto.DocumentNumber;
            movementXpo.DocumentDate = movementDto.DocumentDate;
            movementXpo.RelatedStoreId = relatedStoreXpo;
            movementXpo.NetUnitValueVatIncluded = movementDto.NetUnitValueVatIncluded;
            movementXpo.NetUnitValueVatExcluded = movementDto.NetUnitValueVatExcluded;
            movementXpo.VatId = vatXpo;
            movementXpo.CurrencyId = currencyXpo;

            // --- not mandatory but makes it more understandable
            movementXpo.CSO = 'O';
            movementXpo.SystemTime = DateTime.Now;
            movementXpo.IsConnectedToRegister = false;

            // Commits the whole injected UnitOfWork, then returns the caller's DTO unchanged; the
            // generated MovementId is not copied back into it.
            await unitOfWork.CommitChangesAsync();
            return movementDto;
        }

        public async Task<MovementDto> GetAsync(Guid id)
        {
            // An unknown id throws a plain Exception rather than an AppException with an error
            // code.
            var movementXpo = await unitOfWork.Query<Movements>().FirstOrDefaultAsync(x => x.MovementId == id);
            if (movementXpo == null)
            {
                throw new Exception("The movement with the specified Id was not found");
            }

            return MapXpoToDto(movementXpo);
        }

        /// <summary>
        /// CreateTime is read from MovementDate. A missing create store or receipt becomes an empty
        /// string or Guid.Empty rather than null, and MovementId, ExternalId and currency are not
        /// filled in.
        /// </summary>
        private MovementDto MapXpoToDto(Movements movement)
        {
            return new MovementDto
            {
                CreateTime = movement.MovementDate,
                StoreCode = movement.StoreId.Code,
                CauseCode = movement.CauseId.ExternalCode,
                Barcode = movement.Barcode,
                Quantity = movement.Quantity,
                DocumentDate = movement.DocumentDate,
                DocumentNumber = movement.DocumentNumber,
                NetUnitValueVatExcluded = movement.NetUnitValueVatExcluded,
                NetUnitValueVatIncluded = movement.NetUnitValueVatIncluded,
                VatRate = (decimal)movement.VatRate,
                CreateStoreCode = movement.CreateStoreId != null ? movement.CreateStoreId.Code : "",
                ReceiptId = movement.ReceiptId != null ? movement.ReceiptId.ReceiptId : Guid.Empty
            };
        }

        public async Task<List<MovementDto>> GetListAsync(DateListFilter input)
        {
            // Both bounds are optional and inclusive on ModifyTime, so a row modified exactly at
            // ToDate is returned; with neither bound, every movement is returned, oldest change
            // first.
            var query = unitOfWork.Query<Movements>().AsQueryable();

            if (input.FromDate != null)
            {
                query = query.Where(x => x.ModifyTime >= input.FromDate);
            }

            if (input.ToDate != null)
            {
                query = query.Where(x => x.ModifyTime <= input.ToDate);
            }

            var movementsXpo = await query.OrderBy(x => x.ModifyTime).ToListAsync();

            return movementsXpo.ConvertAll(x => MapXpoToDto(x));
        }

        /// <summary>
        /// Checks presence only: a store code, a barcode, a CreateTime other than
        /// DateTime.MinValue, a non-zero Quantity (negative values pass), and either CauseCode or a
        /// non-zero CauseId. Whether the codes exist is checked later in CreateUpdateAsync.
        /// </summary>
        private void ValidateMovementDto(MovementDto movementDto)
        {
            if (string.IsNullOrEmpty(movementDto.StoreCode))
            {
                throw new AppException("ERR_MOV_CODE_MANDATORY", "movementDto.StoreCode is mandatory");
            }


            if (string.IsNullOrEmpty(movementDto.Barcode))
            {
                throw new AppException("ERR_MOV_BARCODE_MANDATORY", "movementDto.Barcode is mandatory");
            }

            if (movementDto.CreateTime == default(DateTime))
            {
                throw new AppException("ERR_ORD_CODE_MANDATORY", "movementDto.MovementDate is mandatory");
            }

            if (movementDto.Quantity == decimal.Zero)
            {
                throw new AppException("ERR_ORD_CODE_MANDATORY", "movementDto.Quantity is mandatory");
            }

            if (string.IsNullOrEmpty(movementDto.CauseCode) && movementDto.CauseId == 0)
            {
                throw new AppException("ERR_ORD_CODE_MANDATORY", "Either movementDto.CauseCode or movementDto.CauseId is mandatory");
            }
        }
    }
}
