/*
 * Per-record upsert outcome: id, success and created flags, and untyped errors.
 */
using System;

namespace CyreFen
{
    public class UpsertRecordResult
    {
        public string id { get; set; }
        public Boolean success { get; set; }
        public object[] errors { get; set; }
        public bool created { get; set; }
    }
}
