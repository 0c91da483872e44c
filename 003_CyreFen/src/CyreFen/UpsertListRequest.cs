/*
 * Upsert request body: an all-or-none flag and an untyped records array.
 */
namespace CyreFen
{
    public class UpsertListRequest
    {
        public bool allOrNone { get; set; }
        public object[] records { get; set; }
    }
}
