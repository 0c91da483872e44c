/*
 * Sales document line as an OData client entity; every field except integration id and line number
 * is nullable, so unset values stay null rather than zero.
 */
using System;
using Microsoft.OData.Client;

namespace CyreFen 
{
    public class SalesDocumentLines : BaseEntityType
    {
        public Guid integrationGUID { get; set; }

        public int lineNo { get; set; }

        public int? type { get; set; }

        public string? accountNo { get; set; }

        public decimal? quantity { get; set; }

        public decimal? unitPrice { get; set; }

        public string ?vatReasonCode { get; set; }

        public decimal? amount { get; set; }

        public decimal? amountIncludingVat { get; set; }

        public decimal? unitDiscount { get; set; }

        public decimal? lineDiscountPercentage { get; set; }
    }
}
