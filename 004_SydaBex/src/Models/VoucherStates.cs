/*
 * Defines the voucher states and a VoucherDto that can be filled from a stored Vouchers record.
 * The DTO works out its State from the generator category, the discount amounts, the disable time,
 * the expire and validity dates, and today's date.
 */
using DevExpress.Xpo;
using ZalleVel.Enums;
using ZalleVel.MELRATRA;
using System;

namespace SydaBex.Models
{
    public enum VoucherStates
    {
        NotActive,
        Active,
        Consumed,
        Expired,
        Disabled
    }

    public class VoucherDto
    {
        public int VoucherNumber { get; set; }
        public string VoucherGeneratorCode { get; set; }
        public string VoucherGeneratorCategoryCode {  get; set; }
        public string VoucherGeneratorName { get; set; }
        public int VoucherGeneratorId { get; set; }
        public string VoucherCode { get; set; }
        public VoucherStates State { get; set; }
        public string PromotionCode { get; set; }
        public string StoreCode { get; set; }
        public int CashRegister { get; set; }
        public decimal DiscountValue { get; set; }
        public decimal DiscountPercentage { get; set; }
        public string CurrencyId { get; set; }
        public DateTime? CreateTime { get; set; }
        public DateTime? ExpireDate { get; set; }
        public DateTime? ValidityStartDate { get; set; }
        public DateTime? ActivationTime { get; set; }
        public DateTime? DisableTime { get; set; }
        public DateTime? ConsumedTime { get; set; }
        public Guid? ContactId { get; set; }
        public VoucherDto()
        {
        }

        /// <summary>
        /// Copies fields from the model and then works out State. model.VoucherGeneratorId must be
        /// non-null because its members are read without checks.
        /// </summary>
        public VoucherDto(UnitOfWork uow, Vouchers model)
        {
            VoucherCode = model.VoucherCode;
            VoucherGeneratorId = model.VoucherGeneratorId.VoucherGeneratorId;
            // The promotion's name is used when the voucher is tied to a promotion, and the
            // generator's name otherwise.
            VoucherGeneratorName = model.PromotionId != null ? model.PromotionId.Name : model.VoucherGeneratorId.Name;
            VoucherGeneratorCategoryCode = model.VoucherGeneratorId.CategoryCode;
            // DiscountValue holds the percentage when one is set, so a 10% voucher with value 0
            // yields 10; otherwise it holds the fixed amount.
            DiscountValue = model.DiscountPercentage > 0 ? model.DiscountPercentage : model.DiscountValue;
            ActivationTime = model.ActivationTime;
            ExpireDate = model.ExpireDate;
            // ConsumedTime is taken from DisableTime.
            ConsumedTime = model.DisableTime;
            ContactId = model.ContactId;

            // A disabled voucher counts as Consumed when its category is "COD". In other
            // categories it counts as Consumed when it has a percentage, or when it has neither a
            // value nor a percentage. For example, a non-COD voucher with value 20, no percentage
            // and a disable time falls through to Disabled.
            if (model.VoucherGeneratorId.CategoryCode == "COD" && model.DisableTime != null || 
                model.VoucherGeneratorId.CategoryCode != "COD" && (model.DiscountPercentage > 0 && model.DisableTime != null ||
                    (model.VoucherGeneratorId.CategoryCode != "COD" && (model.DiscountValue == 0 && model.DiscountPercentage == 0 && model.DisableTime != null))) )
            {
                State = VoucherStates.Consumed;
            }
            else
            {
                // The checks run in this order, so a disabled voucher is reported as Disabled even
                // if it has also expired.
                if (model.DisableTime != null)
                {
                    State = VoucherStates.Disabled;
                }
                else if (DateTime.Now.Date > model.ExpireDate)
                {
                    // Today's date is compared with ExpireDate. A null ExpireDate makes the lifted
                    // comparison false, so such a voucher is never Expired here.
                    State = VoucherStates.Expired;
                }
                else if (model.ActivationTime == null || DateTime.Now.Date < model.ValidityStartDate)
                {
                    // A voucher that was never activated, or whose validity start is still in the
                    // future, is NotActive. A null ValidityStartDate does not block activation.
                    State = VoucherStates.NotActive;
                }
                else
                {
                    // Reached only when the voucher is not disabled or expired, has been
                    // activated, and is past its validity start.
                    State = VoucherStates.Active;
                }
            }
        }
    }
}
