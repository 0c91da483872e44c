/*
 * Reads store day closures through the inherited unitOfWork and turns each one into a
 * StoreDayClosureDto that nests its VAT lines, money movements and receipts. GetAsync loads a
 * single closure by its Guid, and GetListAsync narrows the whole set by dates and store code. Both
 * pass each persisted object to MapXpoToDto. The mapper walks the closure's collections and runs
 * further queries for receipts, receipt rows, barcodes and row discounts, then works out the open
 * time. Because of this, mapping a list costs several queries per closure and per receipt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection.PortableExecutable;
using System.Threading.Tasks;
using DevExpress.Data.IO;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Controllers;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Utils;

namespace SydaBex.Services
{
    /// <summary>
    /// Offers reads only: the key is the closure's Guid, and list requests are narrowed by a
    /// DateStoreListFilter.
    /// </summary>
    public class StoreDayClosureService : BaseService, IReadOnlyService<StoreDayClosureDto, Guid, DateStoreListFilter>
    {

        public StoreDayClosureService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }



        public async Task<StoreDayClosureDto> GetAsync(Guid id)
        {
            // FirstOrDefaultAsync yields null when no closure has this id, and that case is turned
            // into a plain Exception rather than a null result.
            var sdc = await unitOfWork.Query<StoreDayCloses>().FirstOrDefaultAsync(x => x.StoreDayCloseId == id);

            if (sdc == null)
            {
                throw new Exception($"StoreDayClose not found for this id {id}");
            }

            return MapXpoToDto(sdc);
        }

        public async Task<List<StoreDayClosureDto>> GetListAsync(DateStoreListFilter filter)
        {
            // The optional filters are chained, so a closure must pass every one that is set, and
            // an empty filter returns every closure.
            var queryable = unitOfWork.Query<StoreDayCloses>().AsQueryable();

            if (filter.FromDate.HasValue)
            {
                // A closure passes if either timestamp is strictly after FromDate. With FromDate
                // 10:00, ReceivedTime 09:00 and CertifyTime 11:00, it is kept. If both are exactly
                // 10:00, it is dropped.
                queryable = queryable.Where(x => (x.ReceivedTime > filter.FromDate) || (x.CertifyTime > filter.FromDate));
            }
            if (filter.ToDate.HasValue)
            {
                // This mirrors the FromDate test: either timestamp strictly before ToDate is
                // enough. So a closure can pass both date tests through different timestamps.
                queryable = queryable.Where(x => (x.ReceivedTime < filter.ToDate) || (x.CertifyTime < filter.ToDate));
            }
            if (!string.IsNullOrEmpty(filter.SourceStoreCode))
            {
                // Matches the closure's store code exactly; a null or empty SourceStoreCode skips
                // this test.
                queryable = queryable.Where(x => x.StoreId.Code == filter.SourceStoreCode);
            }

            // The query runs here, and mapping then happens in memory, one closure at a time.
            var list = await queryable.ToListAsync();

            return list.Select(MapXpoToDto).ToList();
        }


        /// <summary>
        /// Builds the full DTO for one closure. Most fields are copied directly, while receipts,
        /// rows, barcodes and discounts come from extra queries. OpenTime is derived last, from the
        /// receipts that have been mapped.
        /// </summary>
        private StoreDayClosureDto MapXpoToDto(StoreDayCloses sdc)
        {
            var dto = new StoreDayClosureDto()
            {
                StoreDayCloseId = sdc.StoreDayCloseId,
                StoreId = sdc.StoreId.StoreId,
                StoreCode = sdc.StoreId.Code,
                CashRegister = sdc.CashRegister,
                CreateTime = sdc.CertifyTime,
                ReceivedTime = sdc.ReceivedTime,
                Username = sdc.UserId.UserName,
                UserCode = sdc.UserId.UserCode,
                FiscalClosureNumber = sdc.Notes,

                Vats = new List<StoreDayClosureVats>(),
                MoneyMovements = new List<MoneyMovementsDto>(),
                Receipts = new List<ReceiptDto>()
            };

            foreach (var storeDayCloseVats in sdc.StoreDayCloseVatsCollection)
            {
                var sdcVat = new StoreDayClosureVats
                {
                    VatId = storeDayCloseVats.VatId.VatId,
                    VatCode = storeDayCloseVats.VatId.Code,
                    VatRate = storeDayCloseVats.VatRate,
                    VatValue = storeDayCloseVats.VatValue,
                    ValueVatExcluded = storeDayCloseVats.ValueVatExcluded,
                    ValueVatIncluded = storeDayCloseVats.ValueVatIncluded,
                    DocumentType = storeDayCloseVats.DocumentType
                };
                dto.Vats.Add(sdcVat);
            }




            // Each money movement carries its cause code and three identifiers of its POS payment
            // type: name, code and external code.
            foreach (var moneyMovements in sdc.MoneyMovementsCollection)
            {
                var mmovement = new MoneyMovementsDto()
                {
                    MoneyMovementId = moneyMovements.MoneyMovementId,
                    CreateTime = moneyMovements.CreateTime,
                    Amount = moneyMovements.Amount,
                    CauseCode = moneyMovements.CauseAccountantKeyId.Code,
                    PaymentName = moneyMovements.PosPaymentTypeId.Name,
                    PaymentTypeCode = moneyMovements.PosPaymentTypeId.Code,
                    PaymentCode = moneyMovements.PosPaymentTypeId.ExternalCode,
                    Notes = moneyMovements.Notes
                };
                dto.MoneyMovements.Add(mmovement);
            }



            List<Receipts> receipts = new List<Receipts>();
            // Receipts are loaded only when some closure has an earlier CertifyTime. The closure
            // with the oldest CertifyTime therefore always gets an empty Receipts list.
            if (GetPreviousStoreDayClose(sdc) != null)
            {
                // Receipts are linked to this closure by its id, and ToList runs this query
                // synchronously.
                receipts = unitOfWork.Query<Receipts>().Where(x => x.StoreDayCloseId.StoreDayCloseId == sdc.StoreDayCloseId).ToList();
            }

            foreach (var receipt in receipts)
            {
                var receiptDto = new ReceiptDto()
                {
                    ReceiptId = receipt.ReceiptId,
                    StoreId = receipt.StoreId.StoreId,
                    StoreCode = receipt.StoreId.Code,
                    CashRegister = receipt.CashRegister,
                    CreateTime = receipt.CreateTime,
                    ReceivedTime = receipt.ReceivedTime,
                    FiscalPrinterReceiptNumber = receipt.ReceiptFiscalNumber,
                    ReceiptNumber = receipt.ReceiptNumber,
                    ContactId = receipt.ContactId?.ContactId,
                    CashierUserId = receipt.CashierUserId.Oid,
                    DiscountValue = receipt.DiscountValue,
                    InvoiceContactId = receipt.InvoiceContactId?.ContactId,
                    InvoiceDate = receipt.InvoiceDate,
                    InvoiceNumber = receipt.InvoiceNumber,
                    ReceiptType = receipt.ReceiptType,
                    AmountVatIncluded = receipt.TotalAmount,
                    TransactionSign = receipt.TransactionSign,
                    Notes = receipt.Notes,
                    FiscalPrinterSerialNumber = receipt.FiscalPrinterSN,
                    FiscalPrinterZReportNumber = receipt.ZReportNumber,

                    Rows = new List<ReceiptRowDto>(),
                    Payments = new List<ReceiptPaymentDto>(),
                    Discounts = new List<ReceiptDiscountDto>(),
                    Vats = new List<ReceiptVatDto>(),
                };

                // When a receipt has invoices, only the first one's id is exposed.
                if (receipt.InvoicesCollection.Count > 0)
                    receiptDto.InvoiceId = receipt.InvoicesCollection[0].InvoiceId;


                // Rows are projected straight from the Movements linked to this receipt.
                // IsGiftCard is true when the row's style has at least one voucher generator.
                receiptDto.Rows  = unitOfWork.Query<Movements>().Where(m =>  m.ReceiptId.ReceiptId == receipt.ReceiptId).Select(mov => new ReceiptRowDto()
                {
                    ReceiptRowId = mov.MovementId,
                    Quantity = mov.Quantity,
                    Barcode = mov.Barcode,
                    RowIndex = mov.ReceiptRowIndex,
                    ProductCode = mov.StyleId.ProductId.Code,
                    ProductId = mov.StyleId.ProductId.ProductId,
                    StyleId = mov.StyleId.StyleId,
                    StyleCode = mov.StyleId.Code,
                    SizeCode = mov.StyleId.SizeId.Code,
                    ProductFamilyCode = mov.StyleId.ProductId.ProductSubfamilyId.ProductFamilyId.Code,
                    ProductSubfamilyCode = mov.StyleId.ProductId.ProductSubfamilyId.Code,
                    GrossUnitValueVatIncluded = mov.GrossUnitValueVatIncluded,
                    RowDiscountValue = mov.RowDiscountValue,
                    NetRowValueVatIncluded = mov.NetRowValueVatIncluded,
                    NetUnitValueVatExcluded = mov.NetUnitValueVatExcluded,
                    NetUnitValueVatIncluded = mov.NetUnitValueVatIncluded,
                    VatCode = mov.VatId.Code,
                    VatRate = mov.VatRate,
                    CurrencyId = mov.CurrencyId.CurrencyId,
                    Notes = mov.Notes,
                    IsGiftCard = mov.StyleId.VoucherGeneratorsCollection.Any()
                }).ToList();

                foreach (var row in receiptDto.Rows)
                {
                    // If the row's barcode is not among the known style barcodes, it is replaced
                    // with the first barcode recorded for the row's style. If that style has no
                    // barcode either, the row's barcode becomes null.
                    if (!unitOfWork.Query<StyleBarcodes>().Any(x => x.Barcode == row.Barcode))
                    {
                        row.Barcode = unitOfWork.Query<StyleBarcodes>().FirstOrDefault(x => x.StyleId.StyleId == row.StyleId)?.Barcode;
                    }
                    // Each discount's cause code comes from its promotion when one is set, and
                    // otherwise from its discount cause.
                    row.Discounts = unitOfWork.Query<MovementDiscounts>().Where(x => x.MovementId.MovementId == row.ReceiptRowId).Select(x => new ReceiptRowDto.ReceiptRowDiscount()
                    {
                        ReceiptRowDiscountId = x.MovementDiscountId,
                        DiscountCauseCode = x.PromotionId != null ? x.PromotionId.Code : x.DiscountCauseId.Code,
                        DiscountValue = x.DiscountValue,
                        DiscountPercentage = x.DiscountPercentage,
                        IsDistributedDiscount = x.IsDistributedDiscount,
                        VoucherCode = x.VoucherCode,
                        PromotionId = x.PromotionId.PromotionId

                    }).ToList();

                }
                // Payments are read from the receipt's own collection rather than by a separate
                // query. The POS payment type supplies the id, the code and the external code.
                foreach (var paymentDto in receipt.ReceiptPaymentsCollection)
                {
                    var payment = new ReceiptPaymentDto()
                    {
                        ReceiptPaymentId = paymentDto.ReceiptPaymentId,
                        PaymentTypeId = paymentDto.PosPaymentTypeId.PosPaymentTypeId,
                        PaymentTypeCode = paymentDto.PosPaymentTypeId.Code,
                        PaymentTypeExternalCode = paymentDto.PosPaymentTypeId.ExternalCode,
                        Amount = paymentDto.Amount,
                        VoucherCode = paymentDto.VoucherCode
                    };
                    receiptDto.Payments.Add(payment);
                }

                dto.Receipts.Add(receiptDto);

            }



            foreach (var xpoAccountantRegistration in sdc.AccountantRegistrationsCollection)
            {
                var dtoAccountant = new AccountantRegistrationDto
                {
                    InternalId = xpoAccountantRegistration.AccountantRegistrationGuid,
                    CompanyId = xpoAccountantRegistration.CompanyId.CompanyId,
                    CompanyCode = xpoAccountantRegistration.CompanyId.Code,
                    StoreId = xpoAccountantRegistration.StoreId.StoreId,
                    StoreCode = xpoAccountantRegistration.StoreId.Code,
                    RegistrationNumber = xpoAccountantRegistration.RegistrationNumber,
                    RowNumber = xpoAccountantRegistration.RowNumber,
                    RegistrationDate = xpoAccountantRegistration.Date,
                    AccountantCause = xpoAccountantRegistration.AccountantCause,
                    AccountantCode = xpoAccountantRegistration.AccountantCode,
                    DocumentNumber = xpoAccountantRegistration.DocumentNumber,
                    DocumentDate = xpoAccountantRegistration.DocumentDate,
                    Debit = xpoAccountantRegistration.Debit,
                    Credit = xpoAccountantRegistration.Credit,
                    DebitCreditSign = xpoAccountantRegistration.DebitCreditSign,
                    ValueVatExcluded = xpoAccountantRegistration.ValueVatExcluded,
                    VatCode = xpoAccountantRegistration.VatCode,
                    VatRate = xpoAccountantRegistration.VatRate,
                    VatValue = xpoAccountantRegistration.VatValue,
                    Notes = xpoAccountantRegistration.Notes,
                    CreateTime = xpoAccountantRegistration.CreateTime,
                    RegistrationType = xpoAccountantRegistration.RegistrationType,
                    TotalDocumentValue = xpoAccountantRegistration.TotalDocumentValue,
                    TotalDocumentVatValue = xpoAccountantRegistration.TotalDocumentVatValue,
                };
            }

            // The receipt with the smallest CreateTime marks when the day's sales began.
            var receiptwithsaletimestamp =
                dto.Receipts.OrderBy(x => x.CreateTime).FirstOrDefault();

            // Precedence for OpenTime is the earliest receipt, then OpenDayTime, then CertifyTime.
            // With no receipts and a null OpenDayTime, OpenTime equals the certify time.
            if (receiptwithsaletimestamp != null)
            {
                dto.OpenTime = receiptwithsaletimestamp.CreateTime;
            }
            else if (sdc.OpenDayTime != null)
            {
                dto.OpenTime = sdc.OpenDayTime.Value;
            }
            else
            {
                dto.OpenTime = sdc.CertifyTime;
            }

            return dto;
        }

        /// <summary>
        /// Returns the closure with the latest CertifyTime strictly before the given one, or null
        /// when none exists. The query filters on CertifyTime alone.
        /// </summary>
        private StoreDayCloses GetPreviousStoreDayClose(StoreDayCloses storedayclosesDto)
        {
            var sdcs = new XPQuery<StoreDayCloses>(unitOfWork)
                .Where(x => x.CertifyTime < storedayclosesDto.CertifyTime)
                .OrderByDescending(x => x.CertifyTime)
                .Take(1).FirstOrDefault();

            return sdcs;
        }
    }
}
