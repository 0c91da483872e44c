using System;

namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// A row that records when it was last changed, so it can be synchronised by that time.
    /// </summary>
    public interface IModifyTime
    {
        DateTime ModifyTime { get; }
    }
}
