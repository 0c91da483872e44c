namespace CyreFen.ConnectorsServices
{
    /// <summary>
    /// Imported with "using static" by the Dradaren exports; nothing of it is used there yet.
    /// </summary>
    public static class StoreServices
    {
    }
}
