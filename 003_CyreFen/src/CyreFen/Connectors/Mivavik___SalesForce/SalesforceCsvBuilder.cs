/*
 * Serializes any record sequence to CSV text with a header row, comma delimiters, "\n" line
 * endings and invariant culture, so decimals always use a dot.
 */
using System.Collections.Generic;
using System.IO;
using CsvHelper;
using System.Globalization;
using CsvHelper.Configuration;

namespace CyreFen.Connectors.Mivavik___SalesForce
{
    public static class SalesforceCsvBuilder
    {
        public static string BuildCsv<T>(IEnumerable<T> records)
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                CsvConfiguration config = new CsvConfiguration(CultureInfo.InvariantCulture)
                {
                    HasHeaderRecord = true,
                    NewLine = "\n",
                    Delimiter = ","
                };

                using (CsvWriter csv = new CsvWriter(stringWriter, config))
                {
                    // Enumerating here is what runs the lazy mapper projections and any session
                    // queries they contain.
                    csv.WriteRecords<T>(records);
                    return stringWriter.ToString();
                }
            }

        }
    }

}
