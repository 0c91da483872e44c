namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// Document type of a sold movement in the sell-out export, written as its number: O a sale,
    /// M a manual movement, C a return.
    /// </summary>
    public enum MovementTypes
    {
        O = 1,
        M = 2,
        C = 3
    }
}
