/*
 * One size with its code, name and optional order number, the code and name of its size class, and
 * an optional size range price byte.
 */
using ZalleVel.IPOS;
using ZalleVel.IPOS.Interfaces;

namespace SydaBex.Models
{
    public class SizeDto
    {
        public string? SizeClassCode { get; set; }
        public string SizeClassName { get; set; }
        public byte? SizeRangePrice { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int? SizeOrder { get; set; }
    }
}
