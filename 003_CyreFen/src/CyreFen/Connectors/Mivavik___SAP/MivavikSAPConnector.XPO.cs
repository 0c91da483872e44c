/*
 * Exports unexported fiscal receipts to SAP as POSLog transactions, and moves processed CSV files
 * or their folders to a destination directory. ExportReceiptsToPosLog reads receipts through the
 * shared unitOfWork and builds a PosLogType for each with GetPosLog. It wraps the serialized XML
 * in a SOAP envelope with SetEnvelope and posts it with SendToSAP, marking a receipt exported only
 * after the post succeeds. GetPosLog fills the transaction header, then CreateRetailTransaction
 * adds product, tender, tax and customer data in that order. The sequenceNumber field is shared:
 * product lines leave it at the last row index and each tax line increments it, so tax lines must
 * be built after product lines.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using IxRetail.Namespace;
using System;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using CyreFen.Connectors.Mivavik___SAP.Models;
using System.Xml;
using System.Xml.Serialization;
using JsonSerializer = System.Text.Json.JsonSerializer;

namespace CyreFen.Connectors.Mivavik___SAP
{
    public partial class MivavikSAPConnector : BravadorConnector
    {
        /// <summary>
        /// Decides between moving a single file and moving a whole folder by comparing the file's
        /// location with the import root (importFilePath). A file directly in the root is moved on
        /// its own; a file anywhere else is treated as living in its own batch folder, which is
        /// moved as a unit.
        /// </summary>
        public void MoveCsvFile(string csvName, string csvLocation, string destinationPath)
        {
            string sourceFilePath = Path.Combine(csvLocation, csvName);
            // Where the file would sit if it were directly in the import root; used only for the
            // equality check below.
            string processingFilePath = Path.Combine(importFilePath, csvName);

            try
            {
                // Ensure destination path exists
                if (!Directory.Exists(destinationPath))
                {
                    Directory.CreateDirectory(destinationPath);
                }

                // Plain string comparison, so the same directory written differently (for example
                // with a trailing separator) takes the folder branch.
                if (sourceFilePath == processingFilePath)
                {
                    // Step 1: Move the CSV file to the output directory if in root
                    string destinationFilePathInDirectory = Path.Combine(destinationPath, csvName);
                    // overwrite: true replaces a same-named file already in the destination
                    // instead of failing.
                    File.Move(sourceFilePath, destinationFilePathInDirectory, overwrite: true);

                    Console.WriteLine($"File moved from {sourceFilePath} to {destinationFilePathInDirectory}");
                    LogHelper.LogInfo($"Successfully processed file {csvName}");
                }
                else
                {
                    // Step 2: Move the entire folder to the destination path
                    string sourceFile = csvLocation;
                    // The last path segment of csvLocation, e.g. a location ending in "in/batch1"
                    // gives "batch1". If the location ends with a separator, GetFileName returns
                    // an empty string.
                    string folderName = Path.GetFileName(sourceFile);
                    string folderEnd = Path.Combine(destinationPath, folderName);
                    // Check if the destination folder doesn't exist
                    if (!Directory.Exists(folderEnd))
                    {
                        // Moves the folder with everything in it, not only the CSV.
                        Directory.Move(sourceFile, folderEnd);
                        Console.WriteLine($"Moved folder {folderName} to {folderEnd}");
                        LogHelper.LogInfo($"Successfully moved folder {folderName}");
                    }
                    else
                    {
                        //Folder is already in the destination
                        string sourceFilePathEnd = Path.Combine(sourceFile, csvName);
                        string destinationFilePath = Path.Combine(folderEnd, csvName);

                        // Only the CSV is moved into the existing folder; other files left in the
                        // source folder stay behind.
                        File.Move(sourceFilePathEnd, destinationFilePath, overwrite: true);
                        // Non-recursive delete, so it throws an IOException if the source folder
                        // still holds anything after the CSV is moved. That exception reaches the
                        // catch below.
                        Directory.Delete(sourceFile, false);
                        Console.WriteLine($"Moved file {csvName} to existing folder {folderName}");
                        LogHelper.LogInfo($"Successfully moved file to existing folder");
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred: " + ex.Message);
                LogHelper.LogError($"Error moving {sourceFilePath}: {ex.Message}");
                // After logging, the caller still receives the original exception and decides
                // whether processing stops.
                throw; // Re-throw to handle upstream
            }
        }

        /// <summary>
        /// Creates the directory if it is missing. Failures are logged and swallowed, so callers
        /// get no signal that the directory may not exist.
        /// </summary>
        private void CheckDirExists(string dir)
        {
            try
            {
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }
        /// <summary>
        /// Receipts are processed one at a time, each sent before the next is built. The first
        /// exception ends the loop, and receipts already handled in this run stay flagged as
        /// exported.
        /// </summary>
        private async Task ExportReceiptsToPosLog()
        {
            try
            {
                // Query for receipts with ExportedToRdbms = false and FiscalReceiptNr > 0
                var xpQuery = new XPQuery<Receipts>(unitOfWork);

                // ToList materializes the candidates before the loop, so the flag changes made in
                // the loop do not alter the set being iterated.
                var productReceipts = xpQuery.Where(r => !r.ExportedToRdbms && r.FiscalReceiptNr > 0)
                    .ToList();




                foreach (var productReceipt in productReceipts)
                {

                    // The lookup keeps only a receipt with a negative FiscalReceiptNr matching
                    // PosId, Oid and StoreId. When none is found, voucherReceipt is null and the
                    // tax and total steps treat the receipt as having no voucher.
                    var voucherReceipt = xpQuery
    .Where(r => r.PosId == productReceipt.PosId && r.FiscalReceiptNr!=null && r.FiscalReceiptNr < 0 && r.Oid == productReceipt.Oid && r.StoreId == productReceipt.StoreId)
    .FirstOrDefault();


                    // Generate POSLog XML
                    var soapXml = SetEnvelope(GetPosLog(productReceipt, voucherReceipt).SerializeObject());

                    // Send to SAP
                    await SendToSAP(soapXml, productReceipt);

                    // Mark the receipt as exported
                    productReceipt.ExportedToRdbms = true;
                    // Runs only after SendToSAP returned without throwing, so a receipt rejected
                    // by SAP keeps ExportedToRdbms false and is picked up again by the next run.
                    productReceipt.Save();

                    LogHelper.LogInfo($"Receipt {productReceipt.ReceiptId} export completed.");
                }

                Console.WriteLine("Export process completed.");
            }
            catch (Exception ex)
            {
                // Errors are only logged here and not rethrown, so callers of this method see a
                // completed task even when the export stopped early.
                LogHelper.LogError($"Error exporting receipts: {ex.Message}");
                Console.WriteLine($"Error exporting receipts: {ex.Message}");
            }
        }



        /// <summary>
        /// Posts the envelope to URL with the shared client. Any non-success status becomes an
        /// exception carrying the response body, which ExportReceiptsToPosLog relies on to skip
        /// marking the receipt.
        /// </summary>
        private async Task SendToSAP(
        string soapXml, Receipts receipt)
        {

            var content = new StringContent(soapXml, Encoding.UTF8);
            // Replaces the content type set by StringContent, so the request is sent as text/xml
            // with the charset added on the next line.
            content.Headers.ContentType = new MediaTypeHeaderValue("text/xml");
            content.Headers.ContentType.CharSet = "utf-8";


            var response = await client.PostAsync(URL, content);

            if (response.IsSuccessStatusCode)
            {
                LogHelper.LogInfo($"Receipt {receipt.ReceiptId} exported successfully.");
            }
            else
            {
                var error = await response.Content.ReadAsStringAsync();
                throw new Exception($"Failed to export receipt {receipt.ReceiptId} , Error :{error}");
            }
        }




        /// <summary>
        /// The already serialized PosLog XML becomes the string value of RawPoslogString.
        /// XmlSerializer escapes it as text, so the inner document travels as escaped characters
        /// inside the SOAP body rather than as nested elements.
        /// </summary>
        private static String SetEnvelope(string escapedXml)
        {
            var envelope = new SoapEnvelope
            {
                Body = new SoapBody
                {
                    PostTransaction = new PostTransaction
                    {
                        RawPoslogString = escapedXml
                    }
                }
            };

            XmlWriterSettings writingSettings = new XmlWriterSettings
            {
                OmitXmlDeclaration = true, // Rimuove <?xml version="1.0" encoding="utf-16"?>
                Encoding = new UTF8Encoding(false), // Evita BOM
                Indent = true
            };

            var sb = new StringBuilder();
            var serializer = new XmlSerializer(typeof(SoapEnvelope));
            using (var writer = XmlWriter.Create(sb, writingSettings))
            {
                serializer.Serialize(writer, envelope);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Assembles one PosLog holding a single transaction: the header from CreateTransaction,
        /// then the POS properties, then the retail part built from the product receipt and the
        /// optional voucher receipt.
        /// </summary>
        private PosLogType GetPosLog(Receipts receiptProducts,
    Receipts receiptVoucher)
        {
            try
            {
                // Create the root PosLog object
                var posLog = new PosLogType();

                // Create a new Transaction object
                var transaction = CreateTransaction(receiptProducts);

                // Add POS transaction properties
                CreatePosTransactionProperties(transaction.PosTransactionProperties, receiptProducts);

                // Create the RetailTransaction object and add line items and total flags
                transaction.RetailTransaction = CreateRetailTransaction(receiptProducts, receiptVoucher);

                // Add the transaction to the PosLog object
                posLog.Transaction.Add(transaction);

                return posLog;
            }
            catch (Exception ex)
            {
                // Any failure while building is rethrown as a new exception whose message names
                // the receipt number and store code. Only the inner message text is kept in it.
                string errorMessage = $"Error exporting receiptNumber: {receiptProducts.ReceiptNumber} for storeCode {receiptProducts.StoreId.Code} Error message: {ex.Message}";
                throw new Exception(errorMessage);
            }
        }

        /// <summary>
        /// Creates the main transaction object.
        /// </summary>
        private static TransactionType CreateTransaction(Receipts receipt)
        {
            // Most header fields are fixed values. Both begin and end times come from CreateTime,
            // and the currency is reached through the store's country.
            return new TransactionType
            {
                RetailStoreId = receipt.StoreId.Code,
                OrganizationId = "1",
                BusinessDayDate = receipt.Day,
                CancelFlag = false,
                CancelFlagSpecified = true,
                AppVersion = "16.0.6.0.86 - 4.0.0 - 0.0",
                TrainingModeFlag = false,
                TrainingModeFlagSpecified = true,
                OfflineFlag = false,
                OfflineFlagSpecified = true,
                TransactionTypeProperty = "RETAIL_SALE",
                WorkstationId = receipt.CashRegister.ToString(),
                TillId = receipt.ReceiptBarcode,
                CashDrawerId = "1",
                SequenceNumber = receipt.ReceiptNumber.ToString(),
                BeginDateTime = receipt.CreateTime,
                EndDateTime = receipt.CreateTime,
                EndDateTimeSpecified = true,
                OperatorId = receipt.CashierUserId.UserName,
                CurrencyCode = receipt.StoreId.CountryId.CurrencyId.CurrencyId
            };
        }



        /// <summary>
        /// Creates the RetailTransaction object and adds line items and total flags.
        /// </summary>
        private RetailTransactionType CreateRetailTransaction(
            Receipts receiptProducts,
            Receipts receiptVoucher)
        {
            // CreateTaxLineItems later sets RoundedTotal to 0.00, so the TotalAmount assigned here
            // does not remain in the output.
            var retailTransaction = new RetailTransactionType
            {
                TransactionStatus = "Delivered",
                TypeCode = "Transaction",
                RoundedTotal = receiptProducts.TotalAmount
            };

            // Create and add LineItems
            CreateProductsLineItems(receiptProducts, retailTransaction);

            // Create and add tender LineItems
            CreateTenderLineItems(receiptProducts, receiptVoucher, retailTransaction);

            //Add VAT LineItems and Totals
            CreateTaxLineItems(receiptProducts, receiptVoucher, retailTransaction);

            // Create then add Customer object
            CreateCustomerObject(receiptProducts, retailTransaction);

            return retailTransaction;
        }

        /// <summary>
        /// Creates the Customer object and adds it to the RetailTransaction.
        /// </summary>
        private static void CreateCustomerObject(
            Receipts receipt,
            RetailTransactionType retailTransaction)
        {
            // No customer data is written when the receipt has no invoice contact.
            if (receipt.InvoiceContactId != null)
            {
                retailTransaction.Customer = new PoslogCustomerType
                {
                    ActiveFlag = false,
                    Address = new PoslogAddressType(),
                    EMail = receipt.InvoiceContactId.Email,
                    AlternateKey =
                    {
                        new PoslogAlternateKeyType
                        {
                            // Both alternate keys carry the same contact id and differ only in
                            // TypeCode.
                            AlternateId = receipt.InvoiceContactId.ContactId.ToString(),
                            TypeCode = "XSTORE_ID"
                        },
                        new PoslogAlternateKeyType
                        {
                            AlternateId = receipt.InvoiceContactId.ContactId.ToString(),
                            TypeCode = "XSTORE_CUST_ID"
                        }
                    }
                };

                // The loyalty account and EmployeeSaleId are set only when the contact has a
                // non-empty card barcode.
                if (!string.IsNullOrEmpty(receipt.InvoiceContactId?.CardBarcode))
                {
                    retailTransaction.CustomerAccount = new CustomerAccountType
                    {
                        LoyaltyAccount = new LoyaltyAccountType
                        {
                            TypeCode = "LOYALTY",
                            LoyaltyAccountId = receipt.InvoiceContactId.CardBarcode
                        }
                    };

                    retailTransaction.EmployeeSaleId = receipt.CashierUserId.Oid.ToString();
                }
            }
        }

        /// <summary>
        /// Creates LineItemTypes for each movement and adds them to the RetailTransaction.
        /// </summary>
        private void CreateProductsLineItems(
            Receipts receipt,
            RetailTransactionType retailTransaction)
        {
            // Rows are emitted in ReceiptRowIndex order. The shared sequenceNumber ends at the
            // last row's index, and CreateTaxLineItems continues numbering from there.
            foreach (var movement in receipt.MovementsCollection.OrderBy(m => m.ReceiptRowIndex))
            {
                sequenceNumber = movement.ReceiptRowIndex;

                var lineItem = new LineItemType
                {
                    EntryMethod = "Keyed",
                    VoidFlag = false,
                    VoidFlagSpecified = true,
                    SequenceNumber = sequenceNumber.ToString(),
                    BeginDateTime = receipt.CreateTime,
                    BeginDateTimeSpecified = true,
                    EndDateTime = receipt.CreateTime,
                    EndDateTimeSpecified = true
                };

                //In xstore SAP le fattura con l'articolo pieno
                decimal grossValue = Math.Round(movement.NetRowValueVatIncluded, 2);
                // Sums only the discounts whose DiscountPercentage equals 1. With no such
                // discounts, the sum is 0 and the gross value from the row is kept.
                decimal? discountValue = movement.MovementDiscountsCollection.Where(x => x.DiscountPercentage == 1).Sum(x => x.DiscountValue);
                if (discountValue != 0)
                {
                    // When matching discounts exist, their summed value replaces the row's gross
                    // amount entirely rather than being subtracted from it.
                    grossValue = Math.Round((decimal)discountValue, 2);
                }
                decimal taxRate = ((decimal)movement.VatRate / 100);
                // Extracts the VAT already included in a gross price: gross × r / (1 + r). For
                // example, gross 122.00 at VatRate 22 gives r = 0.22 and 26.84 / 1.22 = 22.00.
                decimal vatAmount = Math.Round((grossValue * taxRate) / (1m + taxRate), 2);

                // A TransactionSign of zero or below produces return lines, so the same receipt
                // never mixes sale and return bodies.
                if (receipt.TransactionSign > 0)
                {
                    CreateSaleBody(movement, lineItem, vatAmount, grossValue);
                }
                else
                {
                    CreateReturnBody(receipt, movement, lineItem, vatAmount, grossValue);
                }

                retailTransaction.LineItem.Add(lineItem);
            }
        }




        /// <summary>
        /// Creates the VAT LineItems and the grand total and adds them to the RetailTransaction.
        /// </summary>
        private void CreateTaxLineItems(Receipts receiptProducts, Receipts receiptVoucher,
            RetailTransactionType retailTransaction)
        {
            // Groups the receipt's movements by VAT code. Each group's key drives one tax line,
            // and its first movement supplies the rate and location.
            var allVats = unitOfWork.Query<Movements>()
                .Where(m => m.ReceiptId == receiptProducts)
                .GroupBy(m => m.VatId.Code)
                .ToList();

            // Reads the Tax entries already attached to the Sale or Return part of the line items.
            // This method must therefore run after CreateProductsLineItems.
            foreach (var vat in allVats.Where(x => x.Key != "ZERO"))
            {
                decimal totalTaxableAmount;
                decimal totalTaxAmount;
                // Only Sale lines are summed for positive receipts and only Return lines
                // otherwise, matching how CreateProductsLineItems chose the body.
                if (receiptProducts.TransactionSign > 0)
                {
                    totalTaxableAmount = retailTransaction.LineItem
                            .Where(x => x.Sale != null)
                            .Sum(x => x.Sale.Tax
                                .Where(b => b.TaxGroupId == vat.Key).Sum(c => c.TaxableAmount)

                            );


                    totalTaxAmount = retailTransaction.LineItem
                            .Where(x => x.Sale != null)
                            .Sum(x => x.Sale.Tax
                                .Where(b => b.TaxGroupId == vat.Key).Sum(c => c.Amount)

                            );
                }
                else
                {
                    totalTaxableAmount = retailTransaction.LineItem
                            .Where(x => x.Return != null)
                            .Sum(x => x.Return.Tax
                                .Where(b => b.TaxGroupId == vat.Key).Sum(c => c.TaxableAmount)

                            );

                    totalTaxAmount = retailTransaction.LineItem
                            .Where(x => x.Return != null)
                            .Sum(x => x.Return.Tax
                                .Where(b => b.TaxGroupId == vat.Key).Sum(c => c.Amount)

                            );
                }

                // Pre-increment continues the product numbering. For example, if the last row
                // index was 5, the first tax line gets 6 and the next one 7.
                retailTransaction.LineItem.Add(new LineItemType
                {

                    SequenceNumber = (++sequenceNumber).ToString(),

                    BeginDateTime = receiptProducts.CreateTime,
                    BeginDateTimeSpecified = true,
                    EndDateTime = receiptProducts.CreateTime,
                    EndDateTimeSpecified = true,
                    VoidFlag = false,
                    VoidFlagSpecified = true,
                    Tax = new TaxType
                    {
                        TaxAuthority = "IT_VAT",
                        TaxableAmount = totalTaxableAmount,
                        Amount = totalTaxAmount,
                        Percent = ((decimal)vat.First().VatRate / 100),
                        TaxTypeProperty = "dtv:Vat",
                        VoidFlag = false,
                        TaxLocationId = vat.First().StoreId.CompanyId.CountryId.CodeISO2,
                        TaxGroupId = vat.First().VatId.Code,
                        TaxableAmountSpecified = true,
                        AmountSpecified = true,
                        PercentSpecified = true,
                        VoidFlagSpecified = true


                    }

                });
            }

            // The "ZERO" VAT code is excluded from the loop above and gets a single combined line
            // below instead.
            bool containsZero = allVats.Any(x => x.Key == "ZERO");


            if (receiptVoucher != null || containsZero)
            {
                // The zero-rate taxable amount adds the voucher receipt's movements to the
                // ZERO-coded movements, using NetUnitValueVatIncluded in both. With no voucher,
                // only the ZERO movements count.
                decimal totalZero = receiptVoucher != null ?
                    receiptVoucher.MovementsCollection.Sum(x => x.NetUnitValueVatIncluded)
                    + (allVats.Where(x => x.Key == "ZERO").Sum(g => g.Sum(m => m.NetUnitValueVatIncluded))) :
                    allVats.Where(x => x.Key == "ZERO").Sum(g => g.Sum(m => m.NetUnitValueVatIncluded));

                retailTransaction.LineItem.Add(new LineItemType
                {

                    SequenceNumber = (++sequenceNumber).ToString(),
                    BeginDateTime = receiptProducts.CreateTime,
                    BeginDateTimeSpecified = true,

                    EndDateTime = receiptProducts.CreateTime,
                    EndDateTimeSpecified = true,
                    VoidFlag = false,
                    VoidFlagSpecified = true,
                    Tax = new TaxType
                    {
                        TaxAuthority = "IT_VAT",
                        TaxableAmount = Math.Round(totalZero, 2),
                        Amount = 0.00M,
                        Percent = 0.00M,
                        TaxTypeProperty = "dtv:Vat",
                        VoidFlag = false,
                        TaxLocationId = receiptProducts.StoreId.CompanyId.CountryId.CodeISO2,
                        TaxGroupId = "ZERO",
                        TaxableAmountSpecified = true,
                        AmountSpecified = true,
                        PercentSpecified = true,
                        VoidFlagSpecified = true
                    }
                });
            }

            // With a voucher, the total is the voucher's payments minus the product receipt's
            // payments; without one, it is the product receipt's payments alone.
            var totalPayment = receiptVoucher != null ? receiptVoucher.ReceiptPaymentsCollection.Sum(rp => rp.Amount) - receiptProducts.ReceiptPaymentsCollection.Sum(rp => rp.Amount)
                : receiptProducts.ReceiptPaymentsCollection.Sum(rp => rp.Amount);

            var totalValue = new TotalType
            {
                TotalTypeProperty = "TransactionGrandAmount",
                Value = Math.Round((totalPayment * receiptProducts.TransactionSign), 2)
            };
            // Overwrites the TotalAmount set in CreateRetailTransaction, so the grand total is
            // carried only by the TransactionGrandAmount entry.
            retailTransaction.RoundedTotal = 0.00M;
            retailTransaction.RoundedTotalSpecified = true;
            retailTransaction.Total.Add(totalValue);
        }
    }
}
