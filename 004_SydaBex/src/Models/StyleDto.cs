/*
 * One style of a product: its color code, size code and name, an attribute, an optional style
 * code, and the list of barcodes that identify it.
 */
using ZalleVel.MELRATRA;
using ZalleVel.IPOS;
using System.Collections.Generic;

namespace SydaBex.Models
{
    public class StyleDto
    {
        public string ProductCode { get; set; }
        public string ExternalId { get; set; }
        public string ColorCode { get; set; }
        public string SizeCode { get; set; }
        public string SizeName { get; set; }
        public string StyleAttribute { get; set; }
        public string? StyleCode { get; set; }
        public IList<StyleBarcodeDto> Barcodes { get; set; }
    }
}
