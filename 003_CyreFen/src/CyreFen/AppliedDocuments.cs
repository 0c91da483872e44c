/*
 * Plain holder for one applied document: its type, sales-document and integration identifiers, and
 * amount.
 */
using System;

namespace CyreFen
{
    public class AppliedDocuments
    {
        public int appliedDocType { get; set; }

        public Guid appliedSalesDocumentGUID { get; set; }

        public decimal appliedAmount { get; set; }

        public Guid appliedIntegrationGUID { get; set; }
    }
}
