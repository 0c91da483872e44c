namespace SydaBex.Models.InterfaceModels
{
    /// <summary>
    /// Holder for models shared by the services; imported with using static.
    /// </summary>
    public static class GlobalInterfaceModels
    {
    }
}
