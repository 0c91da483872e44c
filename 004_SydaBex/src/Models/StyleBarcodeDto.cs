/*
 * One barcode of a style, with a default flag, an optional season lot and lot number, and a
 * numeric barcode type.
 */
using ZalleVel.MELRATRA;
using ZalleVel.IPOS;

namespace SydaBex.Models
{
    public class StyleBarcodeDto
    {
        public string Barcode { get; set; }
        public bool IsDefault { get; set; }
        public Seasons? Lot { get; set; }
        public string? LotNumber { get; set; }
        public int BarcodeType { get; set; }
        public string StyleExternalId { get; set; }
    }
}
