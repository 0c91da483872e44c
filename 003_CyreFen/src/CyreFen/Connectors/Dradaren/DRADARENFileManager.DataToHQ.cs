/*
 * Turns the receipts of selected store-day closes into flat export rows and writes them to CSV
 * files. The field _onDemandFrom switches between a date-range run and a run over closes not yet
 * exported under "CORR", and it also controls whether closes are marked and whether errors are
 * emailed. Each close yields its receipts, and each receipt adds up to four kinds of rows: product
 * lines, an order-advance line, voucher-discount lines and voucher-redemption lines. Every query
 * goes through the shared unitOfWork. All rows are collected in one list before any file is
 * written, then split by order date.
 */
using ZalleVel.MELRATRA;
using CyreFen.ConnectorsServices;
using DevExpress.Xpo;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml.XPath;
using MailKit.Net.Smtp;
using MimeKit;
using MailKit.Security;
using DX_Entities;
using DevExpress.Xpo.Exceptions;
using CsvHelper;
using CyreFen.ConnectorsServices.Models;
using CyreFen.ConnectorsServices.Models.hq;
using CyreFen.ConnectorsServices.Models.pos;
using Newtonsoft.Json;
using System.Net.Http;
using CyreFen.ConnectorsServices.Models.account;
using System.Security.Principal;
using System.Linq;
using CyreFen.Connectors.Output.Models;
using CyreFen.Connectors.Dradaren.Models;
using System;
using System.Threading.Tasks;

namespace CyreFen.Connectors.Dradaren
{
    public partial class DRADARENFileManager : BravadorConnector
    {
        /// <summary>
        /// Builds one export row set per selected store-day close, writes one CSV per order date
        /// and then marks the closes as exported (scheduled runs only). Any exception aborts the
        /// whole run before the marking, so no close is marked for that run.
        /// </summary>
        public override async Task ExportDataToHQ()
        {
            try
            {
                LogHelper.LogInfo("Start exporting Corrispetivi");

                // Both the export folder and the save folder are checked here, before any query
                // runs, so a directory problem ends the run before rows are built.
                this.CheckDirExists(_exportFilePath);
                this.CheckDirExists(_saveExportFilePath);

                DocumentServices documentServices = new DocumentServices(unitOfWork);

                // This list collects rows from every close and receipt. It is only split into
                // files after all closes are processed.
                var allCorrRow = new List<CorrispettiviExportRow>();

                // Closes are kept only for company 1, a store other than 1, and non-multi-brand
                // stores, sorted by day. Where and OrderBy are deferred, so the marking loop
                // further down enumerates this same filtered, ordered selection again.
                var storeDayCloses = _onDemandFrom != null ? GetStoreDayClosesBetweenDates().Where(x => x.StoreId.CompanyId.CompanyId == 1 && x.StoreId.StoreId != 1 && !x.StoreId.IsMultiBrand).OrderBy(x => x.Day) : GetStoreDayClosesNotExported("CORR").Where(x => x.StoreId.CompanyId.CompanyId == 1 && x.StoreId.StoreId != 1 && !x.StoreId.IsMultiBrand).OrderBy(x => x.Day);
                foreach (var storeDayClose in storeDayCloses)
                {
                    LogHelper.LogInfo($"Exporting Corrispettivi for store {storeDayClose.StoreId.Code} and store-day close {storeDayClose.StoreDayCloseId}");
                    // A receipt is kept when it belongs to this close, has no invoice number, and
                    // has no movement whose product's Attribute4 code is "NE". A single "NE" line
                    // drops the whole receipt.
                    List<Receipts> receipts = await unitOfWork.Query<Receipts>()
                        .Where(r => r.StoreDayCloseId.StoreDayCloseId == storeDayClose.StoreDayCloseId && r.InvoiceNumber == null && !r.MovementsCollection.Any(mc => mc.StyleId.ProductId.Attribute4Id != null && mc.StyleId.ProductId.Attribute4Id.Code == "NE"))
                        .ToListAsync();

                    // OpenDayTime is used when present; otherwise CertifyTime is used. Only the
                    // date part is kept, and it is later the key that groups rows into one file
                    // per date.
                    DateTime dayExport = (storeDayClose.OpenDayTime ?? storeDayClose.CertifyTime).Date;
                    var storeCodeSAP = storeDayClose.StoreId.ExternalCode;
                    // Throwing here reaches the outer catch. No CSV is written and no close is
                    // marked for the run, even if earlier closes were fine.
                    if (storeCodeSAP == null)
                    {
                        throw new Exception($"SAP Store Code not present in Stores.ExternalCode for StoreId {storeDayClose.StoreId.StoreId}");
                    }
                    // Every DocRif below takes Substring(2, 8) of the store code, so the code
                    // needs at least 10 characters. For example, "AB12345678XY" gives "12345678".
                    foreach (var receipt in receipts)
                    {
                        // A voucher movement matches by ReceiptId. When ReceiptId is empty, it
                        // matches by receipt number, day, store and cash register instead. Only
                        // the voucher codes are kept.
                        var voucherMovements = await unitOfWork.Query<VoucherMovements>()
                        .Where(vm => vm.ReceiptId == receipt.ReceiptId
                         || (vm.ReceiptId == null
                         && vm.ReceiptNumber == receipt.ReceiptNumber
                         && vm.ReceiptDay == receipt.Day
                         && vm.StoreId == receipt.StoreId
                         && vm.CashRegister == receipt.CashRegister))
                        .Select(x => x.VoucherCode)
                        .ToListAsync();
                        var financialVoucherCodes = new List<string>();
                        // The first payment decides the document type: "2" when its category is
                        // NOT_PAID, otherwise "1". A receipt with no payments gets "1".
                        string typeCorr = receipt.ReceiptPaymentsCollection.FirstOrDefault()?.PosPaymentTypeId.CategoryCode == "NOT_PAID" ? "2" : "1";
                        // These stay null or empty when the receipt has no voucher movements.
                        // Product rows then get no BuonoId or BuonoData, and no redemption rows
                        // are added.
                        Vouchers voucher = null;
                        var redemptionVoucherMovements = new List<VoucherMovements>();

                        if (voucherMovements != null && voucherMovements.Count() > 0)
                        {
                            var vouchersByVoucherCodes = await unitOfWork.Query<Vouchers>()
                                .Where(x => voucherMovements.Contains(x.VoucherCode))
                                .ToListAsync();

                            if (vouchersByVoucherCodes != null && vouchersByVoucherCodes.Count() > 0)
                            {
                                // Only the first "ECN" voucher found is used. Its code and expiry
                                // date are copied onto every product and advance row of this
                                // receipt.
                                voucher = vouchersByVoucherCodes.FirstOrDefault(x => x.VoucherGeneratorId.VoucherType == "ECN");
                                financialVoucherCodes = vouchersByVoucherCodes.Where(x => x.VoucherGeneratorId.VoucherType == "FIN").Select(x => x.VoucherCode).ToList();

                                // Vouchers whose redemption type is "FIN" count as financial only
                                // when they have a negative-value movement on this receipt. Those
                                // codes are appended to the codes of vouchers whose type is "FIN".
                                var redemptionVoucherCodes = vouchersByVoucherCodes.Where(x => x.VoucherGeneratorId.RedemptionType == "FIN").Select(x => x.VoucherCode).ToList();

                                var movementsByVoucherCodes = await unitOfWork.Query<VoucherMovements>()
                                    .Where(x => redemptionVoucherCodes.Contains(x.VoucherCode) && x.ReceiptId == receipt.ReceiptId && x.Value < 0)
                                    .Select(x => x.VoucherCode)
                                    .ToListAsync();

                                financialVoucherCodes.AddRange(movementsByVoucherCodes);

                                // select redemption movements
                                var redemptionVoucherMovementsPre = await unitOfWork.Query<VoucherMovements>()
                                    .Where(x => financialVoucherCodes.Distinct().Contains(x.VoucherCode) && x.ReceiptId == receipt.ReceiptId)
                                    .ToListAsync();
                                // These are all movements of the financial codes on this receipt,
                                // and each one becomes a redemption row at the end. Distinct only
                                // affects the lookup, so a code appended twice still matches each
                                // movement once.
                                redemptionVoucherMovements = redemptionVoucherMovementsPre;
                            }
                        }

                        // Product rows are emitted in the receipt's row order.
                        foreach (var movement in receipt.MovementsCollection.OrderBy(x => x.ReceiptRowIndex))
                        {
                            var vatRate = (decimal)movement.VatRate;

                            var movementPrevious = movement;
                            // For a return line, discounts are read from the original sale
                            // movement. The amounts themselves still come from the return
                            // movement.
                            if (movement.ReturnProductMovementId != null)
                            {
                                movementPrevious = unitOfWork.Query<Movements>().FirstOrDefault(x => x.MovementId == movement.ReturnProductMovementId);
                            }

                            // Non-voucher discounts are made negative for a sale: with
                            // TransactionSign 1, a total of 5 becomes -5. Voucher discounts keep
                            // the receipt's sign.
                            var oldDiscountsNotVoucher = Math.Abs(movementPrevious.MovementDiscountsCollection.Where(m => m.VoucherCode == null).Sum(m => m.DiscountValue)) * (-1) * receipt.TransactionSign;
                            var oldDiscountsVoucher = Math.Abs(movementPrevious.MovementDiscountsCollection.Where(m => m.VoucherCode != null).Sum(m => m.DiscountValue)) * receipt.TransactionSign;

                            // Non-voucher discounts are reported as zero on a negative-sign
                            // receipt.
                            if (receipt.TransactionSign < 0)
                            {
                                oldDiscountsNotVoucher = 0.00m;
                            }

                            // For type "1" the WE, RE, RG and AG codes are empty. For type "2", WE
                            // and AG carry the store code, and RE and RG carry the fixed code in
                            // the code.
                            allCorrRow.Add(new CorrispettiviExportRow
                            {
                                // HEADER
                                TipoDocumento = typeCorr,
                                DataOrdine = dayExport,
                                CodiceCliente = storeCodeSAP,

                                CodiceWE = typeCorr == "1" ? "" : storeCodeSAP,
                                CodiceRE = typeCorr == "1" ? "" : "10500158",
                                CodiceRG = typeCorr == "1" ? "" : "10500158",
                                CodiceAG = typeCorr == "1" ? "" : storeCodeSAP,

                                //RIGA
                                DocRif = typeCorr + movement.MovementTime.ToString("yyMMdd") + storeCodeSAP.Substring(2, 8) + "9",
                                CodiceArticolo = movement.StyleId.ProductId.Code,
                                Quantita = Math.Abs(movement.Quantity),
                                CausaleRiga = movement.ReceiptId.TransactionSign == 1 ? "2" : "1",
                                Lordo = Math.Round(movement.GrossUnitValueVatIncluded * movement.Quantity, 2),
                                Sconto = Math.Round(oldDiscountsNotVoucher, 2),

                                PrezzoNetto = Math.Round(movement.GrossUnitValueVatIncluded * movement.Quantity / (1 + (vatRate / 100)), 2),
                                ScontoNetto = Math.Round(oldDiscountsNotVoucher / (1 + (vatRate / 100)), 2),
                                ImponibileNetto = Math.Round((movement.NetRowValueVatIncluded + oldDiscountsVoucher) / (1 + (vatRate / 100)), 2),

                                Tipo = typeCorr,
                                OrdineInterno = null,
                                BuonoId = voucher?.VoucherCode,
                                BuonoData = voucher?.ExpireDate
                            });
                        }

                        // An advance row is added only when the order exists, is partially
                        // invoiced, has an advance value, and this receipt has at least one
                        // payment with code "ADV".
                        if (receipt.OrderId != null)
                        {
                            Orders order = await unitOfWork.Query<Orders>().FirstOrDefaultAsync(x => x.OrderId == receipt.OrderId);
                            if (order != null)
                            {
                                if (order.SaleState == OrderSaleState.PartialInvoiced)
                                {
                                    if (order.AdvancePayedValue != null)
                                    {
                                        if (receipt.ReceiptPaymentsCollection.Count(x => x.PosPaymentTypeId.Code == "ADV") > 0)
                                        {
                                            var prezzoAnticipoUnitario = order.AdvancePayedValue;

                                            // One negative "ZANTICIPO" line of quantity 1 carries
                                            // the whole advance. Its DocRif always starts with "1"
                                            // and uses the receipt day instead of the movement
                                            // time.
                                            allCorrRow.Add(new CorrispettiviExportRow
                                            {
                                                // HEADER
                                                TipoDocumento = typeCorr,
                                                DataOrdine = dayExport,
                                                CodiceCliente = storeCodeSAP,

                                                CodiceWE = typeCorr == "1" ? "" : storeCodeSAP,
                                                CodiceRE = typeCorr == "1" ? "" : "10500158",
                                                CodiceRG = typeCorr == "1" ? "" : "10500158",
                                                CodiceAG = typeCorr == "1" ? "" : storeCodeSAP,

                                                // RIGA
                                                DocRif = "1" + receipt.Day.ToString("yyMMdd") + storeCodeSAP.Substring(2, 8) + "9",
                                                CodiceArticolo = "ZANTICIPO",
                                                Quantita = Math.Abs(1),
                                                CausaleRiga = receipt.TransactionSign == 1 ? "2" : "1",
                                                Lordo = -Math.Round(prezzoAnticipoUnitario, 2),
                                                Sconto = (0.00M),
                                                PrezzoNetto = -Math.Round(prezzoAnticipoUnitario, 2),
                                                ScontoNetto = (0.00M),
                                                ImponibileNetto = -Math.Round(prezzoAnticipoUnitario, 2),

                                                Tipo = typeCorr,
                                                OrdineInterno = null,
                                                BuonoId = voucher?.VoucherCode,
                                                BuonoData = voucher?.ExpireDate
                                            });
                                        }
                                    }
                                }
                            }
                        }

                        // Voucher-discount rows are built only for positive-sign receipts. Inside
                        // this block the sign is positive, so the amounts below always take their
                        // negated branch.
                        if (receipt.TransactionSign > 0)
                        {
                            // The discounts of all this receipt's movements are grouped by voucher
                            // code, giving one row per distinct code.
                            var voucherDiscountsGroupedByVouchers = unitOfWork.Query<MovementDiscounts>()
                            .Where(x => x.VoucherCode != null && x.MovementId.ReceiptId == receipt)
                            .GroupBy(g => g.VoucherCode);

                            foreach (var voucherDiscounts in voucherDiscountsGroupedByVouchers)
                            {
                                // The VAT rate comes from the first discount's movement only. If
                                // one code's discounts span several rates, all of them are netted
                                // at that single rate.
                                var unitDiscount = voucherDiscounts.First();
                                var mValue = voucherDiscounts.Sum(x => x.DiscountValue);
                                var mVatRate = unitDiscount.MovementId.VatRate;

                                // For a total of 12.20 at VAT 22, prezzoNetto is 10.00, and the
                                // row shows Lordo -12.20 and PrezzoNetto -10.00.
                                var prezzoNetto = Math.Round(mValue / (1 + (decimal)mVatRate / 100), 2);

                                allCorrRow.Add(new CorrispettiviExportRow
                                {
                                    // HEADER
                                    TipoDocumento = typeCorr,
                                    DataOrdine = dayExport,
                                    CodiceCliente = storeCodeSAP,

                                    CodiceWE = "",
                                    CodiceRE = "",
                                    CodiceRG = "",
                                    CodiceAG = "",

                                    // RIGA
                                    DocRif = "1" + receipt.Day.ToString("yyMMdd") + storeCodeSAP.Substring(2, 8) + "9",
                                    CodiceArticolo = voucherDiscounts.Key.Split("|")[0],
                                    Quantita = decimal.One,
                                    CausaleRiga = receipt.TransactionSign == 1 ? "2" : "1",
                                    Lordo = receipt.TransactionSign > 0 ? (-Math.Round(mValue, 2)) : Math.Round(mValue, 2),
                                    Sconto = 0.00M,
                                    PrezzoNetto = receipt.TransactionSign > 0 ? -prezzoNetto : prezzoNetto,
                                    ScontoNetto = 0.00M,
                                    ImponibileNetto = receipt.TransactionSign > 0 ? -prezzoNetto : prezzoNetto,

                                    Tipo = typeCorr,
                                    OrdineInterno = null,
                                    BuonoId = null,
                                    BuonoData = null
                                });
                            }
                        }

                        // Vouchers at the end
                        foreach (var vm in redemptionVoucherMovements)
                        {
                            // A voucher is loaded per movement to get its payment type's external
                            // code and expiry date. The empty fallback only covers a missing
                            // generator.
                            var unitVm = await unitOfWork.Query<Vouchers>().FirstOrDefaultAsync(x => x.VoucherCode == vm.VoucherCode);

                            // The movement value is exported as is, with no VAT removed. Lordo,
                            // PrezzoNetto and ImponibileNetto are all equal, and CausaleRiga is
                            // always "2".
                            var prezzoNetto = Math.Round(vm.Value, 2);

                            allCorrRow.Add(new CorrispettiviExportRow
                            {
                                // HEADER
                                TipoDocumento = typeCorr,
                                DataOrdine = dayExport,
                                CodiceCliente = storeCodeSAP,

                                CodiceWE = "",
                                CodiceRE = "",
                                CodiceRG = "",
                                CodiceAG = "",

                                // RIGA
                                DocRif = "1" + receipt.Day.ToString("yyMMdd") + storeCodeSAP.Substring(2, 8) + "9",
                                CodiceArticolo = unitVm.VoucherGeneratorId?.PosPaymentTypeId.ExternalCode ?? "",
                                Quantita = decimal.One,
                                CausaleRiga = "2",
                                Lordo = prezzoNetto,
                                Sconto = 0.00M,
                                PrezzoNetto = prezzoNetto,
                                ScontoNetto = 0.00M,
                                ImponibileNetto = prezzoNetto,

                                Tipo = typeCorr,
                                OrdineInterno = null,
                                BuonoId = unitVm.VoucherCode,
                                BuonoData = prezzoNetto > 0 ? unitVm.ExpireDate : new DateTime(2099, 12, 31)
                            });
                        }
                    }
                }

                // When no rows were built, no file is written, but closes are still marked in a
                // scheduled run.
                if (allCorrRow.Any())
                {
                    // dayExport is already a plain date, so rows from different stores and closes
                    // on the same day share one file.
                    var correnti = allCorrRow
                        .GroupBy(row => row.DataOrdine.Date);

                    foreach (var currentCorr in correnti)
                    {
                        var currentCorrK = "E030_corrispettivi_";
                        // Rows are sorted by document type, then store code, within each file. The
                        // final argument tells CreateCsv whether this is a date-range run.
                        var currentLista = currentCorr.OrderBy(x => x.TipoDocumento).ThenBy(x => x.CodiceCliente).ToList();

                        await CreateCsv(currentLista, currentCorrK, currentCorr.Key, _onDemandFrom != null);
                    }

                    LogHelper.LogInfo("Finish exporting E030_corrispettivi");
                }

                // Closes are marked as exported only after the CSV files are written. If CreateCsv
                // fails, the closes stay unmarked and a scheduled run picks them up again.
                if (_onDemandFrom == null)
                {
                    // Each close is marked with its store code, notes, export day and close id.
                    // The re-enumerated selection must therefore still match the closes that were
                    // exported.
                    foreach (var storeDayClose in storeDayCloses)
                    {
                        DateTime dayExport = (storeDayClose.OpenDayTime ?? storeDayClose.CertifyTime).Date;
                        await documentServices.MarkDocumentAsExported("CORR", storeDayClose.StoreId.Code, storeDayClose.Notes, dayExport, storeDayClose.StoreDayCloseId.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Concatenating the exception includes its full text and stack trace in the log
                // and the email.
                var err = "Error exporting E030_Corrispettivi: " + ex;
                LogHelper.LogError(err);

                // Date-range runs only log the error, while scheduled runs also send an alert
                // email. In both cases the exception is not rethrown, so the caller sees a normal
                // completion.
                if (_onDemandFrom == null)
                {
                    await SendAlertEmail(ApiEntity.ExportErrorEmail, err, true);
                }
            }
        }
    }
}
