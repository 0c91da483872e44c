/*
 * Holds a bool, two ints and two nullable strings as plain properties; an unset VResult reads as
 * false.
 */
namespace CyreFen
{
    public class PostResponse
    {
        public bool VResult { get; set; }
        public int VRecordCount { get; set; }
        public int VKRecord { get; set; }
        public string? VKKey { get; set; }
        public string? VKSegnalazioni { get; set; }
    }
}
