/*
 * Flyer line with item, unit price, discount percentage and discounted price; nothing here derives
 * one price from another.
 */
using System;

namespace CyreFen 
{
    public class FlyerLines 
    {
        public Guid integrationGUID { get; set; }

        public int lineNo { get; set; }

        public string itemNo { get; set; }

        public decimal unitPrice { get; set; }

        public decimal discountPercentage { get; set; }

        public decimal discountedUnitPrice { get; set; }

    }
}
