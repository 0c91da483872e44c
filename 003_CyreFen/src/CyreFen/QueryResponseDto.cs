/*
 * Query result holding records that each expose only their Id.
 */
using System;

namespace CyreFen
{
    public class QueryResponse
    {
        public Record[] records { get; set; }
    }

    public class Record
    {
        public String Id { get; set; }
    }
}
