/*
 * Builds an XPO data layer for the MELRATRA database and issues EAN-13 card barcodes from a shared
 * database counter. GenerateNewCardBarcodeEAN13 works through the caller's UnitOfWork. It
 * increments the Progressives row for keyTable, reads the new counter back, and joins prefix,
 * zero-padded counter and a random two-digit part into twelve digits. CalculateEan13 then appends
 * the check digit.
 */
using DevExpress.Xpo.DB;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using System;
using System.Linq;
using DevExpress.Xpo.Metadata;
using DevExpress.Data.Filtering;

namespace PrineTec.Helpers
{
    public class ProgressivesHelper
    {
        public static IDataLayer CreateSimpleDataLayer(out IDisposable[] objectsToDisposeOnDisconnect)
        {
            ReflectionDictionary dictionary = new();
            // Registers XPO metadata for the persistent classes in the assembly that holds
            // Contacts, so this layer can reach them.
            dictionary.GetDataStoreSchema(typeof(Contacts).Assembly);
            // SchemaAlreadyExists stops XPO from creating tables; the caller must dispose
            // objectsToDisposeOnDisconnect when it disconnects.
            return XpoDefault.GetDataLayer(ConfigurationHelper.MELRATRAConnectionString, dictionary, AutoCreateOption.SchemaAlreadyExists, out objectsToDisposeOnDisconnect);
        }
        public static string GenerateNewCardBarcodeEAN13(UnitOfWork transactionUnitOfWork, string keyTable, string prefix)
        {
            if (prefix is null)
            {
                prefix = "04";
            }
            if (!int.TryParse(prefix, out var parsedPrefix) || prefix.Length > 3)
            {
                //if prefix is not numeric or len is greater than 3 the card cannot be saved into database Fidelity card (18 char) or voucher(11)
                throw new Exception("The configured barcode " + prefix + " is not valid. It must be numeric with a maximum of 3 characters");
            }
 
            //Required to avoid duplicate sequence. Increment by 1 each time.
            transactionUnitOfWork.ExecuteQuery("UPDATE Progressives SET Counter = Counter + 1 WHERE KeyTable = @keyTable AND StoreId = 0 AND CashRegister = 0 AND KeyYear = 0",
                new QueryParameterCollection(new OperandValue(keyTable)), new[] { "keyTable" });
            // The read comes after the increment, so it returns the value this call just advanced;
            // the shared row is the one whose StoreId, CashRegister and KeyYear are all 0.
            var progressive = transactionUnitOfWork.Query<Progressives>().FirstOrDefault(x => x.KeyTable == keyTable && x.StoreId == 0 && x.CashRegister == 0 && x.KeyYear == 0);
            // No row for keyTable means the UPDATE above changed nothing, so generation stops
            // instead of using an unset counter.
            if (progressive == null)
            {
                throw new Exception(keyTable + " Progressive not set");
            }
 
            var counter = progressive.Counter;
 
            int checkDigitLen = 1;
 
            var counterString = counter.ToString();
 
            //to generate random sequence from 0 to 98 max len of external id (2 char)
            var externalIdCardString = Random.Shared.Next(99).ToString("D2");
            //prefix + progressiveCounter + externalId + checkDigit(1 char)
            int paddingDigitLen = 13 - (prefix.Length + externalIdCardString.Length + checkDigitLen);
            if (paddingDigitLen < 0 || paddingDigitLen > 13)
            {
                //if something wrong with prefix the card cannot be saved into database Fidelity card (18 char) or voucher(11)
                throw new Exception("The calculate barcode lenght is invalid. Check the barcode prefix for FidelityCard/Voucher");
            }
            //EAN13 requirement
            var cardNumberWithZero = prefix + counterString.PadLeft(paddingDigitLen, '0') + externalIdCardString;
            // Example: prefix 04, counter 42 and random part 07 give padding 13 - (2 + 2 + 1) = 8
            // and the twelve digits 040000004207, to which the check digit is then added.
            return CalculateEan13(cardNumberWithZero);
        }
 
        public static string CalculateEan13(string input12char)
        {
            var digits = input12char; // first 12 digits
            var sum = 0;
            // Positions count from 1 at the left while the loop walks right to left. Even
            // positions weigh 3 and odd ones weigh 1, so for twelve digits the rightmost digit
            // gets weight 3.
            for (int i = digits.Length; i >= 1; i--)
            {
                var digit = Convert.ToInt32(digits.Substring(i - 1, 1));
                if (i % 2 == 0)
                {	// even
                    sum += digit * 3;
                }
                else
                {// odd
                    sum += digit * 1;
                }
            }
            // The outer modulo turns a sum ending in 0 into check digit 0 instead of 10. For
            // 000000000001 the sum is 3 and the check digit is 7.
            var checkDigit = (10 - (sum % 10)) % 10;
            return $"{input12char}{checkDigit}";
        }
    }
}
