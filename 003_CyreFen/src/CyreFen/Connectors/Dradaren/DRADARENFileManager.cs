/*
 * Builds the connector's CSV exports. These are receipt lines, stock levels, accounting totals,
 * per-store receipt totals, customer invoice data and month-end stock. Each export checks the two
 * export folders and gathers rows from an inline SQL query on the unit of work's connection, from
 * a stored procedure through ExecuteProcedureAsync, or from a stock service. It then shapes them
 * into a row model and hands the list to CreateCsv with a file-name prefix. The shared field
 * _onDemandFrom switches each export between a scheduled run and an on-demand run from a given
 * day, changing its date filter. Every export catches and logs its own errors without rethrowing,
 * and only scheduled runs send alert emails.
 */
using CsvHelper.Configuration;
using CyreFen.Connectors.Dradaren.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using ZalleVel.MELRATRA;
using DevExpress.Xpo;
using CyreFen.ConnectorsServices;
using SydaBex.Models;
using SydaBex.Services;
using SydaBex.Models.InterfaceModels;

namespace CyreFen.Connectors.Dradaren
{
    public partial class DRADARENFileManager: BravadorConnector
    {
        /// <summary>
        /// Exports one CSV line per receipt row, deposit extra row, payment row and
        /// commercial-discount row, for receipts of the open stores created after the start date.
        /// One SQL statement builds and orders all lines. The loop then renumbers the lines within
        /// each transaction and uppercases the reason text. A file is written only when at least
        /// one line exists.
        /// </summary>
        public async Task M02_ExportScontrinato()
        {
            // Any failure is caught below instead of reaching the caller, including a SQL error or
            // a column arriving with an unexpected type. The method then logs it and, on scheduled
            // runs only, emails an alert.
            try
            {
                LogHelper.LogInfo("Exporting M02_scontrinato");

                CheckDirExists(_exportFilePath);
                CheckDirExists(_saveExportFilePath);

                // Calculate the start date: previous day
                string formattedStartDate;
                // The start is the day before today, or the day before the requested on-demand
                // day, formatted as yyyy-MM-dd. The query matches CreateTime > @startDate with no
                // upper bound, so a scheduled run covers everything after the midnight that begins
                // yesterday, up to now.
                if (!_onDemandFrom.HasValue)
                {
                    formattedStartDate = DateTime.Now.AddDays(-1).Date.ToString("yyyy-MM-dd");
                }
                else
                {
                    // On-demand runs also step back one day, so asking for the 10th of a month
                    // gives the 9th as start.
                    formattedStartDate = _onDemandFrom.Value.AddDays(-1).Date.ToString("yyyy-MM-dd");
                }

                // Turn the open stores list into a comma-separated list of store id parameters
                var storeIdParameters = openedStores.Select((store, index) => "@storeId" + index).ToList();
                // storeIdParameters holds the names @storeId0, @storeId1 and so on, in
                // openedStores order. The joined text is spliced into every IN (...) clause, and
                // the loop further down binds each name to the store at the same index. Three
                // stores give '@storeId0,@storeId1,@storeId2'. An empty openedStores produces 'IN
                // ()', which SQL Server rejects as a syntax error, so the run ends in the catch
                // block.
                var storeIds = string.Join(",", storeIdParameters);

                // Prepare a list to hold the final rows
                List<ScontrinatoExportRow> scontrinatoExportRows = new List<ScontrinatoExportRow>();

                // Builds the lines in stages. ReceiptsToExclude finds receipts containing any
                // product with attribute-4 code NE. PaymentAggregate gives each receipt BR and
                // GIFT flags and amounts. MovementDiscountsAggregate splits each movement's
                // discounts into non-distributed and distributed sums, which are 0 when it has
                // none. ReceiptRowData drops excluded receipts, rows without a style and GNR
                // subfamilies, and tags each row as free gift, deposit, account use or gift card.
                // TransactionRows unions five line kinds, and FinalTransactionData attaches header
                // fields. Every branch repeats the store filter, which always leaves out store 1,
                // and the date filter.
                using (var cmd = new SqlCommand($@"WITH 
                        -- First, identify receipts that have any product with ProductAttribute4 = 'NE'
                        ReceiptsToExclude AS (
                            SELECT DISTINCT R.ReceiptId
                            FROM Receipts R
                            INNER JOIN Movements M ON M.ReceiptId = R.ReceiptId
                            INNER JOIN Styles ST ON M.StyleId = ST.StyleId
                            INNER JOIN Products P ON ST.ProductId = P.ProductId
                            INNER JOIN ProductAttributes4 PA4 ON P.Attribute4Id = PA4.ProductAttribute4Id
                            WHERE PA4.Code = 'NE'
                        ),
                        PaymentAggregate AS (
                            SELECT 
                                ReceiptId,
                                MAX(CASE WHEN PPT.Code = 'BR' THEN 1 ELSE 0 END) AS HasBRPayment,
                                MAX(CASE WHEN PPT.Code = 'GIFT' THEN 1 ELSE 0 END) AS HasGIFTPayment,
                                SUM(CASE WHEN PPT.Code = 'BR' AND RP.Amount IS NOT NULL THEN RP.Amount ELSE 0 END) AS BRAmount,
                                SUM(CASE WHEN PPT.Code = 'GIFT' AND RP.Amount IS NOT NULL THEN RP.Amount ELSE 0 END) AS GIFTAmount
                            FROM ReceiptPayments RP
                            LEFT JOIN PosPaymentTypes PPT ON RP.PosPaymentTypeId = PPT.PosPaymentTypeId
                            GROUP BY ReceiptId
                        ),
                        MovementDiscountsAggregate AS (
                            SELECT 
                                M.MovementId,
                                SUM(CASE WHEN MD.IsDistributedDiscount = 0 THEN MD.DiscountValue ELSE 0 END) AS NonDistributedDiscount,
                                SUM(CASE WHEN MD.IsDistributedDiscount = 1 THEN MD.DiscountValue ELSE 0 END) AS DistributedDiscount,
                                MAX(MD.VoucherCode) AS VoucherCode
                            FROM Movements M
                            LEFT JOIN MovementDiscounts MD ON MD.MovementId = M.MovementId
                            GROUP BY M.MovementId
                        ),
                        ReceiptRowData AS (
                            SELECT 
                                R.ReceiptId,
                                M.MovementId,
                                M.ReceiptRowIndex,
                                M.Quantity,
                                M.NetRowValueVatIncluded,
                                M.GrossUnitValueVatIncluded,
                                P.Code AS ProductCode,
                                ST.StyleId,
                                C.CurrencyId,
                                MDA.NonDistributedDiscount,
                                MDA.DistributedDiscount,
                                MDA.VoucherCode,
                                CASE 
                                    WHEN M.NetRowValueVatIncluded = 0 THEN 1
                                    ELSE 0
                                END AS IsFreeGift,
                                CASE 
                                    WHEN P.Code = 'ZACC_NEG' AND M.Quantity > 0 THEN 'DEPOSIT_ACCOUNT'
                                    WHEN P.Code = 'ZACC_NEG' AND M.Quantity < 0 THEN 'USE_ACCOUNT'
                                    ELSE 'NORMAL'
                                END AS AccountType,
                                CASE 
                                    WHEN ST.StyleId IN (SELECT StyleId FROM VoucherGenerators) THEN 1
                                    ELSE 0
                                END AS IsGiftCard
                            FROM Receipts R
                            INNER JOIN Movements M ON M.ReceiptId = R.ReceiptId
                            INNER JOIN Styles ST ON M.StyleId = ST.StyleId
                            INNER JOIN Products P ON ST.ProductId = P.ProductId
                            INNER JOIN Currencies C ON M.CurrencyId = C.CurrencyId
                            INNER JOIN ProductSubfamilies PSF ON P.ProductSubfamilyId = PSF.ProductSubfamilyId
                            LEFT JOIN MovementDiscountsAggregate MDA ON MDA.MovementId = M.MovementId
                            -- Exclude receipts that have any product with ProductAttribute4 = 'NE'
                            LEFT JOIN ReceiptsToExclude RTE ON R.ReceiptId = RTE.ReceiptId
                            WHERE M.StyleId IS NOT NULL
                                AND PSF.Code <> 'GNR'
                                AND RTE.ReceiptId IS NULL  -- This excludes all receipts with 'NE' products
                        ),
                        TransactionRows AS (
                            -- Base receipt rows
                            SELECT 
                                R.ReceiptId,
                                RRD.MovementId,
                                RRD.ReceiptRowIndex AS BaseRowNumber,
                                RRD.ReceiptRowIndex AS RowNumber,
                                RRD.ProductCode,
                                CASE 
                                    WHEN RRD.IsFreeGift = 1 THEN RRD.GrossUnitValueVatIncluded * RRD.Quantity
                                    WHEN RRD.AccountType = 'DEPOSIT_ACCOUNT' THEN RRD.GrossUnitValueVatIncluded * RRD.Quantity
                                    WHEN RRD.AccountType = 'USE_ACCOUNT' THEN RRD.GrossUnitValueVatIncluded * RRD.Quantity
                                    ELSE (RRD.GrossUnitValueVatIncluded * RRD.Quantity) - RRD.NonDistributedDiscount
                                END AS Amount,
                                ABS(RRD.Quantity) AS Quantity,
                                RRD.CurrencyId AS Currency,
                                CASE 
                                    WHEN RRD.IsFreeGift = 1 THEN 0
                                    WHEN RRD.AccountType IN ('DEPOSIT_ACCOUNT', 'USE_ACCOUNT') THEN 0
                                    ELSE RRD.NonDistributedDiscount
                                END AS DiscountAmount,
                                CASE 
                                    WHEN RRD.IsFreeGift = 1 THEN '6'
                                    WHEN R.ReceiptType = 'F' AND R.TransactionSign = 1 THEN '7'
                                    WHEN RRD.AccountType = 'DEPOSIT_ACCOUNT' THEN '8'
                                    WHEN RRD.AccountType = 'USE_ACCOUNT' THEN '8'
                                    WHEN RRD.IsGiftCard = 1 THEN '7'
                                    WHEN PA.HasBRPayment = 1 AND R.TransactionSign = 1 THEN '11'
                                    WHEN RRD.VoucherCode IS NOT NULL THEN '2'
                                    WHEN RRD.Quantity < 0 THEN '3'
                                    ELSE '1'
                                END AS ReasonCode,
                                CASE 
                                    WHEN RRD.IsFreeGift = 1 THEN 'Omaggio'
                                    WHEN R.ReceiptType = 'F' AND R.TransactionSign = 1 THEN 'Buono acquisto'
                                    WHEN RRD.AccountType = 'DEPOSIT_ACCOUNT' THEN 'Acconto'
                                    WHEN RRD.AccountType = 'USE_ACCOUNT' THEN 'Acconto'
                                    WHEN RRD.IsGiftCard = 1 THEN 'Buono acquisto'
                                    WHEN PA.HasBRPayment = 1 AND R.TransactionSign = 1 THEN 'Voucher reso'
                                    WHEN RRD.VoucherCode IS NOT NULL THEN 'Voucher'
                                    WHEN RRD.Quantity < 0 THEN 'Reso'
                                    ELSE 'Vendita'
                                END AS ReasonDescription,
                                'RECEIPT_ROW' AS RowType
                            FROM Receipts R
                            INNER JOIN ReceiptRowData RRD ON RRD.ReceiptId = R.ReceiptId
                            LEFT JOIN PaymentAggregate PA ON PA.ReceiptId = R.ReceiptId
                            WHERE R.StoreId != 1
                                AND R.StoreId IN ({storeIds})
                                AND R.CreateTime > @startDate
                            
                            UNION ALL
                            
                            -- Additional account rows for ZACC_NEG deposits
                            SELECT 
                                R.ReceiptId,
                                RRD.MovementId,
                                RRD.ReceiptRowIndex AS BaseRowNumber,
                                RRD.ReceiptRowIndex AS RowNumber, -- Offset to avoid conflicts
                                'VA' AS ProductCode,
                                RRD.GrossUnitValueVatIncluded * RRD.Quantity AS Amount,
                                ABS(RRD.Quantity) AS Quantity,
                                RRD.CurrencyId AS Currency,
                                0 AS DiscountAmount,
                                '1' AS ReasonCode, -- Vendita
                                'Vendita' AS ReasonDescription,
                                'ACCOUNT_EXTRA_ROW' AS RowType
                            FROM Receipts R
                            INNER JOIN ReceiptRowData RRD ON RRD.ReceiptId = R.ReceiptId
                            WHERE RRD.AccountType = 'DEPOSIT_ACCOUNT'
                                AND R.StoreId != 1
                                AND R.StoreId IN ({storeIds})
                                AND R.CreateTime > @startDate
                            
                            UNION ALL
                            
                            -- Payment method rows (BR - Return Vouchers)
                            SELECT 
                                R.ReceiptId,
                                NULL AS MovementId,
                                0 AS BaseRowNumber,
                                (SELECT MAX(ReceiptRowIndex) FROM Movements M WHERE M.ReceiptId = R.ReceiptId) AS RowNumber,
                                'VC_RESO' AS ProductCode,
                                -1 * PA.BRAmount AS Amount, -- Negative value
                                1 AS Quantity,
                                'EUR' AS Currency,
                                0 AS DiscountAmount,
                                '11' AS ReasonCode,
                                'Voucher reso' AS ReasonDescription,
                                'PAYMENT_ROW' AS RowType
                            FROM Receipts R
                            INNER JOIN PaymentAggregate PA ON PA.ReceiptId = R.ReceiptId
                            WHERE PA.HasBRPayment = 1 AND R.TransactionSign = 1
                                AND R.StoreId != 1
                                AND R.StoreId IN ({storeIds})
                                AND R.CreateTime > @startDate
                            
                            UNION ALL
                            
                            -- Payment method rows (GIFT - Gift Cards)
                            SELECT 
                                R.ReceiptId,
                                NULL AS MovementId,
                                0 AS BaseRowNumber,
                                (SELECT MAX(ReceiptRowIndex) FROM Movements M WHERE M.ReceiptId = R.ReceiptId) AS RowNumber,
                                'GIF' AS ProductCode,
                                -1 * PA.GIFTAmount AS Amount, -- Negative value
                                1 AS Quantity,
                                'EUR' AS Currency,
                                0 AS DiscountAmount,
                                '7' AS ReasonCode,
                                'Buono acquisto' AS ReasonDescription,
                                'PAYMENT_ROW' AS RowType
                            FROM Receipts R
                            INNER JOIN PaymentAggregate PA ON PA.ReceiptId = R.ReceiptId
                            WHERE PA.HasGIFTPayment = 1
                                AND R.StoreId != 1
                                AND R.StoreId IN ({storeIds})
                                AND R.CreateTime > @startDate
                            
                            UNION ALL
                            
                            -- Commercial discounts row
                            SELECT 
                                R.ReceiptId,
                                NULL AS MovementId,
                                0 AS BaseRowNumber,
                                (SELECT MAX(ReceiptRowIndex) FROM Movements WHERE ReceiptId = R.ReceiptId) AS RowNumber,
                                'ZSCONTICOMMERCIALI' AS ProductCode,
                                -1 * SUM(RRD.DistributedDiscount) AS Amount, -- Negative value
                                1 AS Quantity,
                                'EUR' AS Currency,
                                0 AS DiscountAmount,
                                '10' AS ReasonCode,
                                'ScontiCommerciali' AS ReasonDescription,
                                'DISCOUNT_ROW' AS RowType
                            FROM Receipts R
                            INNER JOIN ReceiptRowData RRD ON RRD.ReceiptId = R.ReceiptId
                            WHERE RRD.DistributedDiscount > 0
                                AND R.StoreId != 1
                                AND R.StoreId IN ({storeIds})
                                AND R.CreateTime > @startDate
                            GROUP BY R.ReceiptId
                        ),
                        FinalTransactionData AS (
                            SELECT 
                                '' AS RELATEDTRANSACTIONCODE,
                                CAST(S.Code AS VARCHAR) + '_' + CAST(R.CashRegister AS VARCHAR) + '_' + 
                                    REPLACE(CONVERT(VARCHAR, R.CreateTime, 23), '-', '') + '_' + 
                                    RIGHT('000' + CAST(R.ReceiptNumber AS VARCHAR(3)), 3) AS TRANSACTIONNUMBER,
                                S.ExternalCode AS ACCOUNTNUMBER,
                                R.CashRegister AS WORKSTATION,
                                R.CreateTime AS TRANSACTIONDATE,
                                CASE 
                                    WHEN R.FidelityCardId IS NOT NULL THEN FC.CardBarcode 
                                    ELSE '' 
                                END AS LOYALTYCARDNUMBER,
                                -- Dynamic total amount calculation
                                CASE 
                                    WHEN R.ReceiptType = 'F' AND R.TransactionSign = 1 THEN R.TotalAmount * R.TransactionSign
                                    ELSE (SELECT SUM(Amount) FROM TransactionRows TR2 WHERE TR2.ReceiptId = R.ReceiptId)
                                END AS TOTALAMOUNT,
                                -- Dynamic discount amount calculation
                                CASE 
                                    WHEN R.ReceiptType = 'F' AND R.TransactionSign = 1 THEN R.DiscountValue
                                    ELSE (SELECT SUM(DiscountAmount) FROM TransactionRows TR2 WHERE TR2.ReceiptId = R.ReceiptId AND TR2.RowType = 'RECEIPT_ROW')
                                END AS DISCOUNTAMOUNT,
                                -- Dynamic quantity calculation (excluding ZACC_NEG with negative quantity)
                                (SELECT SUM(Quantity) FROM TransactionRows TR2 
                                 WHERE TR2.ReceiptId = R.ReceiptId 
                                 AND TR2.RowType = 'RECEIPT_ROW'
                                 AND (TR2.ProductCode != 'ZACC_NEG' OR (TR2.ProductCode = 'ZACC_NEG' AND (SELECT M2.Quantity FROM Movements M2 WHERE M2.MovementId = TR2.MovementId) > 0))) AS QUANTITY,
                                SSU.UserName AS EMPLOYEENUMBER,
                                R.ReceiptId AS EXTERNALKEY,
                                '' AS LEGACYCODE,
                                -- Row specific fields
                                TR.RowNumber AS ROWNUMBER,
                                TR.ProductCode AS PRODUCTCODE,
                                TR.ReasonCode AS REASONCODE,
                                TR.ReasonDescription AS REASONDESCRIPTION,
                                TR.Amount AS AMOUNT,
                                TR.Quantity AS QUANTITY2,
                                TR.Currency AS CURRENCY,
                                TR.DiscountAmount AS DISCOUNTAMOUNT2,
                                TR.RowType
                            FROM Receipts R
                            INNER JOIN TransactionRows TR ON TR.ReceiptId = R.ReceiptId
                            INNER JOIN Stores S ON S.StoreId = R.StoreId
                            INNER JOIN SecuritySystemUser SSU ON SSU.Oid = R.CashierUserId
                            LEFT JOIN FidelityCards FC ON FC.ContactId = R.FidelityCardId
                            WHERE R.StoreId != 1
                                AND R.StoreId IN ({storeIds})
                                AND R.CreateTime > @startDate
                        )
                        SELECT 
                            RELATEDTRANSACTIONCODE,
                            TRANSACTIONNUMBER,
                            ACCOUNTNUMBER,
                            WORKSTATION,
                            TRANSACTIONDATE,
                            LOYALTYCARDNUMBER,
                            FORMAT(TOTALAMOUNT, 'F2') AS TOTALAMOUNT,
                            FORMAT(DISCOUNTAMOUNT, 'F2') AS DISCOUNTAMOUNT,
                            FORMAT(QUANTITY, 'F2') AS QUANTITY,
                            EMPLOYEENUMBER,
                            EXTERNALKEY,
                            LEGACYCODE,
                            ROWNUMBER,
                            PRODUCTCODE,
                            REASONCODE,
                            REASONDESCRIPTION,
                            FORMAT(AMOUNT, 'F2') AS AMOUNT,
                            FORMAT(QUANTITY2, 'F2') AS QUANTITY2,
                            CURRENCY,
                            FORMAT(DISCOUNTAMOUNT2, 'F2') AS DISCOUNTAMOUNT2
                        FROM FinalTransactionData
                        ORDER BY TRANSACTIONNUMBER, ROWNUMBER",
                    (SqlConnection)unitOfWork.Connection))
                {
                    // ReasonCode and ReasonDescription take the first matching case, in this
                    // order. A free gift (net row value 0) gets 6. An invoice (type F, sign 1)
                    // gets 7. A deposit or account use gets 8. A style listed in VoucherGenerators
                    // gets 7. A sign-1 receipt with a BR payment gets 11. A row with a voucher
                    // code gets 2, a negative quantity gets 3, and anything else gets 1. So a
                    // returned row carrying a voucher code is reported as 2, not 3.
                    cmd.CommandType = System.Data.CommandType.Text;
                    // Allows the statement up to 600 seconds before SqlClient raises a timeout,
                    // which also lands in the catch block. Receipts whose store or cashier has no
                    // Stores or SecuritySystemUser row are dropped by inner joins and never reach
                    // the table.
                    cmd.CommandTimeout = 600;
                    // Binds each generated placeholder to the StoreId at the same index. The two
                    // lists are built from the same openedStores in the same order, so every name
                    // in the IN clause gets a value.
                    for (int i = 0; i < openedStores.Count; i++)
                    {
                        cmd.Parameters.AddWithValue(storeIdParameters[i], openedStores[i].StoreId);
                    }
                    // The date is bound as a string and converted by SQL Server when compared with
                    // CreateTime, so it means midnight of that day.
                    cmd.Parameters.AddWithValue("@startDate", formattedStartDate);
                    // A line amount is gross unit value times the signed quantity. Only ordinary
                    // rows subtract the non-distributed discount, and only they report it as
                    // DiscountAmount. A deposit (ZACC_NEG with quantity above 0) also gets a twin
                    // VA line with the same amount and reason 1. BR payments on sign-1 receipts
                    // and GIFT payments on any receipt each add one negative line per receipt, so
                    // a 20 BR payment gives -20.00.
                    using (var da = new SqlDataAdapter(cmd))
                    {
                        // The header QUANTITY sums the absolute quantities of receipt rows only,
                        // leaving out ZACC_NEG rows whose movement quantity is not positive.
                        // Payment, discount and VA lines never count, so two items sold plus one
                        // returned give 3.
                        DataTable dt = new DataTable();
                        // Each table row is one export line. The transaction header columns
                        // (number, account, totals, quantity, cashier, receipt id) are repeated on
                        // every line of that transaction. Rows arrive sorted by TRANSACTIONNUMBER
                        // and then by the SQL ROWNUMBER.
                        da.Fill(dt);

                        // Number the rows of each transaction starting from 1
                        string currentTran = "";
                        // This counter replaces the SQL ROWNUMBER. In the SQL, payment and
                        // discount lines carry the receipt's highest row index and VA lines copy
                        // their deposit row's index, so numbers can repeat. Renumbering gives each
                        // line of a transaction a distinct, consecutive number in arrival order.
                        int rowNumberCounter = 1;

                        // Header totals are computed per receipt in SQL. For invoices (type F,
                        // sign 1), TOTALAMOUNT is the receipt's TotalAmount and DISCOUNTAMOUNT its
                        // DiscountValue. Otherwise TOTALAMOUNT sums every line amount and
                        // DISCOUNTAMOUNT only receipt-row discounts. Example: gross 50, quantity 2
                        // and a non-distributed discount of 10 give a 90 line. A distributed
                        // discount of 5 adds a -5 ZSCONTICOMMERCIALI line, so the total is 85.
                        foreach (DataRow row in dt.Rows)
                        {
                            // TRANSACTIONNUMBER joins with underscores the store code, cash
                            // register, creation date as yyyyMMdd and receipt number left-padded
                            // to three digits, so receipt 7 becomes 007. It serves as the grouping
                            // key for the numbering.
                            var transactionNumber = row.Field<string>("TRANSACTIONNUMBER");
                            // The reset relies on the ORDER BY keeping a transaction's lines
                            // together. Transaction numbers A, A, A, B, B get row numbers 1, 2, 3,
                            // 1, 2.
                            if (currentTran != transactionNumber)
                            {
                                currentTran = transactionNumber;
                                rowNumberCounter = 1;
                            }

                            // Text columns fall back to an empty string when NULL, for example
                            // LOYALTYCARDNUMBER when the card id matches no FidelityCards row.
                            // WORKSTATION, TRANSACTIONDATE and EXTERNALKEY have no fallback.
                            // Field<byte>, Field<DateTime> and Field<Guid> throw on NULL or on
                            // another column type, so CashRegister must come back as tinyint and
                            // ReceiptId as uniqueidentifier. Amount and quantity columns are
                            // already two-decimal strings from FORMAT(..., 'F2').
                            var scontrinatoRow = new ScontrinatoExportRow
                            {
                                RELATEDTRANSACTIONCODE = row.Field<string>("RELATEDTRANSACTIONCODE") ?? "",
                                TRANSACTIONNUMBER = row.Field<string>("TRANSACTIONNUMBER") ?? "",
                                ACCOUNTNUMBER = row.Field<string>("ACCOUNTNUMBER") ?? "",
                                WORKSTATION = row.Field<byte>("WORKSTATION"),
                                TRANSACTIONDATE = row.Field<DateTime>("TRANSACTIONDATE").ToString("yyyy-MM-dd HH:mm:ss.fff"),
                                LOYALTYCARDNUMBER = row.Field<string>("LOYALTYCARDNUMBER") ?? "",
                                TOTALAMOUNT = row.Field<string>("TOTALAMOUNT") ?? "",
                                DISCOUNTAMOUNT = row.Field<string>("DISCOUNTAMOUNT") ?? "",
                                QUANTITY = row.Field<string>("QUANTITY") ?? "",
                                EMPLOYEENUMBER = row.Field<string>("EMPLOYEENUMBER") ?? "",
                                EXTERNALKEY = row.Field<Guid>("EXTERNALKEY"),
                                LEGACYCODE = row.Field<string>("LEGACYCODE") ?? "",
                                ROWNUMBER = rowNumberCounter++,
                                PRODUCTCODE = row.Field<string>("PRODUCTCODE") ?? "",
                                REASONCODE = row.Field<string>("REASONCODE") ?? "",
                                REASONDESCRIPTION = row.Field<string>("REASONDESCRIPTION") ?? "",
                                AMOUNT = row.Field<string>("AMOUNT") ?? "",
                                QUANTITY2 = row.Field<string>("QUANTITY2") ?? "",
                                CURRENCY = row.Field<string>("CURRENCY") ?? "",
                                DISCOUNTAMOUNT2 = row.Field<string>("DISCOUNTAMOUNT2") ?? ""
                            };

                            // Convert the reason description to uppercase
                            scontrinatoRow.REASONDESCRIPTION = scontrinatoRow.REASONDESCRIPTION.ToUpper();

                            // The line is stored after the uppercase step, so 'Voucher reso' is
                            // written as 'VOUCHER RESO', using current-culture casing.
                            scontrinatoExportRows.Add(scontrinatoRow);
                        }
                    }
                }

                // If we have rows, create the CSV
                if (scontrinatoExportRows.Any())
                {
                    // Passes the lines, the M02_scontrinato_ prefix and whether this is an
                    // on-demand run. When the query returns nothing, no CreateCsv call happens and
                    // only the log lines record the run.
                    await CreateCsv(scontrinatoExportRows, "M02_scontrinato_", null, _onDemandFrom.HasValue);
                }

                LogHelper.LogInfo("Finish Exporting M02_scontrinato");
            }
            catch (Exception ex)
            {
                // ToString() on the exception gives its type, message and stack trace. The same
                // text goes to the log and, on scheduled runs, to ApiEntity.ExportErrorEmail.
                var errorMessage = "Error exporting M02_Scontrinato: " + ex?.ToString();
                LogHelper.LogError(errorMessage);

                // On-demand runs only log, so a manual re-export never sends alert mail.
                if (!_onDemandFrom.HasValue)
                {
                    await SendAlertEmail(ApiEntity.ExportErrorEmail, errorMessage);
                }
            }
        }

        /// <summary>
        /// Stock-level export driven by the spQueryM10_Giacenza procedure. It builds the parameter
        /// dictionary, fetches typed rows, rebuilds them and writes the CSV. Unlike M02, it calls
        /// CreateCsv even when the procedure returns no rows.
        /// </summary>
        public async Task M10_ExportGiacenza()
        {
            try
            {
                LogHelper.LogInfo("Exporting M10_giacenza");

                CheckDirExists(_exportFilePath);
                CheckDirExists(_saveExportFilePath);

                // All parameter values are strings. @maxRowPerFile is always sent. @startingDate
                // is sent only on on-demand runs, as midnight of the requested day, and no day is
                // subtracted, unlike M02. Scheduled runs send no date at all.
                var parameters = new Dictionary<string, string>
                {
                    { "@maxRowPerFile", _maxRowPerFile.ToString() }
                };

                if(_onDemandFrom.HasValue)
                    parameters.Add("@startingDate", _onDemandFrom.Value.ToString("yyyy-MM-dd 00:00:00.000"));

                var _giacenzaRows = await ExecuteProcedureAsync<M10_GiacenzaRow>("spQueryM10_Giacenza", parameters);

                // Each fetched row is rebuilt through the six-argument constructor. DATE is not
                // among the constructor arguments, so it is set afterwards through the
                // initializer.
                var giacenzaRows = _giacenzaRows.Select(row => new M10_GiacenzaRow(row.COMPANY_CODE, row.STORE, row.PRODUCT, row.QUANTITY, row.UNIT_OF_MEASURE, row.IS_ERASED)
                {
                    DATE = row.DATE
                }).ToList();

                // The list goes to CreateCsv as is, so an empty result still reaches it with the
                // M10_giacenza_ prefix.
                await CreateCsv<M10_GiacenzaRow>(giacenzaRows, "M10_giacenza_");

                LogHelper.LogInfo("Finish Exporting M10_giacenza");
            }
            catch (Exception ex)
            {
                // The alert builds the same text again instead of reusing this variable. Both
                // carry the exception's full ToString().
                var error = "Error exporting M10_giacenza: " + ex.ToString();
                LogHelper.LogError(error);

                if (!_onDemandFrom.HasValue)
                {
                    await SendAlertEmail(ApiEntity.ExportErrorEmail, "Error exporting M10_giacenza: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Accounting export from spQueryE020_Contabilita. It uses the same parameter, logging and
        /// alert pattern as M10 and writes with the E020_contabilita_ prefix.
        /// </summary>
        public async Task E020_ExportContabilita()
        {
            try
            {
                LogHelper.LogInfo("Exporting E020_Contabilita");

                CheckDirExists(_exportFilePath);
                CheckDirExists(_saveExportFilePath);

                var parameters = new Dictionary<string, string>
                {
                    { "@maxRowPerFile", _maxRowPerFile.ToString() }
                };

                // Same rule as M10: a midnight date only for on-demand runs, with no day
                // subtracted.
                if (_onDemandFrom.HasValue)
                    parameters.Add("@startingDate", _onDemandFrom.Value.ToString("yyyy-MM-dd 00:00:00.000"));



                var _contabilitaRows = await ExecuteProcedureAsync<E020_ContabilitaRow>("spQueryE020_Contabilita", parameters);

                // Rows are rebuilt from company and store code, and every other column is copied
                // unchanged except REVENUE_UNIT_CODE. That one becomes an empty string when NULL
                // and is otherwise left-padded with zeros to 15 characters, so '123' becomes
                // '000000000000123'. A value of 15 or more characters is kept whole, because
                // PadLeft never truncates.
                var contabilitaRows = _contabilitaRows.Select(row => new E020_ContabilitaRow(row.COMPANY_CODE, row.STORE_CODE)
                {
                    ACCOUNTING_YEAR = row.ACCOUNTING_YEAR,
                    REVENUE_UNIT_CODE = row.REVENUE_UNIT_CODE == null ? "" : row.REVENUE_UNIT_CODE.PadLeft(15, '0'),
                    EUR_PAYMENTS_AMOUNT = row.EUR_PAYMENTS_AMOUNT,
                    PAID_VAT_AMOUNT = row.PAID_VAT_AMOUNT,
                    EXCLUDED_AMOUNT = row.EXCLUDED_AMOUNT,
                    NON_TAXABLE_AMOUNT = row.NON_TAXABLE_AMOUNT,
                    NET_VENDOR_AMOUNT = row.NET_VENDOR_AMOUNT,
                    NO_REVOCABLE_VOUCHER_AMOUNT = row.NO_REVOCABLE_VOUCHER_AMOUNT,
                    BUSINESS_DISCOUNT_AMOUNT = row.BUSINESS_DISCOUNT_AMOUNT,
                    PAID_ON_ACCOUNT_DEPOSIT_AMOUNT = row.PAID_ON_ACCOUNT_DEPOSIT_AMOUNT,
                    PAID_ON_ACCOUNT_WITHDRAWAL_AMOUNT = row.PAID_ON_ACCOUNT_WITHDRAWAL_AMOUNT,
                    VAT_REDUCTION_MECHANISM = row.VAT_REDUCTION_MECHANISM,
                    NON_VAT_CUT_OFF_EUR_AMOUNT = row.NON_VAT_CUT_OFF_EUR_AMOUNT,
                    LOTTERY_WINNING_EUR_AMOUNT = row.LOTTERY_WINNING_EUR_AMOUNT,
                    LOTTERY_WINNING_AMOUNT = row.LOTTERY_WINNING_AMOUNT,
                    DONATION_EUR_AMOUNT = row.DONATION_EUR_AMOUNT,
                    TOURIST_STORE_CONF_AMOUNT = row.TOURIST_STORE_CONF_AMOUNT,
                    TOURIST_STORE_PURCHASE_AMOUNT = row.TOURIST_STORE_PURCHASE_AMOUNT,
                    TOURIST_STORE_REFUND_AMOUNT = row.TOURIST_STORE_REFUND_AMOUNT,
                    COOPERATIVE_CODE = row.COOPERATIVE_CODE,
                    COOPERATIVE_TAX_CODE = row.COOPERATIVE_TAX_CODE,
                    COOPERATIVE_AMOUNT = row.COOPERATIVE_AMOUNT,
                    COMMERCIAL_CONTRACTOR_AMOUNT = row.COMMERCIAL_CONTRACTOR_AMOUNT,
                    SHOP_IN_SHOP_AMOUNT = row.SHOP_IN_SHOP_AMOUNT,
                    SENT_SUSPENDED_VAT_VALUE_AMOUNT = row.SENT_SUSPENDED_VAT_VALUE_AMOUNT,
                    E023_CLOSED_TRANS_AMOUNT = row.E023_CLOSED_TRANS_AMOUNT,
                    VS_ORDERS_INCOME_AMOUNT = row.VS_ORDERS_INCOME_AMOUNT,
                    VS_ORDERS_CASH_DEPOSIT_AMOUNT = row.VS_ORDERS_CASH_DEPOSIT_AMOUNT,
                    CSI_EXTENDED_WARRANTY_QTY = row.CSI_EXTENDED_WARRANTY_QTY,
                    CSI_EXTENDED_WARRANTY_AMOUNT = row.CSI_EXTENDED_WARRANTY_AMOUNT,
                    RAFFLE_TICKET_QTY = row.RAFFLE_TICKET_QTY,
                    RAFFLE_TICKET_AMOUNT = row.RAFFLE_TICKET_AMOUNT,
                    RECHARGE_CARD_EUR_AMOUNT = row.RECHARGE_CARD_EUR_AMOUNT,
                    QUARTERLY_VOUCHER_JEWEL_CODE = row.QUARTERLY_VOUCHER_JEWEL_CODE,
                    QUARTERLY_VOUCHER_NUMBER = row.QUARTERLY_VOUCHER_NUMBER,
                    QUARTERLY_VOUCHER_AMOUNT = row.QUARTERLY_VOUCHER_AMOUNT,
                    QUARTERLY_VOUCHER_DATE = row.QUARTERLY_VOUCHER_DATE,
                    JOINT_VENTURE_MAIN_MONOBRAND_PIVA = row.JOINT_VENTURE_MAIN_MONOBRAND_PIVA,
                    JOINT_VENTURE_MAIN_MONOBRAND_CODE = row.JOINT_VENTURE_MAIN_MONOBRAND_CODE
                }).ToList();

                // Called even when the procedure returned no rows.
                await CreateCsv<E020_ContabilitaRow>(contabilitaRows, "E020_contabilita_");

                LogHelper.LogInfo("Finish Exporting E020_Contabilita");
            }
            catch (Exception ex)
            {
                var error = "Error exporting E020_Contabilita: " + ex.ToString();
                LogHelper.LogError(error);

                if (!_onDemandFrom.HasValue)
                {
                    await SendAlertEmail(ApiEntity.ExportErrorEmail, "Error exporting E020_Contabilita: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Receipt totals from one inline grouped query, with one output row per company, store,
        /// revenue unit code, exchange rate and cashier. The date filter depends on the run type.
        /// Scheduled runs take receipts that have no ExportDocuments record or whose
        /// LastChangedTime is after their LastExportTime. On-demand runs take receipts created on
        /// or after the requested day.
        /// </summary>
        public async Task E030_ExportCorrispettivi()
        {
            try
            {
                LogHelper.LogInfo("Exporting E030_Corrispettivi");

                CheckDirExists(_exportFilePath);
                // Receipts are dropped when StoreTimeDayCodes has no match for their working day
                // and store. Those of type EroganteEntrateCassa are kept only when the day code's
                // Value is NULL. REVENUE_UNIT_CODE joins the first four characters of the currency
                // line value, a dash and the day id, so a value starting ABCD on day 12 gives
                // ABCD-12.
                CheckDirExists(_saveExportFilePath);

                // Documents are counted in four classes: type S or F, each with sign 1 or -1. Any
                // other combination of type and sign counts toward EPOS. For each class the query
                // also takes the lowest and highest ReceiptNumber. A class absent from a group
                // yields NULL progressives, which the mapping below turns into 0.
                List<E030_CorrispettiviRow> exportRows = new List<E030_CorrispettiviRow>();

                // Single query for all stores
                using (var cmd = new SqlCommand(@$"WITH ReceiptPaymentsAgg AS (
                    SELECT 
                        RP.ReceiptId,
                        SUM(CASE WHEN PPT.PosPaymentType_Cash = 1 THEN RP.AmountBuyInNotLocalCurrency ELSE 0 END) AS CashAmount,
                        SUM(CASE WHEN PPT.PosPaymentType_BancomatElectronic = 1 OR PPT.PosPaymentType_BancomatElectronic = 1 THEN RP.AmountBuyInNotLocalCurrency ELSE 0 END) AS ElectronicAmount
                    FROM ReceiptPayments RP
                        LEFT JOIN PosPaymentTypes PPT ON RP.PosPaymentTypeId = PPT.PosPaymentTypeId
                    {(_onDemandFrom.HasValue ? "" : "LEFT JOIN BRAVADOR_Int.[dbo].[ExportDocuments] EXD on EXD.DocumentId = RP.ReceiptId")}
                    GROUP BY RP.ReceiptId
                )
                SELECT
                    C.Code AS COMPANY_CODE,
                    S.Code AS STORE_CODE,
                    LEFT(CL.Value, 4) + '-' + CAST(STD.DayId AS VARCHAR) AS REVENUE_UNIT_CODE,
                    CL.BuyInPriceCalculationValue AS EXCHANGE_RATE,

                    -- Quantities by type
                    SUM(CASE WHEN R.ReceiptType = 'S' AND R.TransactionSign = 1 THEN 1 ELSE 0 END) AS QTY_RECEIPTS,
                    SUM(CASE WHEN R.ReceiptType = 'S' AND R.TransactionSign = -1 THEN 1 ELSE 0 END) AS QTY_CREDIT_NOTES,
                    SUM(CASE WHEN R.ReceiptType = 'F' AND R.TransactionSign = 1 THEN 1 ELSE 0 END) AS QTY_INVOICE,
                    SUM(CASE WHEN R.ReceiptType = 'F' AND R.TransactionSign = -1 THEN 1 ELSE 0 END) AS QTY_CREDIT_INVOICES,
                    SUM(CASE 
                        WHEN NOT (R.ReceiptType = 'S' AND R.TransactionSign = 1) AND
                             NOT (R.ReceiptType = 'S' AND R.TransactionSign = -1) AND
                             NOT (R.ReceiptType = 'F' AND R.TransactionSign = 1) AND
                             NOT (R.ReceiptType = 'F' AND R.TransactionSign = -1)
                        THEN 1 ELSE 0 END) AS QTY_EPOS,

                    -- Progressive initials
                    MIN(CASE WHEN R.ReceiptType = 'S' AND R.TransactionSign = 1 THEN R.ReceiptNumber END) AS PROG_INI_RECEIPTS,
                    MIN(CASE WHEN R.ReceiptType = 'S' AND R.TransactionSign = -1 THEN R.ReceiptNumber END) AS PROG_INI_CREDIT_NOTES,
                    MIN(CASE WHEN R.ReceiptType = 'F' AND R.TransactionSign = 1 THEN R.ReceiptNumber END) AS PROG_INI_INVOICE,
                    MIN(CASE WHEN R.ReceiptType = 'F' AND R.TransactionSign = -1 THEN R.ReceiptNumber END) AS PROG_INI_CREDIT_INVOICES,
                    MIN(CASE 
                        WHEN NOT (R.ReceiptType = 'S' AND R.TransactionSign = 1) AND
                             NOT (R.ReceiptType = 'S' AND R.TransactionSign = -1) AND
                             NOT (R.ReceiptType = 'F' AND R.TransactionSign = 1) AND
                             NOT (R.ReceiptType = 'F' AND R.TransactionSign = -1)
                        THEN R.ReceiptNumber END) AS PROG_INI_EPOS,

                    -- Progressive finals
                    MAX(CASE WHEN R.ReceiptType = 'S' AND R.TransactionSign = 1 THEN R.ReceiptNumber END) AS PROG_FIN_RECEIPTS,
                    MAX(CASE WHEN R.ReceiptType = 'S' AND R.TransactionSign = -1 THEN R.ReceiptNumber END) AS PROG_FIN_CREDIT_NOTES,
                    MAX(CASE WHEN R.ReceiptType = 'F' AND R.TransactionSign = 1 THEN R.ReceiptNumber END) AS PROG_FIN_INVOICE,
                    MAX(CASE WHEN R.ReceiptType = 'F' AND R.TransactionSign = -1 THEN R.ReceiptNumber END) AS PROG_FIN_CREDIT_INVOICES,
                    MAX(CASE 
                        WHEN NOT (R.ReceiptType = 'S' AND R.TransactionSign = 1) AND
                             NOT (R.ReceiptType = 'S' AND R.TransactionSign = -1) AND
                             NOT (R.ReceiptType = 'F' AND R.TransactionSign = 1) AND
                             NOT (R.ReceiptType = 'F' AND R.TransactionSign = -1)
                        THEN R.ReceiptNumber END) AS PROG_FIN_EPOS,

                    CONVERT(VARCHAR(10), MAX(R.CreateTime), 120) AS EXPORT_DAY,
                    SSU.UserName AS RECEPTIONIST_CODE,

                    -- Gross sales & credits
                    SUM(CASE WHEN R.TransactionSign = 1 THEN R.TotalAmountBuyIn + ISNULL(R.RoundingAmount, 0) ELSE 0 END) AS GROSS_SALES_AMOUNT,
                    SUM(CASE WHEN R.TransactionSign = -1 THEN R.TotalAmountBuyIn + ISNULL(R.RoundingAmount, 0) ELSE 0 END) AS GROSS_CREDIT_AMOUNT,
                    SUM(R.TotalAmountBuyIn + ISNULL(R.RoundingAmount, 0)) AS TOTAL_GROSS_AMOUNT,

                    -- Cash and electronic rounded by sign of receipt
                    Round(SUM(CASE WHEN R.TransactionSign = 1 THEN ISNULL(RPA.CashAmount, 0) ELSE 0 END),2) AS CASH_AMOUNT_SALES,
                    Round(SUM(CASE WHEN R.TransactionSign = -1 THEN ISNULL(RPA.CashAmount, 0) ELSE 0 END),2) AS CASH_AMOUNT_CREDIT,
                    Round(SUM(ISNULL(RPA.CashAmount, 0)), 2) AS TOTAL_CASH_AMOUNT,

                    Round(SUM(CASE WHEN R.TransactionSign = 1 THEN ISNULL(RPA.ElectronicAmount, 0) ELSE 0 END), 2) AS ELECTRONIC_AMOUNT_SALES,
                    Round(SUM(CASE WHEN R.TransactionSign = -1 THEN ISNULL(RPA.ElectronicAmount, 0) ELSE 0 END), 2) AS ELECTRONIC_AMOUNT_CREDIT,
                    Round(SUM(ISNULL(RPA.ElectronicAmount, 0)), 2) AS TOTAL_ELECTRONIC_AMOUNT,

                    SUM(CASE WHEN R.ReceiptType = 'F' AND R.TransactionSign = 1 THEN R.TotalAmountBuyIn + ISNULL(R.RoundingAmount, 0) ELSE 0 END) AS INVOICE_AMOUNT,
                    SUM(CASE WHEN R.ReceiptType = 'F' AND R.TransactionSign = -1 THEN R.TotalAmountBuyIn + ISNULL(R.RoundingAmount, 0) ELSE 0 END) AS CREDIT_INVOICE_AMOUNT,

                    -- Total docs and rounding
                    SUM(R.TotalAmountBuyIn + ISNULL(R.RoundingAmount, 0)) AS TOTAL_DOC_AMOUNT,
                    SUM(ISNULL(R.RoundingAmount, 0)) AS ROUNDING_ERROR,

                    -- ✅ Updated Excluded Amount Calculation
                    CAST(SUM(FD.ExportValue - FD.TaxableValue) AS DECIMAL(18,2)) AS EXCLUDED_AMOUNT,

                    -- Common counters
                    SUM(CASE WHEN PPT.PosPaymentType_Cash = 1 THEN R.TotalAmountBuyIn ELSE 0 END) AS CASH_TOTAL_COUNT,
                    SUM(CASE WHEN R.CurrencyId = 'EUR' THEN R.TotalAmountBuyIn ELSE 0 END) AS FOREIGN_CURRENCY_COUNT,
                    CAST(0 AS DECIMAL(18,2)) AS CASH_TOTAL_DEVIATION_COUNT,
                    SUM(CASE WHEN ePPT.PosPaymentType_Bancomat = 1 THEN R.TotalAmountBuyIn ELSE 0 END) AS BANCOMAT_COUNT,
                    SUM(CASE WHEN ePPT.PosPaymentType_BankCard = 1 THEN R.TotalAmountBuyIn ELSE 0 END) AS BANK_CARD_COUNT,
                    0 AS CHECK_COUNT,

                    -- Weather
                    0 AS WEATHER_CONDITION,
                    0 AS TEMPERATURE,

                    CONVERT(VARCHAR(20), DATEADD(SECOND, AVG(DATEDIFF(SECOND, '00:00:00', R.AllReceiptTime)), '00:00:00'), 108) AS AVERAGE_CREATION_DOC_TIME,

                    -- Period of receipts
                    CONVERT(VARCHAR(10), MIN(R.AllReceiptTime), 120) AS PERIOD_FROM,
                    CONVERT(VARCHAR(10), MAX(CONVERT(VARCHAR(10), R.AllReceiptTime + 1, 120)), 120) AS PERIOD_TO

                FROM 
                    Receipts R
                    LEFT JOIN Stores S ON R.StoreId = S.StoreId
                    LEFT JOIN Companies C ON S.CompanyId = C.CompanyId
                    LEFT JOIN SecuritySystemUser SSU ON R.CashierUserId = SSU.Oid
                    LEFT JOIN StoreTimeDayCodes STD ON R.WorkingDayId = STD.DayId AND R.StoreId = STD.StoreId
                    LEFT JOIN FidelityCards FC ON R.FidelityCardId = FC.Oid
                    LEFT JOIN FidelityCardTypes FT ON FC.FidelityCardTypeId = FT.Oid
                    LEFT JOIN ReceiptPaymentsAgg RPA ON R.ReceiptId = RPA.ReceiptId
                    OUTER APPLY (SELECT TOP 1 RP.PosPaymentTypeId FROM ReceiptPayments RP WHERE RP.ReceiptId = R.ReceiptId ORDER BY RP.AmountBuyInNotLocalCurrency DESC) RP
                    LEFT JOIN PosPaymentTypes PPT ON PPT.PosPaymentTypeId = RP.PosPaymentTypeId
                    LEFT JOIN ePosPaymentTypes ePPT ON ePPT.PosPaymentTypeId = RP.PosPaymentTypeId
                    {(_onDemandFrom.HasValue ? "" : "LEFT JOIN BRAVADOR_Int.[dbo].[ExportDocuments] EXD on EXD.DocumentId = R.ReceiptId")}
	                    LEFT JOIN CurrencyLines CL ON R.CurrencyId = CL.CurrencyId
                    CROSS APPLY (
                        SELECT 
                            SUM(
                                R.TotalAmountBuyIn 
                                * (
                                    CASE 
                                        -- VAT category 0: 'FC' + 'ZTE' + 'NO_EXPORT_VAT_RATE'
                                        WHEN STC.VatCode IN ('FC', 'ZTE', 'NO_EXPORT_VAT_RATE') 
                                            THEN M.TotalVatIncluded
                                        ELSE 0
                                    END
                                ) 
                                / NULLIF(M.TotalVatIncluded + M.TotalVat, 0)
                            ) AS ExportValue,

                            SUM(
                                R.TotalAmountBuyIn 
                                * (
                                    CASE 
                                        WHEN STC.VatCode IN ('10', 'EP_22', 'EPD_22') 
                                            THEN M.TotalVatIncluded
                                        WHEN STC.VatCode IN ('22G', 'EP_10', 'EPD_10', 'DM74', 'DM74_4') 
                                            THEN M.TotalVatIncluded - (M.TotalVatIncluded / 1.03)
                                        WHEN STC.VatCode IN ('22', '2', 'NTE_22', 'NT_EXPORT_100', 'SE') 
                                            THEN M.TotalVatIncluded - (M.TotalVatIncluded / 1.10)
                                        ELSE 0
                                    END
                                ) 
                                / NULLIF(M.TotalVatIncluded + M.TotalVat, 0) 
                            ) AS TaxableValue
                        FROM 
                            Movements M
                            LEFT JOIN Styles S ON M.StyleId = S.StyleId
                            LEFT JOIN Products P ON S.ProductId = P.ProductId
                            LEFT JOIN ProductSubfamilies PS ON P.ProductSubFamilyId = PS.ProductSubFamilyId
                            LEFT JOIN SalesTaxClasses STC ON P.SalesTaxClassId = STC.SalesTaxClassId
                        WHERE 
                            M.ReceiptId = R.ReceiptId
                    ) AS FD
                WHERE
                    {(_onDemandFrom.HasValue ? "R.CreateTime >= @startingDate" : "(EXD.LastExportTime < R.LastChangedTime OR EXD.LastExportTime IS NULL)")}
	                    AND (R.TransactionType != 'EroganteEntrateCassa' OR R.TransactionType IS NULL OR STD.Value IS NULL)
                    AND STD.DayId IS NOT NULL
                GROUP BY 
                    C.Code, S.Name, S.Code,
                    LEFT(CL.Value, 4) + '-' + CAST(STD.DayId AS VARCHAR),
                    CL.BuyInPriceCalculationValue, SSU.UserName",
                (SqlConnection)unitOfWork.Connection))
                {
                    // Gross amounts add TotalAmountBuyIn and RoundingAmount, with NULL rounding
                    // counted as 0, and are split by receipt sign. Cash and electronic figures
                    // come from the per-receipt payment aggregate. They are rounded to two
                    // decimals after summing, not per receipt.
                    cmd.CommandType = System.Data.CommandType.Text;
                    // CASH_TOTAL_COUNT, BANCOMAT_COUNT and BANK_CARD_COUNT give each receipt's
                    // whole TotalAmountBuyIn to the type of its largest payment, picked by OUTER
                    // APPLY TOP 1 ordered by amount. A receipt paid 70 by bank card and 30 in cash
                    // adds its full total to BANK_CARD_COUNT only.
                    cmd.CommandTimeout = 600;
                    // Only the on-demand query text refers to @startingDate, so the parameter is
                    // added only then. The scheduled text joins ExportDocuments instead and takes
                    // no parameters.
                    if (_onDemandFrom.HasValue)
                    {
                        // Midnight of the requested day, matched with CreateTime >=, so that whole
                        // day is included.
                        cmd.Parameters.AddWithValue("@startingDate", _onDemandFrom.Value.ToString("yyyy-MM-dd 00:00:00.000"));
                    }
                    // EXCLUDED_AMOUNT is ExportValue minus TaxableValue. Both come from a CROSS
                    // APPLY over the receipt's movements that scales TotalAmountBuyIn by each
                    // movement's share of TotalVatIncluded + TotalVat. NULLIF turns a zero divisor
                    // into NULL, which SUM skips. The scalar aggregate always returns one row, so
                    // receipts without movements stay in the result.
                    using (var da = new SqlDataAdapter(cmd))
                    {
                        // For a movement with TotalVatIncluded 110 under a VatCode in the 1.10
                        // group, the taxable part is 110 - 110/1.10 = 10 before scaling. Codes in
                        // the first taxable group contribute their whole TotalVatIncluded.
                        // Unlisted codes contribute 0.
                        DataTable dt = new DataTable();
                        // Load pulls the result straight from ExecuteReader into the table. Column
                        // types follow the SQL, so SUMs over integer CASE expressions arrive as
                        // int and money sums as decimal.
                        dt.Load(cmd.ExecuteReader());

                        // AVERAGE_CREATION_DOC_TIME averages AllReceiptTime as seconds after
                        // midnight and turns the result back into hh:mm:ss, so receipts at
                        // 10:00:00 and 12:00:00 give 11:00:00. PERIOD_FROM is the earliest
                        // AllReceiptTime as yyyy-mm-dd. PERIOD_TO is the latest plus one day,
                        // since adding 1 to a datetime moves it forward a day.
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Field<decimal> and Field<int> throw on NULL, so those columns must
                            // always come back filled. Only the progressive columns are read as
                            // nullable, falling back to 0. Text columns such as COMPANY_CODE can
                            // be null, because the store and company joins are left joins.
                            exportRows.Add(new E030_CorrispettiviRow()
                            {
                                COMPANY_CODE = dr.Field<string>("COMPANY_CODE"),
                                STORE_CODE = dr.Field<string>("STORE_CODE"),
                                REVENUE_UNIT_CODE = dr.Field<string>("REVENUE_UNIT_CODE"),
                                EXCHANGE_RATE = dr.Field<decimal>("EXCHANGE_RATE"),

                                QTY_RECEIPTS = dr.Field<int>("QTY_RECEIPTS"),
                                QTY_CREDIT_NOTES = dr.Field<int>("QTY_CREDIT_NOTES"),
                                QTY_INVOICE = dr.Field<int>("QTY_INVOICE"),
                                QTY_CREDIT_INVOICES = dr.Field<int>("QTY_CREDIT_INVOICES"),
                                QTY_EPOS = dr.Field<int>("QTY_EPOS"),

                                PROG_INI_RECEIPTS = dr.Field<int?>("PROG_INI_RECEIPTS") ?? 0,
                                PROG_INI_CREDIT_NOTES = dr.Field<int?>("PROG_INI_CREDIT_NOTES") ?? 0,
                                PROG_INI_INVOICE = dr.Field<int?>("PROG_INI_INVOICE") ?? 0,
                                PROG_INI_CREDIT_INVOICES = dr.Field<int?>("PROG_INI_CREDIT_INVOICES") ?? 0,
                                PROG_INI_EPOS = dr.Field<int?>("PROG_INI_EPOS") ?? 0,

                                PROG_FIN_RECEIPTS = dr.Field<int?>("PROG_FIN_RECEIPTS") ?? 0,
                                PROG_FIN_CREDIT_NOTES = dr.Field<int?>("PROG_FIN_CREDIT_NOTES") ?? 0,
                                PROG_FIN_INVOICE = dr.Field<int?>("PROG_FIN_INVOICE") ?? 0,
                                PROG_FIN_CREDIT_INVOICES = dr.Field<int?>("PROG_FIN_CREDIT_INVOICES") ?? 0,
                                PROG_FIN_EPOS = dr.Field<int?>("PROG_FIN_EPOS") ?? 0,

                                EXPORT_DAY = dr.Field<string>("EXPORT_DAY"),
                                RECEPTIONIST_CODE = dr.Field<string>("RECEPTIONIST_CODE"),

                                GROSS_SALES_AMOUNT = dr.Field<decimal>("GROSS_SALES_AMOUNT"),
                                GROSS_CREDIT_AMOUNT = dr.Field<decimal>("GROSS_CREDIT_AMOUNT"),
                                TOTAL_GROSS_AMOUNT = dr.Field<decimal>("TOTAL_GROSS_AMOUNT"),

                                CASH_AMOUNT_SALES = dr.Field<decimal>("CASH_AMOUNT_SALES"),
                                CASH_AMOUNT_CREDIT = dr.Field<decimal>("CASH_AMOUNT_CREDIT"),
                                TOTAL_CASH_AMOUNT = dr.Field<decimal>("TOTAL_CASH_AMOUNT"),

                                ELECTRONIC_AMOUNT_SALES = dr.Field<decimal>("ELECTRONIC_AMOUNT_SALES"),
                                ELECTRONIC_AMOUNT_CREDIT = dr.Field<decimal>("ELECTRONIC_AMOUNT_CREDIT"),
                                TOTAL_ELECTRONIC_AMOUNT = dr.Field<decimal>("TOTAL_ELECTRONIC_AMOUNT"),

                                INVOICE_AMOUNT = dr.Field<decimal>("INVOICE_AMOUNT"),
                                CREDIT_INVOICE_AMOUNT = dr.Field<decimal>("CREDIT_INVOICE_AMOUNT"),

                                TOTAL_DOC_AMOUNT = dr.Field<decimal>("TOTAL_DOC_AMOUNT"),
                                ROUNDING_ERROR = dr.Field<decimal>("ROUNDING_ERROR"),
                                EXCLUDED_AMOUNT = dr.Field<decimal>("EXCLUDED_AMOUNT"),

                                CASH_TOTAL_COUNT = dr.Field<decimal>("CASH_TOTAL_COUNT"),
                                FOREIGN_CURRENCY_COUNT = dr.Field<decimal>("FOREIGN_CURRENCY_COUNT"),
                                CASH_TOTAL_DEVIATION_COUNT = dr.Field<decimal>("CASH_TOTAL_DEVIATION_COUNT"),
                                BANCOMAT_COUNT = dr.Field<decimal>("BANCOMAT_COUNT"),
                                BANK_CARD_COUNT = dr.Field<decimal>("BANK_CARD_COUNT"),
                                CHECK_COUNT = dr.Field<int>("CHECK_COUNT"),

                                WEATHER_CONDITION = dr.Field<int>("WEATHER_CONDITION"),
                                TEMPERATURE = dr.Field<int>("TEMPERATURE"),

                                AVERAGE_CREATION_DOC_TIME = dr.Field<String>("AVERAGE_CREATION_DOC_TIME"),
                                PERIOD_FROM = dr.Field<string>("PERIOD_FROM"),
                                PERIOD_TO = dr.Field<string>("PERIOD_TO")
                            });
                        }
                    }
                }
                // Written even when the query found no receipts.
                await CreateCsv<E030_CorrispettiviRow>(exportRows, "E030_corrispettivi_");

                LogHelper.LogInfo("Finish Exporting E030_Corrispettivi");
            }
            catch (Exception ex)
            {
                var error = "Error exporting E030_Corrispettivi: " + ex.ToString();
                LogHelper.LogError(error);

                if (!_onDemandFrom.HasValue)
                {
                    await SendAlertEmail(ApiEntity.ExportErrorEmail, "Error exporting E030_Corrispettivi: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Joins street name, street number and apartment number with single spaces, trimming each
        /// part and skipping null or empty ones. A null contact returns an empty string. StreetName
        /// ' Main St ', StreetNumber '5' and no apartment give 'Main St 5'.
        /// </summary>
        public string GetAddress(Contacts contact)
        {
            if (contact == null)
            {
                return "";
            }

            string toReturn = "";

            if (!String.IsNullOrEmpty(contact.StreetName))
            {
                toReturn += contact.StreetName.Trim();
            }
            if (!String.IsNullOrEmpty(contact.StreetNumber))
            {
                toReturn += " " + contact.StreetNumber.Trim();
            }
            if (!String.IsNullOrEmpty(contact.ApartmentNumber))
            {
                toReturn += " " + contact.ApartmentNumber.Trim();
            }

            // The final Trim strips only the ends. A whitespace-only part still adds its
            // separator, so street number ' ' between name 'A' and apartment '3' yields 'A  3'
            // with a double space inside.
            return toReturn.Trim();
        }

        /// <summary>
        /// Customer invoice export from spQueryE035_CorrispFattCliente. It uses the same parameter,
        /// logging and alert pattern as M10 and writes with the E035_corrispFattCliente_ prefix.
        /// </summary>
        public async Task E035_ExportCorrispFattCliente()
        {
            try
            {
                LogHelper.LogInfo("Exporting E035_CorrispFattCliente");

                CheckDirExists(_exportFilePath);
                CheckDirExists(_saveExportFilePath);

                var parameters = new Dictionary<string, string>              
                {
                    { "@maxRowPerFile", _maxRowPerFile.ToString() }
                };

                if (_onDemandFrom.HasValue)
                    parameters.Add("@startingDate", _onDemandFrom.Value.ToString("yyyy-MM-dd 00:00:00.000"));


                var _corrispFattClienteRows = await ExecuteProcedureAsync<E035_CorrispFattClienteRow>("spQueryE035_CorrispFattCliente", parameters);

                // Rows are rebuilt from the document company and store code, which the initializer
                // then assigns again. CUST_LAST_NAME and CUST_NAME move into
                // CUST_RAGIONE_SOCIALE_COGNOME and CUST_RAGIONE_SOCIALE_NOME, and every other
                // field is copied under its own name.
                var corrispFattClienteRows = _corrispFattClienteRows.Select(row => new E035_CorrispFattClienteRow(row.DOC_COMPANY_CODE, row.DOC_STORE_CODE)
                {
                    CUST_COMPANY_NAME = row.CUST_COMPANY_NAME,
                    CUST_RAGIONE_SOCIALE_COGNOME = row.CUST_LAST_NAME,
                    CUST_RAGIONE_SOCIALE_NOME = row.CUST_NAME,
                    CUST_COUNTRY_CODE = row.CUST_COUNTRY_CODE,
                    CUST_CAP_CODE = row.CUST_CAP_CODE,
                    CUST_PROVINCE_CODE = row.CUST_PROVINCE_CODE,
                    CUST_TOWN_CODE = row.CUST_TOWN_CODE,
                    CUST_ADDRESS = row.CUST_ADDRESS,
                    CUST_COUNTRY_DESCRIPTION = row.CUST_COUNTRY_DESCRIPTION,
                    CUST_VAT_NUMBER = row.CUST_VAT_NUMBER,
                    CUST_TAX_FISCAL_CODE = row.CUST_TAX_FISCAL_CODE,
                    CUST_CODE = row.CUST_CODE,
                    CUST_VAT_COUNTRY_CODE = row.CUST_VAT_COUNTRY_CODE,
                    CUST_NOTES = row.CUST_NOTES,
                    CUST_LEGACY_FISCAL_CODE = row.CUST_LEGACY_FISCAL_CODE,
                    CUST_EORI = row.CUST_EORI,
                    DOC_TYPE_CODE = row.DOC_TYPE_CODE,
                    DOC_PROG_NUMBER = row.DOC_PROG_NUMBER,
                    DOC_COMPANY_CODE = row.DOC_COMPANY_CODE,
                    DOC_STORE_CODE = row.DOC_STORE_CODE,
                    DOC_REVENUE_UNIT_CODE = row.DOC_REVENUE_UNIT_CODE,
                    DOC_EXCH_RATE = row.DOC_EXCH_RATE,
                    DOC_EXCH_RATE_VAL_DATE = row.DOC_EXCH_RATE_VAL_DATE,
                    DOC_TIME = row.DOC_TIME,
                    DOC_POTENTIAL_EXEMPTION_CODE = row.DOC_POTENTIAL_EXEMPTION_CODE,
                    DOC_EUR_ROUNDING_VALUE = row.DOC_EUR_ROUNDING_VALUE,
                    DOC_DIVISION_ID = row.DOC_DIVISION_ID,
                    DOC_CATEGORY_ID = row.DOC_CATEGORY_ID,
                    DOC_OPER_CODE = row.DOC_OPER_CODE,
                    DOC_COUNTERPART_CODE = row.DOC_COUNTERPART_CODE,
                    DOC_COUNTERPART_VAT_NUMBER = row.DOC_COUNTERPART_VAT_NUMBER,
                    DOC_COUNTERPART_TAX_FISCAL_CODE = row.DOC_COUNTERPART_TAX_FISCAL_CODE,
                    SALE_NATURE_CODE = row.SALE_NATURE_CODE,
                    DOC_NOTE = row.DOC_NOTE,
                    SENDING_TYPE = row.SENDING_TYPE,
                    ORIGIN_DOC_TYPE_CODE = row.ORIGIN_DOC_TYPE_CODE,
                    ORIGIN_DOC_PROG_NUMBER = row.ORIGIN_DOC_PROG_NUMBER,
                    ORIGIN_DOC_COMPANY_CODE = row.ORIGIN_DOC_COMPANY_CODE,
                    ORIGIN_DOC_STORE_CODE = row.ORIGIN_DOC_STORE_CODE,
                    ORIGIN_DOC_YEAR = row.ORIGIN_DOC_YEAR,
                    SALES_YEAR = row.SALES_YEAR,
                    ORIGIN_DOC_POTENTIAL_EXEMPTION_CODE = row.ORIGIN_DOC_POTENTIAL_EXEMPTION_CODE,
                    ORIGIN_DOC_TIME = row.ORIGIN_DOC_TIME,
                    CUST_EXEMPT_COUNTRY_CODE = row.CUST_EXEMPT_COUNTRY_CODE,
                    CUST_EXEMPT_YEAR = row.CUST_EXEMPT_YEAR,
                    CUST_EXEMPT_PROG_NUMBER = row.CUST_EXEMPT_PROG_NUMBER,
                    CUST_EXEMPT_CODE = row.CUST_EXEMPT_CODE,
                    EXPORT_UNDERWRITING_CODE = row.EXPORT_UNDERWRITING_CODE,
                    DOC_JWL_RETURN_MODE_ID = row.DOC_JWL_RETURN_MODE_ID,
                    DETRACT_SR_YEAR = row.DETRACT_SR_YEAR,
                    DETRACT_SR_COMPANY_CODE = row.DETRACT_SR_COMPANY_CODE,
                    DETRACT_SR_STORE_CODE = row.DETRACT_SR_STORE_CODE,
                    DETRACT_SR_DOC_TYPE_CODE = row.DETRACT_SR_DOC_TYPE_CODE,
                    DETRACT_SR_PROG_NUMBER = row.DETRACT_SR_PROG_NUMBER,
                    DETRACT_SR_POTEN_EXEMPT_CODE = row.DETRACT_SR_POTEN_EXEMPT_CODE,
                    CN_TYPE_USE_APPROVATION = row.CN_TYPE_USE_APPROVATION
                }).ToList();

                // Called even when the procedure returned no rows.
                await CreateCsv<E035_CorrispFattClienteRow>(corrispFattClienteRows, "E035_corrispFattCliente_");

                LogHelper.LogInfo("Finish Exporting E035_CorrispFattCliente");
            }
            catch (Exception ex)
            {
                var error = "Error exporting E035_CorrispFattCliente: " + ex.ToString();
                LogHelper.LogError(error);

                if (!_onDemandFrom.HasValue)
                {
                    await SendAlertEmail(ApiEntity.ExportErrorEmail, "Error exporting E035_CorrispFattCliente: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Month-end stock export. For each selected store-day close, it lists that store's stock
        /// up to the last day of the previous month and collects every row into one CSV. Scheduled
        /// runs select closes not yet exported under the EDM code and mark them afterwards.
        /// On-demand runs select closes between dates and leave them unmarked.
        /// </summary>
        public async Task ExportDatiMagazz()
        {
            try
            {
                LogHelper.LogInfo("Exporting monthly stock (DatiMagazz)");

                CheckDirExists(_exportFilePath);
                CheckDirExists(_saveExportFilePath);

                // Both services are built on the connector's unitOfWork. DocumentServices is used
                // only for the export marks at the end.
                DocumentServices documentServices = new DocumentServices(unitOfWork);
                StockService stockService = new StockService(unitOfWork);

                List<StoreDayCloses> storeDayCloses;
                // GetStoreDayClosesNotExported is called with the EDM code for scheduled runs.
                // On-demand runs call GetStoreDayClosesBetweenDates, which takes no arguments
                // here.
                if (!_onDemandFrom.HasValue)
                {
                    storeDayCloses = GetStoreDayClosesNotExported("EDM");
                }
                else
                {
                    storeDayCloses = GetStoreDayClosesBetweenDates();
                }

                List<DatiMagazzExportRow> exportRows = new List<DatiMagazzExportRow>();

                // The cutoff depends only on today, not on the close being processed or on
                // _onDemandFrom. Any run within a month uses the last day of the previous month,
                // so the 1st and the 20th of a month give the same cutoff.
                var currentDate = DateTime.Today;
                var firstDayOfCurrentMonth = new DateTime(currentDate.Year, currentDate.Month, 1);
                DateTime endOfLastMonth = firstDayOfCurrentMonth.AddDays(-1);

                foreach (StoreDayCloses storeDayClose in storeDayCloses)
                {
                    // StoreId here is a store object. Its Code selects the stock and names the
                    // store in the log, and its ExternalCode fills CodiceSocieta.
                    LogHelper.LogInfo($"Exporting DatiMagazz for store {storeDayClose.StoreId.Code} and store-day close {storeDayClose.StoreDayCloseId}");

                    // The filter runs from a fixed early date up to the cutoff for this close's
                    // store. Each close triggers its own query, so two closes of the same store
                    // add that store's stock rows twice.
                    DateStoreListFilter filter = new DateStoreListFilter
                    {
                        FromDate = new DateTime(1900, 1, 1),
                        ToDate = endOfLastMonth,
                        DestinationStoreCode = storeDayClose.StoreId.Code
                    };

                    // Every StockDto becomes one row, with the cutoff as DataGiacenza and
                    // AvailableQuantity as Quantita. Fifo is blank, Unita is always ST and
                    // IsEliminato is 0.
                    foreach (StockDto stock in await stockService.GetListAsync(filter))
                    {
                        exportRows.Add(new DatiMagazzExportRow
                        {
                            DataGiacenza = endOfLastMonth,
                            CodiceSocieta = storeDayClose.StoreId.ExternalCode,
                            CodiceArticolo = stock.ProductCode,
                            Quantita = stock.AvailableQuantity,
                            Fifo = "",
                            Unita = "ST",
                            IsEliminato = 0
                        });
                    }
                }

                if (exportRows.Any())
                {
                    // Skipped when no close produced stock rows. The flag passes the on-demand
                    // status to CreateCsv.
                    await CreateCsv(exportRows, "E040_datimagazzino_", null, _onDemandFrom.HasValue);
                }

                // Only scheduled runs mark closes as exported, and only after the CSV is written.
                // On-demand runs leave the export state untouched, so they can be repeated.
                if (!_onDemandFrom.HasValue)
                {
                    foreach (StoreDayCloses storeDayClose in storeDayCloses)
                    {
                        // Each close is marked under EDM with its store code, notes, day and close
                        // id. If marking fails partway, closes handled before the failure stay
                        // marked and the rest stay unmarked, while the error is logged and
                        // emailed.
                        await documentServices.MarkDocumentAsExported("EDM", storeDayClose.StoreId.Code, storeDayClose.Notes, storeDayClose.Day, storeDayClose.StoreDayCloseId.ToString());
                    }
                }

                LogHelper.LogInfo("Finish exporting monthly stock (E040_datimagazzino)");
            }
            catch (Exception ex)
            {
                // Concatenating ex uses its ToString(), so the message includes type, text and
                // stack trace.
                string errorMessage = "Error exporting E040_Datimagazzino: " + ex;
                LogHelper.LogError(errorMessage);

                if (!_onDemandFrom.HasValue)
                {
                    await SendAlertEmail(ApiEntity.ExportErrorEmail, errorMessage);
                }
            }
        }


    }
}
