/*
 * Builds a discount view either from a single voucher or from a promotion offered at a store to a
 * contact. DiscountTypeId prefixes the source id with "V" for vouchers and "P" for promotions.
 * Both constructors derive State from a voucher with the same ordered checks: consumed, then
 * disabled, expired, active, otherwise not active. A promotion without a trigger voucher generator
 * is Active outright, and one whose voucher for the contact is missing is NotGenerated.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;


namespace SydaBex.Models {
  public class DiscountDto {
    public DiscountDto(UnitOfWork uow, Vouchers voucher) {
      // For example, generator id 7 gives "V7".
      DiscountTypeId = "V" + voucher.VoucherGeneratorId.VoucherGeneratorId;

      // A positive percentage takes precedence over the fixed value: 10 percent with value 5 gives
      // DiscountValue 10.
      DiscountValue = (voucher.DiscountPercentage > 0)
          ? (decimal)voucher.DiscountPercentage
          : (decimal)voucher.DiscountValue;

      // The name appends DiscountValue formatted with N2 and " EUR", so generator "Gift" with
      // value 5 gives "Gift 5.00" plus " EUR", with the decimal separator set by the current
      // culture.
      DiscountTypeName = voucher.VoucherGeneratorId.Name + " " + DiscountValue.ToString("N2") + " EUR";

      // A disabled voucher counts as Consumed when its generator category is "COD", or otherwise
      // when it has a positive percentage or has neither value nor percentage. A disabled non-COD
      // voucher with only a fixed value falls through and becomes Disabled.
      if ((voucher.VoucherGeneratorId.CategoryCode == "COD" && voucher.DisableTime != null)
          || (voucher.VoucherGeneratorId.CategoryCode != "COD" && voucher.DiscountPercentage > 0 && voucher.DisableTime != null)
          || (voucher.VoucherGeneratorId.CategoryCode != "COD" && voucher.DiscountValue == 0 && voucher.DiscountPercentage == 0 && voucher.DisableTime != null))
        State = DiscountStates.Consumed;
      else {
        if (voucher.DisableTime != null)
          State = DiscountStates.Disabled;
        else
          if (DateTime.Now.Date > voucher.ExpireDate)
          State = DiscountStates.Expired;
        else if ((voucher.ActivationTime != null) && !(DateTime.Now.Date < voucher.ValidityStartDate))
          State = DiscountStates.Active;
        else
          State = DiscountStates.NotActive;
      }

      // Without an activation time StartDate is the current local time, and without an expiry date
      // EndDate is one year from now.
      StartDate = (voucher.ActivationTime != null)
          ? (DateTime)voucher.ActivationTime
          : DateTime.Now;

      EndDate = (voucher.ExpireDate != null)
          ? (DateTime)voucher.ExpireDate
          : DateTime.Now.AddYears(1);

      VoucherCode = voucher.VoucherCode;

      VoucherActivatedTime = voucher.ActivationTime;
      VoucherConsumedTime = voucher.DisableTime;

      ContactId = voucher.ContactId;
    }

    public DiscountDto(UnitOfWork uow, PromotionStores promotionStore, Contacts contact, DateTime startDate, DateTime endDate) {
      var promotion = promotionStore.PromotionId;

      DiscountTypeId = "P" + promotion.PromotionId;
      DiscountTypeName = promotion.Name;

      // EffectValueStep1 is used only when it is positive; null, zero or negative gives zero.
      DiscountValue = (promotion.EffectValueStep1 ?? decimal.Zero) > decimal.Zero
          ? (decimal)promotion.EffectValueStep1
          : decimal.Zero;

      StartDate = startDate;
      EndDate = endDate;

      var fidelityCard = contact.FidelityCardsCollection.FirstOrDefault();

      if (promotion.TriggerVoucherGeneratorId == null)
        State = DiscountStates.Active;
      else {
        // Looks up a voucher issued for this promotion to this contact. When one is found, its
        // state, code and times are taken with the same rules as the voucher constructor.
        var voucher = uow.Query<Vouchers>().FirstOrDefault(x => x.PromotionId.PromotionId == promotion.PromotionId && x.ContactId == contact.ContactId);

        if (voucher != null) {
          if ((voucher.VoucherGeneratorId.CategoryCode == "COD" && voucher.DisableTime != null)
              || (voucher.VoucherGeneratorId.CategoryCode != "COD" && voucher.DiscountPercentage > 0 && voucher.DisableTime != null)
              || (voucher.VoucherGeneratorId.CategoryCode != "COD" && voucher.DiscountValue == 0 && voucher.DiscountPercentage == 0 && voucher.DisableTime != null))
            State = DiscountStates.Consumed;
          else {
            if (voucher.DisableTime != null)
              State = DiscountStates.Disabled;
            else
              if (DateTime.Now.Date > voucher.ExpireDate)
              State = DiscountStates.Expired;
            else if ((voucher.ActivationTime != null) && !(DateTime.Now.Date < voucher.ValidityStartDate))
              State = DiscountStates.Active;
            else
              State = DiscountStates.NotActive;
          }

          VoucherCode = voucher.VoucherCode;

          VoucherActivatedTime = voucher.ActivationTime;
          VoucherConsumedTime = voucher.DisableTime;
        }
        else
          State = DiscountStates.NotGenerated;
      }

      ContactId = contact.ContactId;
    }

    public string DiscountTypeId { get; set; }
    public string DiscountTypeName { get; set; }

    public decimal DiscountValue { get; set; }
    public DiscountStates State { get; set; }

    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public string VoucherCode { get; set; }


    public DateTime? VoucherActivatedTime { get; set; }
    public DateTime? VoucherConsumedTime { get; set; }

    public Guid? ContactId { get; set; }

    public const int PROMO_BIRTHDAY_OFFSET_DAYS = 5;
  }
}
