namespace CyreFen.Connectors.IposSync.Models
{
    /// <summary>
    /// Kind of record carried by an UploadDto. No code names a kind yet.
    /// </summary>
    public enum DtoType
    {
    }
}
