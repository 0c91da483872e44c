/*
 * CsvHelper string converter that writes every value with all single quotes removed.
 */
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;

namespace CyreFen.Connectors.Dradaren
{
    public class QuoteStrippingConverter : StringConverter
    {
        public override string ConvertToString(object value, CsvHelper.IWriterRow row, MemberMapData memberMapData)
        {
            // Null from the base conversion stays null via ?.; for example, O'Brien is written as
            // OBrien.
            return base.ConvertToString(value, row, memberMapData)?.Replace("'", "");
        }
    }
}
