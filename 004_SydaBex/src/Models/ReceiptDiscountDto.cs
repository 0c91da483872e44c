/*
 * Discount line of a receipt: cause by id and code, value, percentage, loyalty points used and an
 * optional voucher code.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;

namespace SydaBex.Models
{
    public class ReceiptDiscountDto
    {
        private UnitOfWork _unitOfWork;
        private PromotionStores _ps;
        private Contacts _contact;
        private DateTime _startDate;
        private DateTime _endDate;

        /// <summary>
        /// This is the only constructor, so every instance needs a unit of work, a promotion store,
        /// a contact and a date range. They are kept in private fields.
        /// </summary>
        public ReceiptDiscountDto(UnitOfWork unitOfWork, PromotionStores ps,  Contacts contact, DateTime startDate, DateTime endDate)
        {
            _unitOfWork = unitOfWork;
            _ps = ps;
            _contact = contact;
            _startDate = startDate;
            _endDate = endDate;
        }

        public Guid ReceiptDiscoutId { get; set; }
        public int DiscountCauseId { get; set; }
        public string DiscountCauseCode { get; set; }
        public decimal DiscountValue { get; set; }
        public decimal DiscountPercentage { get; set; }
        public int FidelityPointsUsed { get; set; }
        public string? VoucherCode { get; set; }
    }
}
