namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// Status of a processed model. No state is read yet; the export code only names the type.
    /// </summary>
    public enum ProcessedModelStatusEnum
    {
    }
}
