/*
 * Holds one colour palette entry as plain settable properties: the palette and colour codes, a
 * description, an identifier and a last-modified time.
 */
using System;

namespace CyreFen.Connectors.BusinessCentral.Alvenex___BusinessCentral.Models
{
    public class AlvenexColorPaletteLine
    {
        public Guid SystemId { get; set; }
        public string PaletteCode { get; set; }
        public string ColorCode { get; set; }
        public string Description { get; set; }
        public DateTime LastDateTimeModified { get; set; }
    }
}
