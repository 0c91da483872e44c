namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// Sale state of one order line (OrderDetails.SaleState).
    /// </summary>
    public enum DetailSaleState
    {
        Verified = 1,
        Reserved = 2,
        Waiting = 3,
        Certified = 4
    }
}
