/*
 * Reads receipts from the XPO data layer and turns them into ReceiptDto objects; it offers no way
 * to write them. GetAsync loads one receipt by id, and GetListAsync filters receipts by date range
 * and store code. Both hand each persisted receipt to MapXpoToDto. That method copies the header
 * fields and then runs further queries on the same unit of work to attach rows, row discounts and
 * a fallback barcode, and it copies payments from the receipt's own collection. As a result, each
 * receipt that is mapped costs several extra queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using XP = DevExpress.Xpo;
using SydaBex.Models.InterfaceModels;

namespace SydaBex.Services
{
    public class ReceiptService : BaseService,
        IReadOnlyService<ReceiptDto, Guid, DateStoreListFilter>
    {
        /// <summary>
        /// Every query below, including those inside the mapper, runs on the unit of work passed in
        /// here, so the DTOs reflect whatever that session currently sees.
        /// </summary>
        public ReceiptService(UnitOfWork unitOfWork) : base(unitOfWork) { }

        public async Task<ReceiptDto> GetAsync(Guid id)
        {
            // At most one receipt is expected per id, and FirstOrDefaultAsync yields null when
            // there is none.
            var xpo = await unitOfWork.Query<Receipts>().FirstOrDefaultAsync(x => x.ReceiptId == id);
            // A missing id raises a plain Exception rather than returning null, so callers must
            // catch it.
            if (xpo == null) { throw new Exception("The Company with the specified CompanyId does not exist"); }
            return MapXpoToDto(xpo);
        }

        public async Task<List<ReceiptDto>> GetListAsync(DateStoreListFilter input)
        {

            // The query is built up step by step, and each filter below is added only when its
            // input is present, so an empty filter returns every receipt.
            var xpo = unitOfWork.Query<Receipts>()
                .AsQueryable();

            if (input.FromDate != null)
            {
                // Because && binds tighter than ||, this compares the receipt's effective time:
                // ReceivedTime when it is set, otherwise CreateTime. The bound is exclusive, so
                // with FromDate 10:00, a receipt received at exactly 10:00 is left out.
                xpo = xpo.Where(x => x.ReceivedTime != null && x.ReceivedTime > input.FromDate || (x.ReceivedTime == null && x.CreateTime > input.FromDate));
            }

            if (input.ToDate != null)
            {
                // The same effective-time rule applies to the upper bound, which is also
                // exclusive.
                xpo = xpo.Where(x => x.ReceivedTime != null && x.ReceivedTime < input.ToDate || (x.ReceivedTime == null && x.CreateTime < input.ToDate));
            }

            if (!string.IsNullOrEmpty(input.SourceStoreCode))
            {
                // The store is matched by its Code through the StoreId reference, not by its id.
                xpo = xpo.Where(x => x.StoreId.Code == input.SourceStoreCode);
            }

            // Sorting uses the same effective time as the date filters, so results come back in
            // chronological order of receipt or creation.
            var results = await xpo
                .OrderBy(x => x.ReceivedTime == null ? x.CreateTime : x.ReceivedTime)
                .ToListAsync();

            return results.Select(x => MapXpoToDto(x)).ToList();
        }

        /// <summary>
        /// Map the XPO object to a DTO
        /// </summary>
        private ReceiptDto MapXpoToDto(Receipts receiptXpo)
        {
            // StoreId and CashierUserId are read without null checks, so every receipt must have
            // both set. ReceiptFiscalNumber fills two fields, once as text and once as its raw
            // value. Discounts and Vats are created empty and are not filled anywhere in this
            // method.
            var receiptDto = new ReceiptDto
            {
                ReceiptId = receiptXpo.ReceiptId,
                StoreId = receiptXpo.StoreId.StoreId,
                StoreCode = receiptXpo.StoreId.Code,
                CashRegister = receiptXpo.CashRegister,
                ReceiptNumber = receiptXpo.ReceiptNumber,
                ReceiptFiscalNumber = receiptXpo.ReceiptFiscalNumber.ToString(),
                CreateTime = receiptXpo.CreateTime,
                ReceivedTime = receiptXpo.ReceivedTime,
                FiscalPrinterReceiptNumber = receiptXpo.ReceiptFiscalNumber,
                ContactId = receiptXpo.ContactId?.ContactId,
                CashierUserId = receiptXpo.CashierUserId.Oid,
                DiscountValue = receiptXpo.DiscountValue,
                InvoiceContactId = receiptXpo.InvoiceContactId?.ContactId,
                InvoiceDate = receiptXpo.InvoiceDate,
                InvoiceNumber = receiptXpo.InvoiceNumber,
                ReceiptType = receiptXpo.ReceiptType,
                AmountVatIncluded = receiptXpo.TotalAmount,
                TransactionSign = receiptXpo.TransactionSign,
                Notes = receiptXpo.Notes,
                FiscalPrinterSerialNumber = receiptXpo.FiscalPrinterSN,
                FiscalPrinterZReportNumber = receiptXpo.ZReportNumber,
                FiscalCode = receiptXpo.FiscalCode,
                Rows = new List<ReceiptRowDto>(),
                Payments = new List<ReceiptPaymentDto>(),
                Discounts = new List<ReceiptDiscountDto>(),
                Vats = new List<ReceiptVatDto>()
            };

            if (receiptXpo.InvoicesCollection.Count > 0)
            {
                // Only the first linked invoice is exposed; if there are none, InvoiceId keeps its
                // default.
                receiptDto.InvoiceId = receiptXpo.InvoicesCollection[0].InvoiceId;
            }

            // Movement / Receipt Rows
            receiptDto.Rows = unitOfWork.Query<Movements>()
                .Where(m => m.ReceiptId.ReceiptId == receiptXpo.ReceiptId)
                .Select(mov => new ReceiptRowDto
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
                    IsGiftCard = mov.StyleId.VoucherGeneratorsCollection.Any(),
                    CreateCompanyId = mov.StyleId.ProductId.CreateCompanyId,
                    ProductTypeCode = mov.StyleId.ProductId.ProductTypeId.Code
                }).ToList();

            foreach (var row in receiptDto.Rows)
            {
                // Check if barcode exists; if not, get a default barcode for this style
                if (!unitOfWork.Query<StyleBarcodes>().Any(x => x.Barcode == row.Barcode))
                {
                    // If the row's barcode is not a known style barcode, the first barcode found
                    // for the row's style is used instead, with no ordering applied. If the style
                    // has none, the result is null.
                    row.Barcode = unitOfWork.Query<StyleBarcodes>()
                        .FirstOrDefault(x => x.StyleId.StyleId == row.StyleId)?.Barcode;
                }
                // Row discounts take the promotion's code when a promotion is linked and otherwise
                // the discount cause's code.
                row.Discounts = unitOfWork.Query<MovementDiscounts>()
                    .Where(x => x.MovementId.MovementId == row.ReceiptRowId)
                    .Select(x => new ReceiptRowDto.ReceiptRowDiscount()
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

            // Payments
            foreach (var payment in receiptXpo.ReceiptPaymentsCollection)
            {
                // Payments are copied in the order of the receipt's in-memory collection, with no
                // separate query.
                var paymentDto = new ReceiptPaymentDto()
                {
                    ReceiptPaymentId = payment.ReceiptPaymentId,
                    PaymentTypeId = payment.PosPaymentTypeId.PosPaymentTypeId,
                    PaymentTypeCode = payment.PosPaymentTypeId.Code,
                    PaymentTypeExternalCode = payment.PosPaymentTypeId.ExternalCode,
                    Amount = payment.Amount,
                    VoucherCode = payment.VoucherCode
                };
                receiptDto.Payments.Add(paymentDto);
            }

            return receiptDto;
        }
    }
}
