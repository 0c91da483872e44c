/*
 * Transfer-order line as an OData client entity inheriting BaseEntityType; the shipment date is
 * kept as a string, not a DateTime.
 */
using System;
using Microsoft.OData.Client;

namespace CyreFen
{
    public class OutcomingTransferOrderLines : BaseEntityType
    {
        public Guid integrationGUID { get; set; }

        public int lineNo { get; set; }

        public string itemNo { get; set; }

        public string unitOfMeasure { get; set; }

        public decimal quantity { get; set; }

        public decimal quantityToShip { get; set; }

        public string shipmentDate { get; set; }
    }
}
