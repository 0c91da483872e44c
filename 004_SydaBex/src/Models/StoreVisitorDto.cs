/*
 * Visitor counts for one store entrance on a date, with the people counted in and out stored as
 * shorts.
 */
using System;

namespace SydaBex.Models
{
    public class StoreVisitorDto
    {
        public int Id { get; set; }
        public string StoreCode { get; set; }
        public DateTime VisitorDate { get; set; }
        public short CountIn { get; set; }
        public short CountOut { get; set; }
        public short EntranceNumber { get; set; }
    }
}
