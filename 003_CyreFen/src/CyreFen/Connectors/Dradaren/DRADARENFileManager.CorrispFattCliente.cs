/*
 * Builds customer invoice and credit/debit note rows, one per sold movement, from closed store
 * days and writes them to CSV files, one call per order date. In scheduled mode it takes the days
 * not yet exported under "CFC", and in on-demand mode the days in a date range; both keep only
 * company 1, store ids other than 1 and stores that are not multi-brand. For each day it loads the
 * invoiced receipts, their vouchers, contact and movements, then groups all rows by date for
 * CreateCsv. After the files are written, scheduled runs mark every selected day as exported.
 * Errors are logged, and emailed only in scheduled mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using DevExpress.Xpo;
using IposConnectors;
using CyreFen.Connectors.Dradaren.Models;
using CyreFen.ConnectorsServices;
using ZalleVel.Basics;
using ZalleVel.MELRATRA;
using IposModels.Login;
using SydaBex.Interfaces;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.FileIO;
using CsvHelper;
using CsvHelper.Configuration;
using IposConnectorsScheduler.Types;
using DevExpress.Data.Linq.Helpers;
using ZalleVel.Enums;

namespace CyreFen.Connectors.Dradaren
{
    public partial class DRADARENFileManager : BravadorConnector
    {

        public async Task ExportCorrispFattCliente()
        {
            try
            {
                LogHelper.LogInfo("Exporting CorrispFattCliente");

                // Both the export folder and the save folder are checked before any query runs.
                CheckDirExists(_exportFilePath);
                CheckDirExists(_saveExportFilePath);

                // The service is used only at the end, to mark days as exported in scheduled mode.
                DocumentServices ds = new DocumentServices(unitOfWork);

                var rows = new List<CorrispFattClienteExportRow>();

                IEnumerable<StoreDayCloses> storeDayCloses;

                // Export closed store-day that were not yet exported
                if (_onDemandFrom == null)
                {
                    var notExportedDays = GetStoreDayClosesNotExported("CFC");
                    storeDayCloses = notExportedDays.Where(x => x.StoreId.CompanyId.CompanyId == 1 && x.StoreId.StoreId != 1 && !x.StoreId.IsMultiBrand);
                }
                // Export closed store-day between dates
                else
                {
                    var storeDayClosesBetween = GetStoreDayClosesBetweenDates();
                    storeDayCloses = storeDayClosesBetween.Where(x => x.StoreId.CompanyId.CompanyId == 1 && x.StoreId.StoreId != 1 && !x.StoreId.IsMultiBrand);
                }

                foreach (var storeDayClose in storeDayCloses)
                {
                    LogHelper.LogInfo($"Exporting CorrispFattCliente for store {storeDayClose.StoreId.Code} and store-day close {storeDayClose.StoreDayCloseId}");

                    // The first ten characters of this value feed CodiceRE and CodiceRG through
                    // Substring(2, 8), so it must be at least 10 characters long; a shorter value
                    // throws and ends up in the catch block.
                    string codiceWE = await GetSapCommitente(storeDayClose.StoreId.StoreId);

                    // The order date is the day the store opened, or the certification date when
                    // OpenDayTime is null; the same rule is repeated when the days are marked.
                    var dataOrdine = storeDayClose.OpenDayTime?.Date ?? storeDayClose.CertifyTime.Date;
                    // Only receipts with an invoice number are kept, and a receipt is dropped if
                    // any of its movements has a product whose Attribute4 code is "NE".
                    var receipts = await unitOfWork.Query<Receipts>().Where(r => r.StoreDayCloseId.StoreDayCloseId == storeDayClose.StoreDayCloseId && r.InvoiceNumber != null && !r.MovementsCollection.Any(mc => mc.StyleId.ProductId.Attribute4Id != null && mc.StyleId.ProductId.Attribute4Id.Code == "NE")).ToListAsync();

                    foreach (var receipt in receipts)
                    {
                        // Voucher movements match the receipt either through ReceiptId or, when
                        // ReceiptId is null, through receipt number, day, store and cash register
                        // together.
                        var voucherMovements = await unitOfWork.Query<VoucherMovements>().Where(vm =>
                            (vm.ReceiptId == null && vm.ReceiptNumber == receipt.ReceiptNumber && vm.ReceiptDay == receipt.Day && vm.StoreId == receipt.StoreId && vm.CashRegister == receipt.CashRegister)
                            || vm.ReceiptId == receipt.ReceiptId).Select(x=>x.VoucherCode).ToListAsync();
                        // The Vouchers table is queried only when codes were found; the first
                        // voucher whose generator type is "ECN" supplies BuonoID, otherwise
                        // BuonoID stays null.
                        var voucher = (voucherMovements != null && voucherMovements.Count > 0) ? (await unitOfWork.Query<Vouchers>().Where(x => voucherMovements.Contains(x.VoucherCode)).ToListAsync())?.FirstOrDefault(x => x.VoucherGeneratorId.VoucherType == "ECN") : null;

                        var movements = await unitOfWork.Query<Movements>().Where(m => m.ReceiptId == receipt).ToListAsync();

                        // The type comes from the first payment only: category NOT_PAID gives "2",
                        // otherwise TransactionSign 1 gives "3" and any other sign gives "4". For
                        // example, a paid receipt with sign -1 becomes "4".
                        var tipoDocumento = receipt.ReceiptPaymentsCollection.FirstOrDefault()?.PosPaymentTypeId.CategoryCode == "NOT_PAID" ? "2" : // fattura immediata accompagnatoria
                            (receipt.TransactionSign == 1 ? "3" : "4"); // rispettivamente nota di credito e nota di addebito

                        var externalStoreCode = storeDayClose.StoreId.ExternalCode ?? "SAP_STORE_CODE";

                        // The contact on the receipt's invoice takes priority; the receipt's own
                        // contact is the fallback.
                        var contactId = unitOfWork.Query<Invoices>().FirstOrDefault(i => i.ReceiptId == receipt)?.ContactId ?? receipt.ContactId;
                        var contact = contactId;

                        // The fallback country with key 1 feeds only the IsUE check for
                        // PIVAInternazionale; Nazione reads contact.CountryId directly and is
                        // empty when that is null.
                        var country = contact.CountryId ?? unitOfWork.GetObjectByKey<Countries>(1);

                        // CodiceClienteFinale takes the last 16 characters of this hyphen-free id,
                        // so the id must have at least 16 characters.
                        var ocid = contact.ContactId.ToString().Replace("-", "");

                        foreach (var movement in movements)
                        {
                            // VatRate is a percentage, and net amounts divide by (1 + rate/100);
                            // for example, a gross of 122.00 at 22 gives 100.00.
                            decimal vatRate = (decimal)movement.VatRate;

                            var invoiceN = (string)null;

                            // For a returned product, the original movement is loaded by key and
                            // its invoice number is appended to DocRif. For example, type "4",
                            // invoice "F100" and original "F090" give "4F100_F090".
                            if(movement.ReturnProductMovementId != null)
                            {
                                var cambio = unitOfWork.GetObjectByKey<Movements>(movement.ReturnProductMovementId);
                                if (cambio.InvoiceNumber != null)
                                    invoiceN = cambio.InvoiceNumber;
                            }

                            // For type "4", Lordo, PrezzoNetto and ImponibileNetto are made
                            // positive, and Sconto and ScontoNetto are fixed at 1. For other
                            // types, gross keeps the quantity's sign (10.50 × -2 = -21.00) and
                            // discounts are negated absolute values. An EIDestinationCode
                            // containing "@" goes to PEC and anything else goes to
                            // CodiceDestinatarioFE; both are null when there is no code.
                            rows.Add(new CorrispFattClienteExportRow
                            {
                                TipoDocumento = tipoDocumento,
                                DataOrdine = dataOrdine,
                                NumeroFattura = movement.InvoiceNumber,
                                CodiceCliente = externalStoreCode,
                                CodiceWE = "",
                                CodiceRE = "FT" + codiceWE.Substring(2, 8),
                                CodiceRG = "FT" + codiceWE.Substring(2, 8),
                                CodiceAG = "",
                                DocRif = invoiceN != null ? tipoDocumento + movement.InvoiceNumber + "_" + invoiceN : tipoDocumento + movement.InvoiceNumber,
                                CodiceClienteFinale = ocid.Substring(ocid.Length - 16, 16),
                                RagioneSociale = contact.IsLegalPerson ? (contact.FirstName.Trim()) : ((contact.LastName.Trim()) + " " + (contact.FirstName.Trim())),
                                Indirizzo = GetAddress(contact),
                                Cap = contact.PostalCode ?? "",
                                Citta = contact.City ?? "",
                                Provincia = contact.RegionCode ?? "",
                                Nazione = contact.CountryId?.CodeISO3 ?? "",
                                PIVA = contact.IsLegalPerson ? contact.VatCode : contact.FiscalCode,
                                PIVAInternazionale = contact.IsLegalPerson && country.IsUE && contact.VatCode != null ? (contact.VatCode) : "",
                                CodiceFiscale = contact.IsLegalPerson ? contact.VatCode : contact.FiscalCode,
                                CodiceDestinatarioFE = (contact.EIDestinationCode != null) ? (contact.EIDestinationCode.Contains("@") ? "" : contact.EIDestinationCode) : null,
                                PEC = (contact.EIDestinationCode != null) ? (contact.EIDestinationCode.Contains("@") ? contact.EIDestinationCode : "") : null,

                                CodiceArticolo = movement.StyleId.ProductId.Code,
                                Quantita = Math.Abs(movement.Quantity),
                                CausaleRiga = movement.ReceiptId.TransactionSign < 0 ? "4" : "2",
                                Lordo = (tipoDocumento == "4") ? Math.Abs(Math.Round(movement.GrossUnitValueVatIncluded * movement.Quantity, 2)) : Math.Round(movement.GrossUnitValueVatIncluded * movement.Quantity, 2),
                                Sconto = (tipoDocumento == "4") ? (decimal)1 : (decimal)(-1) * Math.Round(Math.Abs(movement.RowDiscountValue), 2),
                                PrezzoNetto = (tipoDocumento == "4") ? Math.Abs(Math.Round(movement.GrossUnitValueVatIncluded * movement.Quantity / (1 + vatRate / 100), 2)) : Math.Round(movement.GrossUnitValueVatIncluded * movement.Quantity / (1 + vatRate / 100), 2),
                                ScontoNetto = (tipoDocumento == "4") ? (decimal)1 : (decimal)(-1) * Math.Round(Math.Abs(movement.RowDiscountValue) / (1 + vatRate / 100), 2),
                                ImponibileNetto = (tipoDocumento == "4") ? Math.Abs(Math.Round(movement.NetRowValueVatIncluded / (1 + vatRate / 100), 2)) :  Math.Round(Math.Abs(movement.NetRowValueVatIncluded) / (1 + vatRate / 100), 2), // prezzo netto - sconto netto
                                Tipo = tipoDocumento,

                                OrdineInterno = null,
                                BuonoID = voucher?.VoucherCode,
                                BuonoData = (DateTime?)null,
                                AltriDatiGestionali_TipoDato = "SCONTRINO",
                                AltriDatiGestionali_RiferimentoTesto = (movement.ReceiptId.FiscalPrinterSN + "|" + movement.ReceiptId.Day.ToString("yyyy-MM-dd") + "|" 
                                + movement.ReceiptId.ZReportNumber + "|" + movement.ReceiptId.ReceiptNumber + "|"),
                                AltriDatiGestionali_RiferimentoData = movement.ReceiptId.Day
                            });
                        }
                    }
                }

                // When no rows were produced no file is created, but in scheduled mode the days
                // are still marked below.
                if (rows.Any())
                {
                    // Rows from different stores that share a date go into the same group, and so
                    // into a single CreateCsv call.
                    var groupedRows = rows.GroupBy(row => row.DataOrdine.Date); // raggruppo in base alla giornata corrente


                    foreach (var groupedRow in groupedRows)
                    {
                        var fileNameBase = "E035_fatture_";
                        var sendOnApi = groupedRow.ToList();

                        // The last argument tells CreateCsv whether this is an on-demand run.
                        await CreateCsv(sendOnApi, fileNameBase, (DateTime?)groupedRow.Key, _onDemandFrom != null);
                    }

                    LogHelper.LogInfo("Done exporting E035_fatture");
                }

                // Days are marked only in scheduled mode, and only after the CSV files are written.
                // A failure while creating files therefore leaves those days unmarked.
                if (!_onDemandFrom.HasValue)
                {

                    // The same filtered day sequence selected at the start is enumerated again
                    // here.
                    foreach (var storeDayClose in storeDayCloses)
                    {

                        DateTime dataOrdine = (storeDayClose.OpenDayTime?.Date ?? storeDayClose.CertifyTime.Date);

                        // Each day is recorded with its store code, notes, order date and close id
                        // under the "CFC" key, which is the key GetStoreDayClosesNotExported was
                        // queried with.
                        await ds.MarkDocumentAsExported("CFC", storeDayClose.StoreId.Code, storeDayClose.Notes, dataOrdine, storeDayClose.StoreDayCloseId.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // The whole exception, including its stack trace, goes into both the log and the
                // alert text.
                var ss = "Error exporting E035_Fatture: " + ex;
                LogHelper.LogError(ss);

                // On-demand runs only log the error; scheduled runs also send the alert email.
                if (_onDemandFrom == null)
                    await SendAlertEmail(ApiEntity.ExportErrorEmail, ss, true);
            }
        }
    }   
}
