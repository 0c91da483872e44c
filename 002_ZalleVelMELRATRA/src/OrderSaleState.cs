namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// Sale state of an order, stored as its number in Orders.SaleState. Callers pass 1, 2 and 4
    /// as numbers: 1 is validated, 2 sent from headquarters (both names mean the same state) and
    /// 4 an order certified on arrival.
    /// </summary>
    public enum OrderSaleState
    {
        Validated = 1,
        SentFromHeadQuarter = 2,
        SentFromMainStore = 2,
        AvailableInStore = 3,
        Certified = 4,
        PartialInvoiced = 5,
        AcceptedByCustomer = 6,
        Cancelled = 7
    }
}
