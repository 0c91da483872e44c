/*
 * One refund with its id, creation time and refunded order lines. The null! initializers mark the
 * reference properties as expected to be non-null.
 */
using System;
using System.Collections.Generic;
using ZalleVel;

namespace SydaBex.Models
{
    public class RefundsDTO
    {
        public string RefundId { get; set; } = null!;
        public DateTime CreateTime { get; set; }
        public List<OrderDetailDTO> RefundOrderDetails { get; set; } = null!;
    }
}
