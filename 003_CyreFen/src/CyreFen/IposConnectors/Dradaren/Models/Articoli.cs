/*
 * Maps one semicolon-separated record with no header row onto properties by column position, 0 to
 * 25. Numbers are parsed with en-US rules, so the decimal separator is a dot. Nullable value types
 * let an empty numeric, bool or date field become null instead of failing conversion.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.IposConnectors.Dradaren.Models
{
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class Articoli
    {
        [Index(0)]
        public string? HEADER { get; set; }

        [Index(1)]
        public string? GA_CODEARTICLE { get; set; }

        [Index(2)]
        public string? GA_LIBELLE { get; set; }

        [Index(3)]
        public string? GA_LIBCOMPL { get; set; }

        /// <summary>
        /// Read as a float under en-US culture, so a value such as 1.5 needs a dot, not a comma.
        /// </summary>
        [Index(4)]
        public float? GA_POIDSBRUT { get; set; }

        [Index(5)]
        public string? GA_LINEAIRE { get; set; }

        [Index(6)]
        public string? GA_SURFACE { get; set; }

        [Index(7)]
        public string? GA_VOLUME { get; set; }

        [Index(8)]
        public string? GA_CODEBARRE { get; set; }

        /// <summary>
        /// Nullable bool columns map an empty field to null rather than to false.
        /// </summary>
        [Index(9)]
        public bool? GA_TENUESTOCK { get; set; }

        [Index(10)]
        public bool? GA_LOT { get; set; }

        [Index(11)]
        public string? GA_LIBREART9 { get; set; }

        /// <summary>
        /// This is the only column in the record parsed as a date, using the exact dd/MM/yyyy
        /// pattern. GA_DATELIBRE2 and GA_DATELIBRE3 are kept as raw text.
        /// </summary>
        [Index(12)]
        [Format("dd/MM/yyyy")]
        public DateTime? GA_DATELIBRE1 { get; set; }

        [Index(13)]
        public string? GA_LIBREARTA { get; set; }

        [Index(14)]
        public string? GA_DATELIBRE2 { get; set; }

        [Index(15)]
        public string? GA_DATELIBRE3 { get; set; }

        [Index(16)]
        public string? GA_LIBREART1 { get; set; }

        [Index(17)]
        public string? GA_LIBREART2 { get; set; }

        [Index(18)]
        public string? GA_LIBREART3 { get; set; }

        [Index(19)]
        public string? SS_LIBREARTC { get; set; }

        [Index(20)]
        public string? GA_LIBREART5 { get; set; }

        [Index(21)]
        public string? GA_FAMILLENIV2 { get; set; }

        [Index(22)]
        public string? GA_FAMILLENIV1 { get; set; }

        [Index(23)]
        public string? GA_COLLECTION { get; set; }

        [Index(24)]
        public string? GA_DOMAINE { get; set; }

        [Index(25)]
        public string? GA_FAMILLENIV2NAME { get; set; }
    }
}
