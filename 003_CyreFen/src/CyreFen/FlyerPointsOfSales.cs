/*
 * Pairs an integration id with one point-of-sale code.
 */
using System;

namespace CyreFen {
    public class FlyerPointsOfSales {
        public Guid integrationGUID { get; set; }

        public string pointOfSalesCode { get; set; }

    }
}
