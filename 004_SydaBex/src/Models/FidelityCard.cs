/*
 * Builds a fidelity card view from a FidelityCards entity and adds a points account. The balance
 * is the sum of the card contact's receipts inside the card type's points window, divided by 100
 * when the StoreSetup parameter FormatFidelityCardPointsWithDecimals is true. Redemption steps are
 * copied from the card type's redemption rules only when a redemption type is set. The
 * parameterless constructor leaves every field at its default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata.Helpers;
using ZalleVel.MELRATRA;


namespace SydaBex.Models
{
    public class FidelityCardDto
    {

        public FidelityCardDto() { }

        public FidelityCardDto(UnitOfWork uow, FidelityCards model)
        {
            const int MULTIPLIER = 100;
          
            this.ContactId = model.ContactId.ContactId;
            this.CardBarcode = model.CardBarcode;
            this.FidelityCardTypeId = model.FidelityCardTypeId.FidelityCardTypeId;
            this.FidelityCardTypeName = model.FidelityCardTypeId.Name;
            this.IsEnabled = model.IsEnabled;
            this.ActivationStoreId = model.ActivationStoreId.StoreId;
            this.ActivationTime = model.ActivationTime;
            this.LastUpdateTime = model.ContactId.LastUpdateTime;
            // The balance helper is passed the contact's id, which matches how it looks up the
            // card by ContactId.
            var rawAvailableBalance = (decimal?)GetAvailableBalance(uow, model.ContactId.ContactId);
            var availableBalance = rawAvailableBalance;

            // A StoreSetup row with this name must exist, because ParameterValue is read straight
            // from the query result. When the value converts to true, a raw balance of 1250
            // becomes 12.5.
            if (Convert.ToBoolean(uow.Query<StoreSetup>().FirstOrDefault(x => x.ParameterName == "FormatFidelityCardPointsWithDecimals").ParameterValue))
                availableBalance = rawAvailableBalance / MULTIPLIER;

            var redemptionType = model.FidelityCardTypeId.FidelityRedemptionTypeId;

            RedemptionStep[] redemptionSteps = null;

            // With no redemption type, RedemptionSteps stays null rather than becoming an empty
            // array.
            if (redemptionType != null)
                redemptionSteps = redemptionType.FidelityRedemptionRulesCollection
                    .Select(x => new RedemptionStep()
                    {
                        RequiredPoints = x.RequiredPoints,
                        RedemptionValue = x.RedemptionValue,
                    }).ToArray();

            // A null balance becomes 0 through GetValueOrDefault.
            this.FidelityPointsAccount = new FidelityPointsAccount() { AvailableBalance = availableBalance.GetValueOrDefault(), RedemptionSteps = redemptionSteps };
        }

        public string FidelityCardId { get; set; }
        public string ExternalId { get; set; }
        public int FidelityCardTypeId { get; set; }
        public string FidelityCardTypeName { get; set; }
        public string CardBarcode { get; set; }
        public Guid ContactId { get; set; }
        public string ContactEmail { get; set; }
        public bool IsEnabled { get; set; }
        public string ActivationStoreCode { get; set; }
        public int ActivationStoreId { get; set; }
        public DateTime ActivationTime { get; set; }
        public DateTime? LastUpdateTime { get; set; }
        public CashbackAccount CashbackAccount { get; set; }
        public FidelityPointsAccount FidelityPointsAccount { get; set; }

        private int? GetAvailableBalance(UnitOfWork uow, Guid fidelityCardId)
        {
            // Despite its name, the parameter is a contact id; the first card belonging to that
            // contact is used, and 0 is returned when the contact has none.
            var fidelityCard = uow.Query<FidelityCards>().FirstOrDefault(f => f.ContactId.ContactId == fidelityCardId);

            if (fidelityCard == null)
                return 0;

            // Each receipt adds its gained points times TransactionSign, minus its used points,
            // with null counts taken as 0: gained 50, sign -1 and used 10 gives -60. Only receipts
            // dated on or after PointsStartDate are summed, and on or before PointsEndDate unless
            // that end equals DateTime.MinValue, which leaves the window open-ended.
            var balance = uow.Query<Receipts>()
                .Where(r => r.ContactId.ContactId == fidelityCard.ContactId.ContactId && r.Day >= fidelityCard.FidelityCardTypeId.PointsStartDate && (fidelityCard.FidelityCardTypeId.PointsEndDate == DateTime.MinValue || r.Day <= fidelityCard.FidelityCardTypeId.PointsEndDate))
                .Sum(r => ((r.GainedPoints ?? 0) * r.TransactionSign) - (r.UsedPoints ?? 0));

            // A negative total is clamped to 0, so the balance is never negative.
            return balance < 0 ? 0 : balance;
        }
    }

    public class FidelityPointsAccount
    {
        public decimal AvailableBalance { get; set; }
        public RedemptionStep[] RedemptionSteps { get; set; }
    }

   
}
