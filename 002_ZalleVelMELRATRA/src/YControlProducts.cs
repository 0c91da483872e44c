namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// Named by the SAP connector; no member of it is read yet.
    /// </summary>
    public static class YControlProducts
    {
    }
}
