/*
 * Builds XPO data layers on the configured MELRATRA database and issues EAN-13 card barcodes from
 * a counter row in Progressives. GenerateNewCardBarcodeEAN13 increments and rereads that counter
 * in the caller's unit of work, then joins the prefix, the zero-padded counter and two random
 * digits into twelve digits. CalculateEan13 then appends the check digit.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;
using ZalleVel.MELRATRA;
using DevExpress.Data;
using DevExpress.Data.Filtering;

namespace PrineTec.Helpers
{
    public class ProgressivesHelper
    {

        /// <summary>
        /// Callers own the returned disposables; SchemaAlreadyExists keeps XPO from creating
        /// tables, and ConfigurationHelper.Initialize must already have run so the connection
        /// string is available.
        /// </summary>
        public static IDataLayer CreateSimpleDataLayer(out IDisposable[] objectsToDisposeOnDisconnect)
        {
            ReflectionDictionary dictionary = new ReflectionDictionary();
            dictionary.GetDataStoreSchema(typeof(Contacts).Assembly);
            return XpoDefault.GetDataLayer(ConfigurationHelper.MELRATRAConnectionString, dictionary, DevExpress.Xpo.DB.AutoCreateOption.SchemaAlreadyExists, out objectsToDisposeOnDisconnect);
        }

        public static string GenerateNewCardBarcodeEAN13(UnitOfWork transactionUnitOfWork, string keyTable, string prefix)
        {

            if (prefix == null)
            {
                prefix = "04";
            }

            if (!int.TryParse(prefix, out _) || prefix.Length > 3)
            {
                throw new Exception("The configured barcode " + prefix + " is not valid. It must be numeric with a maximum of 3 characters");
            }

            // Use shared transaction Progressives
            transactionUnitOfWork.ExecuteQuery("UPDATE Progressives SET Counter = Counter + 1 WHERE KeyTable = @keyTable AND StoreId = 0 AND CashRegister = 0 AND KeyYear = 0",
                new QueryParameterCollection(new OperandValue(keyTable)), new string[] { "keyTable" });

            // Read after the UPDATE in the same unit of work, so it sees the incremented value; a
            // missing row leaves it null and throws below.
            var newProgressive = transactionUnitOfWork.Query<Progressives>().Where(x => x.KeyTable == keyTable && x.StoreId == 0 && x.CashRegister == 0 && x.KeyYear == 0).FirstOrDefault();

            // Check if progressive is set
            if (newProgressive == null)
            {
                throw new Exception(keyTable + " Progressive not set");
            }

            // Generate the barcode identifier
            var checkDigit = 1;
            var barcodeProgressive = newProgressive.Counter.ToString();
            // Yields 0 to 98, always two digits, so the counter slot width stays the same.
            var randomNumbers = RandomNumberGenerator.GetInt32(99).ToString("D2");
            // With prefix "04": 13 - (2 + 2 + 1) = 8 digits for the counter, so counter 57 pads to
            // "00000057".
            var lengthBarcodeProgressive = 13 - (prefix.Length + randomNumbers.Length + checkDigit);
            if (lengthBarcodeProgressive < 0 || lengthBarcodeProgressive > 13)
            {
                throw new Exception("The calculate barcode lenght is invalid. Check the barcode prefix for FidelityCard/Voucher");
            }
            var newBarcode = prefix + (barcodeProgressive.PadLeft(lengthBarcodeProgressive, '0')) + randomNumbers;

            return ProgressivesHelper.CalculateEan13(newBarcode);
        }

        /// <summary>
        /// Calculate EAN13 barcode check digit
        /// </summary>
        /// <param name="input12char"></param>
        /// <returns></returns>
        public static string CalculateEan13(string input12char)
        {
            string barcode = input12char;
            int sum = 0;
            // i is the 1-based position from the left, and even positions weigh 3. For
            // 400638133393 the sum is 20 + 3*23 = 89, giving check digit 1.
            for (int i = barcode.Length; i >= 1; i--)
            {
                int digit = Convert.ToInt32(barcode.Substring(i - 1, 1));
                if (i % 2 == 0)
                {	// odd
                    sum += digit * 3;
                }
                else
                {	// even
                    sum += digit * 1;
                }
            }
            // The outer % 10 turns a sum already divisible by 10 into check digit 0 rather than
            // 10.
            var checkSum = (10 - (sum % 10)) % 10;
            return $@"{barcode}{checkSum}";
        }
    }
}
