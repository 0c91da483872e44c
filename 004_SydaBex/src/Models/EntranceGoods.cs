/*
 * Transfer shapes for a goods receipt. EntranceGoodsDto holds the header, linked to a delivery
 * document by DeliveryDocumentId, and a list of EntranceGoodsOrderDetailDto rows giving barcode,
 * season and arrived quantity for each row. Neither type has logic, and the detail list stays null
 * until a caller assigns it.
 */
using System;
using System.Collections.Generic;

namespace SydaBex.Models
{
    public class EntranceGoodsDto
    {
        public Guid EntranceGoodsId { get; set; }
        public Guid DeliveryDocumentId { get; set; }
        public string EntranceNumber { get; set; }
        public int StoreId { get; set; }
        public string StoreCode { get; set; }
        public DateTime CertifyTime { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? ReceiveTime { get; set; }
        public DateTime DocumentDate { get; set; }
        public DateTime CreateTime { get; set; }
        public List<EntranceGoodsOrderDetailDto> EntranceGoodsOrderDetails { get; set; }
    }

    public class EntranceGoodsOrderDetailDto
    {
        public Guid EntranceGoodsOrderDetailId { get; set; }
        public int RowNumber { get; set; }
        public string Barcode { get; set; }
        public string SeasonCode { get; set; }
        public decimal ArrivedQuantity { get; set; }
    }
}
