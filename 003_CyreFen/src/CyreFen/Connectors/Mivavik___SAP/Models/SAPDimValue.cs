/*
 * Maps one row of a pipe-delimited file with a header record, with columns 0 to 8 bound in order
 * by index.
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SAP.Models;

[HasHeaderRecord(true)]
[Delimiter("|")]
[CultureInfo("en-US")]
public class SAPDimValue
{
    [Index(0)]
    public string ActionCode { get; set; }

    [Index(1)]
    public string RecordIdentifier { get; set; }

    [Index(2)]
    public string ModelCode { get; set; }

    [Index(3)]
    public string Dimension { get; set; }

    [Index(4)]
    public string DimensionValue { get; set; }

    /// <summary>
    /// Optional lets a row without this column load with SortOrder left null instead of failing.
    /// </summary>
    [Index(5)]
    [Optional]
    public int? SortOrder { get; set; }

    [Index(6)]
    public string Description { get; set; }

    [Index(7)]
    public string OrgCode { get; set; }

    [Index(8)]
    public string OrgValue { get; set; }

}
