namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// Marks the buyer plan rows that carry a weight ratio (sizes and stores).
    /// </summary>
    public interface IWeight
    {
    }
}
