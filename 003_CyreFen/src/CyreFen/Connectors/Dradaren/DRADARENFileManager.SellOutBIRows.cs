/*
 * Builds the sell-out export for receipts in a time window, or for a list of receipt ids on
 * demand, and writes it as CSV. Each receipt's movements become item rows. Positive receipts also
 * get negative rows for Z-prefixed voucher discounts and for some payments, while receipts with
 * TransactionSign -1 fold non-PO promotion discounts into the unit price. The summed row totals
 * are checked against CalculateTotalValueAsync, called in batches of 1000 receipt ids, and a
 * mismatch or failed receipts raise alerts. Rows go to one CSV for on-demand runs or one CSV per
 * transaction day otherwise, and a failure outside the per-receipt handler restarts the whole run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Xpo;
using CyreFen.Connectors.Dradaren.Models;
using ZalleVel.MELRATRA;

namespace CyreFen.Connectors.Dradaren
{
    public partial class DRADARENFileManager : BravadorConnector
    {
        /// <summary>
        /// errorCount counts the retries made so far by the catch at the bottom. Callers start at 0
        /// and each retry passes it plus one, so together with the check below a run is attempted
        /// at most six times.
        /// </summary>
        public async Task ExtractSellOuts(DateTime startTime, DateTime endTime, bool exportOnDemand, int errorCount = 0)
        {
            try
            {
                LogHelper.LogInfo($"Exporting SellOut from {startTime} to {endTime}");

                CheckDirExists(_exportFilePath);
                CheckDirExists(_saveExportFilePath);

                var sellOutExports = new List<BISellOutExportRow>();
                var receiptsToExport = new List<Receipts>();
                // Families whose upper-cased Name matches one of these entries are left out of
                // multibrand stores' exports. The entries are upper case because the query
                // compares them against Name.ToUpper().
                var excludedFamilyNames = new List<string>()
                {
                    "NON DI VENDITA", "CONFEZIONAMENTO", "SPESE STAMPA", "FILO D'AMORE", "MKT", "DECORA",
                    "MINI DECO", "MATERIALI DI COMUNICAZIONE", "INTERNO", "EVENTI", "GADGET", "ALTRO", "ADOZIONE",
                    "DONI", "NON INVENTORIABLE", "SERVIZI BRAVADOR", "GENERIC PRODUCTS"
                };

                // Loaded once per run, so the per-receipt multibrand query can filter by family id
                // instead of by name.
                var dradarenClubProductFamilyIds = await unitOfWork.Query<ProductFamilies>()
                    .Where(x => excludedFamilyNames.Contains(x.Name.ToUpper()))
                    .Select(x => x.ProductFamilyId)
                    .ToListAsync();

                if (exportOnDemand)
                {
                    // On-demand runs take receipt ids from TryGetReceiptIdFromFile and skip both
                    // the date window and the Attribute4 filter used below, so startTime and
                    // endTime only affect the log line and the retry call.
                    var receiptIds = TryGetReceiptIdFromFile();
                    receiptsToExport = await unitOfWork.Query<Receipts>()
                        .Where(r => receiptIds.Contains(r.ReceiptId)).ToListAsync();
                }
                else
                {
                    // Scheduled runs pick receipts that have no movement whose product's
                    // Attribute4 code is NE, and whose CreateTime or ReceivedTime lies in the
                    // range, both ends inclusive. The null check keeps products without Attribute4
                    // eligible.
                    receiptsToExport = await unitOfWork.Query<Receipts>().Where(r =>
                        !r.MovementsCollection.Any(mc => mc.StyleId.ProductId.Attribute4Id != null && mc.StyleId.ProductId.Attribute4Id.Code == "NE") &&
                        ((r.CreateTime >= startTime && r.CreateTime <= endTime) ||
                         (r.ReceivedTime >= startTime && r.ReceivedTime <= endTime))
                        ).ToListAsync();
                }

                // Counts receipts that threw inside the loop. The count is emailed only for
                // scheduled runs.
                var totalErrors = 0;

                foreach (var r in receiptsToExport)
                {
                    try
                    {
                        // Loaded per receipt and reused for the OMG check and for the payment rows
                        // at the end of the positive branch.
                        var receiptPayments = await unitOfWork.Query<ReceiptPayments>().Where(rp => rp.ReceiptId.ReceiptId == r.ReceiptId).ToListAsync();

                        // When any payment uses type code OMG, positive receipts export their item
                        // rows with zero unit price, total and tax. Negative receipts ignore this
                        // flag.
                        bool isBusonOrOmaggioVoucher = receiptPayments.Any(x => x.PosPaymentTypeId.Code == "OMG");

                        // Row counter within the receipt. Item rows take 1, 2, 3 and so on,
                        // discount row numbers derive from it, and payment rows continue after the
                        // last item.
                        int ticketNumberRow = 1;

                        // Runs before any row is built, so an exception here drops the whole
                        // receipt through the catch below.
                        GuardStoreExternalCode(r.StoreId);

                        List<Movements> movementsFromStore;

                        //if store is not multibrand
                        if (!r.StoreId.IsMultiBrand)
                        {
                            movementsFromStore = await unitOfWork.Query<Movements>().Where(m => m.ReceiptId.ReceiptId == r.ReceiptId).ToListAsync();
                        }
                        //if store is multibrand
                        else
                        {
                            // Multibrand stores drop movements in the excluded families, matched
                            // through product, subfamily and family. Other stores export every
                            // movement of the receipt.
                            movementsFromStore = await unitOfWork.Query<Movements>().Where(m => m.ReceiptId.ReceiptId == r.ReceiptId && !dradarenClubProductFamilyIds.Contains(m.StyleId.ProductId.ProductSubfamilyId.ProductFamilyId.ProductFamilyId)).ToListAsync();
                        }

                        // Receipts with TransactionSign -1 get item rows only. Their discounts are
                        // folded into UnitPrice, and no discount rows or payment rows are
                        // produced.
                        if (r.TransactionSign == -1)
                        {
                            foreach (Movements m in movementsFromStore)
                            {
                                // VatRate is a percentage, so 22 becomes 0.22.
                                var vatPercentage = (decimal)(m.VatRate) / 100;

                                // True when at least one payment of the receipt has a category
                                // other than NOT_PAID; when false, UnitPrice is exported as 0. It
                                // reads the receipt's own payment collection rather than
                                // receiptPayments.
                                var notPaidPayment = m.ReceiptId.ReceiptPaymentsCollection.Any(rp => rp.PosPaymentTypeId.CategoryCode != "NOT_PAID");
                                // TaxAmount backs the VAT out of the VAT-inclusive net row value.
                                // For 10.00 at 22%: 10.00 / 1.22 = 8.1967, rounded to 8.20, times
                                // 0.22 = 1.804, rounded to 1.80. TransactionDate is the 14-digit
                                // timestamp plus seven zeros, and its first eight characters later
                                // pick the daily file. Sign carries the quantity's sign, while
                                // Quantity, prices and tax are absolute.
                                var sellOutExport = new BISellOutExportRow
                                {
                                    InternalRef = m.ReceiptId.ReceiptId.ToString(),
                                    TransactionDate = $"{m.MovementTime.ToString("yyyyMMddHHmmss")}0000000",
                                    StoreCode = m.StoreId.Code,
                                    POSNumber = m.CashRegister,
                                    CustomerCode = m.RelatedClientId?.ContactId.ToString() ?? "",
                                    ProductCode = m.StyleId.ProductId.Code,
                                    Sign = m.Quantity < 0 ? '-' : '+',
                                    Quantity = Math.Abs(m.Quantity),
                                    UnitPrice = notPaidPayment ? Math.Abs(Math.Round(m.GrossUnitValueVatIncluded, 2)) : 0m,
                                    TotalAmount = Math.Abs(m.NetRowValueVatIncluded),
                                    TaxAmount = Math.Abs(Math.Round((Math.Round((m.NetRowValueVatIncluded / (1.00m + vatPercentage)), 2)) * vatPercentage, 2)),
                                    Currency = m.CurrencyId.CurrencyId,
                                    Operator = m.CashierUserId.UserName,
                                    LoyaltyCustomerCode = m.FidelityCardId?.CardBarcode ?? "",
                                    SAPStoreCode = m.StoreId.ExternalCode,
                                    TicketNumberRow = ticketNumberRow,
                                    TicketNumberStatus = 0,
                                    TicketBarcode = m.ReceiptId.ReceiptBarcode.ToString(),
                                };

                                // Handle discounts
                                var discountMovements = await unitOfWork.Query<MovementDiscounts>()
                                        .Where(x => x.MovementId.MovementId == m.MovementId)
                                        .ToListAsync();

                                foreach (var discount in discountMovements)
                                {
                                    // Only discounts tied to a promotion whose code is not PO are
                                    // counted. Each adds its absolute value to UnitPrice, so a
                                    // 5.00 unit price with a 2.00 discount exports 7.00.
                                    // TotalAmount is left unchanged here.
                                    if (discount.PromotionId is not null && discount.PromotionId.Code != "PO")
                                    {
                                        sellOutExport.UnitPrice += Math.Abs(discount.DiscountValue);
                                    }
                                }

                                sellOutExports.Add(sellOutExport);
                                ticketNumberRow++;
                                sellOutExport = null;
                            }
                        }
                        else
                        {
                            // Holds this receipt's voucher discount rows so they are appended
                            // after all of its item rows rather than between them.
                            var discounTransactions = new List<BISellOutExportRow>();
                            foreach (Movements m in movementsFromStore)
                            {
                                var vatPercentage = (decimal)(m.VatRate) / 100;

                                var notPaidPayment = m.ReceiptId.ReceiptPaymentsCollection
                                    .Any(rp => rp.PosPaymentTypeId.CategoryCode != "NOT_PAID");
                                // Same fields as in the negative branch, except that the OMG flag
                                // forces UnitPrice, TotalAmount and TaxAmount to 0.00. The
                                // discount loop below still adds to that TotalAmount.
                                var sellOutExport = new BISellOutExportRow
                                {
                                    InternalRef = m.ReceiptId.ReceiptId.ToString(),
                                    TransactionDate =
                                        $"{m.MovementTime.ToString("yyyyMMddHHmmss")}0000000",
                                    StoreCode = m.StoreId.Code,
                                    POSNumber = m.CashRegister,
                                    CustomerCode = m.RelatedClientId?.ContactId.ToString() ?? "",
                                    ProductCode = m.StyleId.ProductId.Code,
                                    Sign = m.Quantity < 0 ? '-' : '+',
                                    Quantity = Math.Abs(m.Quantity),
                                    UnitPrice = isBusonOrOmaggioVoucher ? 0.00m : notPaidPayment ? Math.Abs(Math.Round(m.GrossUnitValueVatIncluded, 2)) : 0m,
                                    TotalAmount = isBusonOrOmaggioVoucher ? 0.00m : Math.Abs(m.NetRowValueVatIncluded),
                                    TaxAmount = isBusonOrOmaggioVoucher ? 0.00m : Math.Abs(Math.Round((Math.Round((m.NetRowValueVatIncluded / (1.00m + vatPercentage)), 2)) * vatPercentage, 2)),
                                    Currency = m.CurrencyId.CurrencyId,
                                    Operator = m.CashierUserId.UserName,
                                    LoyaltyCustomerCode = m.FidelityCardId?.CardBarcode ?? "",
                                    SAPStoreCode = m.StoreId.ExternalCode,
                                    TicketNumberRow = ticketNumberRow,
                                    TicketNumberStatus = 0,
                                    TicketBarcode = m.ReceiptId.ReceiptBarcode.ToString(),
                                };

                                var movementDiscounts = await unitOfWork.Query<MovementDiscounts>()
                                    .Where(x => x.MovementId.MovementId == m.MovementId)
                                    .ToListAsync();

                                // Numbers the discount rows of this movement from 1 and restarts
                                // for each movement.
                                int numberOfDiscounts = 1;
                                // Only discounts whose VoucherCode starts with Z become separate
                                // rows. Other discounts on a positive receipt are not exported.
                                foreach (var discount in movementDiscounts.Where(x => x.VoucherCode != null && x.VoucherCode.StartsWith("Z")))
                                {
                                    // Discount row numbers are the item row number times 1000 plus
                                    // the discount index. Two Z vouchers on the second item get
                                    // 2001 and 2002.
                                    var discountSellOut = new BISellOutExportRow
                                    {
                                        InternalRef = m.ReceiptId.ReceiptId.ToString(),
                                        TransactionDate = $"{m.MovementTime.ToString("yyyyMMddHHmmss")}0000000",
                                        StoreCode = m.StoreId.Code,
                                        POSNumber = m.CashRegister,
                                        CustomerCode = m.RelatedClientId?.ContactId.ToString() ?? "",
                                        ProductCode = "",
                                        Sign = '-',
                                        Quantity = 1.00m,
                                        UnitPrice = Math.Abs(discount.DiscountValue),
                                        TotalAmount = Math.Abs(discount.DiscountValue),
                                        TaxAmount = 0.00m,
                                        Currency = m.CurrencyId.CurrencyId,
                                        Operator = m.CashierUserId.UserName,
                                        LoyaltyCustomerCode = m.FidelityCardId?.CardBarcode ?? "",
                                        SAPStoreCode = m.StoreId.ExternalCode,
                                        TicketNumberRow = ticketNumberRow * 1000 + (numberOfDiscounts++),
                                        TicketNumberStatus = 0,
                                        TicketBarcode = m.ReceiptId.ReceiptBarcode.ToString(),
                                    };
                                    // The empty ProductCode set above is replaced with the
                                    // promotion's code before the row is stored.
                                    discountSellOut.ProductCode = discount.PromotionId.Code;
                                    discounTransactions.Add(discountSellOut);
                                    // The item row's TotalAmount grows by the amount the discount
                                    // row carries. An item of 50.00 with a 10.00 Z voucher becomes
                                    // 60.00, and exportedTotal later sums both that 60.00 and the
                                    // 10.00 discount row.
                                    sellOutExport.TotalAmount += Math.Abs(discount.DiscountValue);
                                }

                                sellOutExports.Add(sellOutExport);
                                ticketNumberRow++;
                                sellOutExport = null;
                            }

                            // Discount rows join the list only after every item row of the receipt
                            // is in it.
                            sellOutExports.AddRange(discounTransactions);

                            foreach (ReceiptPayments rp in receiptPayments)
                            {
                                // Payments with TransactionCode RESO_AUTO produce no extra rows.
                                // Other payments may produce a voucher row, an ADV row, or both.
                                if (rp.TransactionCode != "RESO_AUTO")
                                {
                                    // One query per payment. A missing generator yields null,
                                    // which skips the voucher row.
                                    var voucherGenerator = await unitOfWork.Query<VoucherGenerators>().Where(x => x.VoucherGeneratorId == rp.VoucherGeneratorId).FirstOrDefaultAsync();
                                    if (voucherGenerator?.StyleId is not null)
                                    {
                                        // First throws when the receipt has no movements left
                                        // after the multibrand filter. The receipt catch then
                                        // counts it as an error.
                                        var firstMovement = movementsFromStore.First();

                                        var innerStyleCode = voucherGenerator.StyleId.ProductId.Code;

                                        // Payment rows use the receipt's CreateTime, store,
                                        // register and contact rather than a movement's, but take
                                        // currency and loyalty card from the first movement. With
                                        // three item rows, ticketNumberRow is 4 here, so this row
                                        // gets 4 and the next payment row gets 5.
                                        var claroLookSellOutExport = new BISellOutExportRow
                                        {
                                            InternalRef = r.ReceiptId.ToString(),
                                            TransactionDate = $"{r.CreateTime.ToString("yyyyMMddHHmmss")}0000000",
                                            StoreCode = r.StoreId.Code,
                                            POSNumber = r.CashRegister,
                                            CustomerCode = r.ContactId?.ContactId.ToString() ?? "",
                                            ProductCode = innerStyleCode,
                                            Sign = '-',
                                            Quantity = 1.00m,
                                            UnitPrice = Math.Abs(rp.Amount),
                                            TotalAmount = Math.Abs(rp.Amount),
                                            TaxAmount = 0.00m,
                                            Currency = firstMovement.CurrencyId.CurrencyId,
                                            Operator = r.CashierUserId.UserName,
                                            LoyaltyCustomerCode = firstMovement.FidelityCardId?.CardBarcode ?? "",
                                            SAPStoreCode = r.StoreId.ExternalCode,
                                            TicketNumberRow = ticketNumberRow++,
                                            TicketNumberStatus = 0,
                                            TicketBarcode = r.ReceiptBarcode.ToString(),
                                        };
                                        sellOutExports.Add(claroLookSellOutExport);
                                    }

                                    // Checked separately from the voucher generator, so one ADV
                                    // payment whose generator has a style yields two rows.
                                    if (rp.PosPaymentTypeId.Code == "ADV")
                                    {
                                        var firstMovement = movementsFromStore.First();

                                        // Exported under the fixed product code ZANTICIPO as a
                                        // negative single-unit row carrying the payment amount and
                                        // no tax.
                                        var advanceSellOutExport = new BISellOutExportRow
                                        {
                                            InternalRef = r.ReceiptId.ToString(),
                                            TransactionDate = $"{r.CreateTime.ToString("yyyyMMddHHmmss")}0000000",
                                            StoreCode = r.StoreId.Code,
                                            POSNumber = r.CashRegister,
                                            CustomerCode = r.ContactId?.ContactId.ToString() ?? "",
                                            ProductCode = "ZANTICIPO",
                                            Sign = '-',
                                            Quantity = 1.00m,
                                            UnitPrice = Math.Abs(rp.Amount),
                                            TotalAmount = Math.Abs(rp.Amount),
                                            TaxAmount = 0.00m,
                                            Currency = firstMovement.CurrencyId.CurrencyId,
                                            Operator = r.CashierUserId.UserName,
                                            LoyaltyCustomerCode = firstMovement.FidelityCardId?.CardBarcode ?? "",
                                            SAPStoreCode = r.StoreId.ExternalCode,
                                            TicketNumberRow = ticketNumberRow++,
                                            TicketNumberStatus = 0,
                                            TicketBarcode = r.ReceiptBarcode.ToString(),
                                        };

                                        sellOutExports.Add(advanceSellOutExport);
                                    }
                                }
                            }
                        }

                        movementsFromStore = null;
                        receiptPayments = null;
                    }
                    catch (Exception e)
                    {
                        // Rows that this receipt added to sellOutExports before failing stay in
                        // the export, and the loop moves on to the next receipt.
                        LogHelper.LogError($"Error processing receipt: {r.ReceiptId} with error" + e);
                        totalErrors++;
                        continue;
                    }
                }

                var fromDirect = 0;
                decimal directTotalReceipts = 0;
                
                // Sums CalculateTotalValueAsync over batches of 1000 receipt ids: 2500 receipts
                // mean calls for 0-999, 1000-1999 and 2000-2499. It covers every selected receipt,
                // including those that failed above.
                while (fromDirect < receiptsToExport.Count)
                {
                    decimal totalBeforeBatch = directTotalReceipts;
                    var directTotal = await CalculateTotalValueAsync(receiptsToExport.Skip(fromDirect).Take(1000).Select(x => x.ReceiptId).ToList());
                    directTotalReceipts = totalBeforeBatch + directTotal;
                    fromDirect += 1000;
                }

                // Adds the TotalAmount of every row, whether item, discount or payment row,
                // without applying Sign.
                decimal exportedTotal = sellOutExports.Sum(x => x.TotalAmount);

                if (directTotalReceipts != exportedTotal)
                {
                    LogHelper.LogError("There is a difference between the total value calculated from database and the total value calculated from export.");
                    // Both kinds of run log the mismatch, but the email is sent only when
                    // _onDemandFrom has no value.
                    if (!_onDemandFrom.HasValue)
                        await SendAlertEmail(ApiEntity.ExportErrorBISellOut, "There is a difference between the total value calculated from database and the total value calculated from export.");
                }

                // The failed-receipt alert also requires that exportOnDemand is false.
                if (totalErrors > 0 && !exportOnDemand && !_onDemandFrom.HasValue)
                    await SendAlertEmail(ApiEntity.ExportErrorBISellOut, $"There are {totalErrors} receipts with error that were not included in the export.");
                
                // The same prefix is passed to every CreateCsv call of this run.
                var internalRef = $"M13_vendite_BI_";

                // Nothing is written when no rows were produced, although the reconciliation above
                // has still run.
                if (sellOutExports.Any())
                {
                    if (exportOnDemand)
                    {
                        // On-demand output goes into a single CSV stamped with the current time,
                        // whatever the transaction dates.
                        await CreateCsv(sellOutExports.ToList(), internalRef, DateTime.Now, exportOnDemand || _onDemandFrom.HasValue);
                    }
                    else
                    {
                        // Groups by the first eight characters of TransactionDate, its yyyyMMdd
                        // part, so a window spanning midnight yields one CSV per day, each given
                        // the parsed day. A receipt's rows can split across days when its movement
                        // times and its CreateTime fall on different dates.
                        var dailyGroupedExports = sellOutExports.GroupBy(row =>
                            row.TransactionDate.Substring(0, 8));

                        foreach (var dailyExport in dailyGroupedExports)
                        {
                            await CreateCsv(dailyExport.ToList(), internalRef,
                                DateTime.ParseExact(dailyExport.Key, "yyyyMMdd", CultureInfo.InvariantCulture), false);
                        }
                    }

                    LogHelper.LogInfo($"Done exporting M13_vendite_BI");
                }
            }
            catch (Exception e)
            {
                // Any exception outside the per-receipt handler, including one from CreateCsv or
                // the alert emails, restarts the whole extraction after a blocking one-minute
                // wait. Rows built so far are discarded and rebuilt from scratch.
                if (errorCount < 5)
                {
                    LogHelper.LogError("Something went wrong, waiting 1 minutes and then trying again");
                    Thread.Sleep(60000);
                    await ExtractSellOuts(startTime, endTime, exportOnDemand, errorCount + 1);
                }
                else
                {
                    // After the fifth retry fails, the error is logged and emailed with the extra
                    // true argument, for scheduled runs only.
                    var exceptionMessage = "Error exporting M13_Vendite_BI: " + e;
                    LogHelper.LogError(exceptionMessage);
                    if (!exportOnDemand)
                        await SendAlertEmail(ApiEntity.ExportErrorEmail, exceptionMessage, true);
                }
            }
        }
    }
}
