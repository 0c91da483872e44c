/*
 * Builds XPO data layers and issues EAN-13 barcodes numbered from a shared counter row in
 * Progressives. The barcode method increments that row through the caller's unit of work and reads
 * it back. It then lays out the prefix, the zero-padded counter and a two-digit random suffix as
 * 12 digits, and CalculateEan13 appends the check digit.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;
using ZalleVel.MELRATRA;
using SydaBex.Services;

namespace SydaBex
{
	public class ProgressivesHelper
	{
		public static IDataLayer CreateSimpleDataLayer(out IDisposable[] objectsToDisposeOnDisconnect, string connectionString)
		{
			ReflectionDictionary reflectionDictionary = new ReflectionDictionary();
			// Registers the persistent classes in the assembly holding Contacts.
			// SchemaAlreadyExists means XPO creates no tables, so the database must already match.
			reflectionDictionary.GetDataStoreSchema(typeof(Contacts).Assembly);
			return XpoDefault.GetDataLayer(connectionString, reflectionDictionary, AutoCreateOption.SchemaAlreadyExists, out objectsToDisposeOnDisconnect);
		}

		public static IDataLayer CreateSimpleDataLayer(out IDisposable[] objectsToDisposeOnDisconnect, IDbConnection dbConnection)
		{
			ReflectionDictionary reflectionDictionary = new ReflectionDictionary();
			reflectionDictionary.GetDataStoreSchema(typeof(Contacts).Assembly);
			return XpoDefault.GetDataLayer(dbConnection, reflectionDictionary, AutoCreateOption.SchemaAlreadyExists, out objectsToDisposeOnDisconnect);
		}

		public static string GenerateNewCardBarcodeEAN13(UnitOfWork transactionUnitOfWork, string keyTable, string prefix)
		{
			if (prefix == null)
			{
				prefix = "04";
			}
			// A prefix such as "123" passes; "12a" or "1234" throw before the counter is touched.
			if (!int.TryParse(prefix, out var result) || prefix.Length > 3)
			{
				throw new Exception("The configured barcode " + prefix + " is not valid. It must be numeric with a maximum of 3 characters");
			}
			// The SQL increment runs before the read so the query sees the new value. If no row
			// matches, a new object with Counter 1 is built, and it is stored only when the caller
			// commits.
			transactionUnitOfWork.ExecuteQuery("UPDATE Progressives SET Counter = Counter + 1 WHERE KeyTable = @keyTable AND StoreId = 0 AND CashRegister = 0 AND KeyYear = 0", new string[] { "@keyTable" }, new object[] { keyTable });
			ZalleVel.MELRATRA.Progressives progressives = transactionUnitOfWork.Query<ZalleVel.MELRATRA.Progressives>().FirstOrDefault((ZalleVel.MELRATRA.Progressives x) => x.KeyTable == keyTable && x.StoreId == 0 && x.CashRegister == 0 && x.KeyYear == 0);
			if (progressives == null)
			{
				progressives = new ZalleVel.MELRATRA.Progressives(transactionUnitOfWork)
				{
					KeyTable = keyTable,
					KeyYear = 0,
					StoreId = 0,
					CashRegister = 0,
					Counter = 1
				};
			}
			int checkDigitLength = 1;
			string counter = progressives.Counter.ToString();
			// The random suffix runs from 0 to 98 and is always 2 digits long.
			string randomSuffix = Random.Shared.Next(99).ToString("00");
			// With prefix "04": 13 - (2 + 2 + 1) = 8, so counter 57 pads to 00000057, and suffix
			// 31 gives the body 040000005731.
			int counterWidth = 13 - (prefix.Length + randomSuffix.Length + checkDigitLength);
			if (counterWidth < 0 || counterWidth > 13)
			{
				throw new Exception("The calculate barcode lenght is invalid. Check the barcode prefix for FidelityCard/Voucher");
			}
			return CalculateEan13(prefix + counter.PadLeft(counterWidth, '0') + randomSuffix);
		}

		public static string CalculateEan13(string input12char)
		{
			string code = input12char;
			int sum = 0;
			int digit = 0;
			// Scans right to left; odd positions from the left weigh 1 and even ones weigh 3. For
			// 400638133393: 20 + 23*3 = 89, so the check digit is 1.
			for (int position = code.Length; position >= 1; position--)
			{
				digit = Convert.ToInt32(code.Substring(position - 1, 1));
				sum = ((position % 2 != 0) ? (sum + digit) : (sum + digit * 3));
			}
			// The outer % 10 turns a sum ending in 0 into check digit 0 rather than 10.
			int checkDigit = (10 - sum % 10) % 10;
			return $"{code}{checkDigit}";
		}
	}
}
