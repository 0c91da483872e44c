/*
 * Holds query values as plain properties; DataDa and DataA are both optional DateOnly values and
 * nothing checks their order.
 */
using DevExpress.Data.Parameters;
using ShopifySharp;
using System.Drawing.Printing;

namespace CyreFen
{
    public class RequestDocumenti
    {
        public int FlTipoDocumento { get; set; }
        public DateOnly? DataDa { get; set; }
        public DateOnly? DataA { get; set; }
        public string? IdCliente { get; set; }

    }
}
