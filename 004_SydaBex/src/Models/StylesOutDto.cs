namespace SydaBex.Models
{
    /// <summary>
    /// A style of an exported product, with its default barcode.
    /// </summary>
    public class StylesOutDto
    {
        public int StyleId { get; set; }
        public string Color { get; set; }
        public string Size { get; set; }
        public string Barcode { get; set; }
    }
}
