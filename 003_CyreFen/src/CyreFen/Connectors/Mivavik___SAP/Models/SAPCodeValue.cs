/*
 * Maps one row of a pipe-delimited file with a header record; columns 0 and 1 are not read.
 */
using System;
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;


    namespace CyreFen.Connectors.Mivavik___SAP.Models
    {
        [Delimiter("|")]
        [CultureInfo("en-UK")]
        [HasHeaderRecord(true)]
        internal class SAPCodeValue
        {
            [Index(2)]
            public string? Category { get; set; }

            [Index(3)]
            public string? Code { get; set; }

            [Index(4)]
            public string? Value { get; set; }
        }
    }
