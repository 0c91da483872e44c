/*
 * Computes one decimal total for a list of receipt ids from the shared unitOfWork. Several queries
 * first load excluded family ids, receipt headers, per-receipt movement totals, loyalty discounts
 * and OMG-paid receipts. Two loops then fill per-receipt dictionaries. The return line adds their
 * sums to two payment totals queried over the whole list.
 */
using DevExpress.Xpo;
using CyreFen.Classes;
using ZalleVel;
using ZalleVel.MELRATRA;
using SydaBex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CyreFen.Connectors.Dradaren
{
	public partial class DRADARENFileManager : BravadorConnector
	{
		public async Task<decimal> CalculateCashAndVoucherPayments(List<Guid> receiptIds)
		{
			var excludedFamilyNames = new List<string> { "NON DI VENDITA", "CONFEZIONAMENTO", "SPESE STAMPA", "FILO D'AMORE", "MKT", "DECORA", "MINI DECO", "MATERIALI DI COMUNICAZIONE"
				, "INTERNO", "EVENTI", "GADGET", "ALTRO", "ADOZIONE", "DONI", "NON INVENTORIABLE", "SERVIZI BRAVADOR", "GENERIC PRODUCTS"
			};
			// Family names are upper-cased before the lookup, so stored names in any case match
			// the upper-case list.
			var dradarenClubProductFamilyIds = await unitOfWork.Query<ProductFamilies>().Where(x => excludedFamilyNames.Contains(x.Name.ToUpper())).Select(x => x.ProductFamilyId).ToListAsync();

			var receipts = await unitOfWork.Query<Receipts>().Where(r => receiptIds.Contains(r.ReceiptId)).Select(r => new
			{
				r.ReceiptId,
				r.StoreId,
				r.TransactionSign,
				StoreExternalCode = r.StoreId.ExternalCode
			}).ToListAsync();

			// For multi-brand stores, rows whose product family is in the excluded list count as
			// zero. Every other row adds its absolute VAT-included net value, so return rows also
			// add positive amounts.
			var netTotals = await unitOfWork.Query<Movements>()
				.Where(m => receiptIds.Contains(m.ReceiptId.ReceiptId))
				.GroupBy(m => m.ReceiptId)
				.Select(g => new
				{
					ReceiptId = g.Key,
					TotalMovementValue = g.Sum(m => (m.StoreId.IsMultiBrand && dradarenClubProductFamilyIds.Contains(m.StyleId.ProductId.ProductSubfamilyId.ProductFamilyId.ProductFamilyId)) ? 0 : Math.Abs(m.NetRowValueVatIncluded))
				})
				.ToListAsync();

			// Each movement with a discount whose voucher code starts with "Z" yields twice the
			// absolute sum of those discounts. One receipt can appear once per such movement, and
			// the later loop adds those entries together.
			var queryReceiptsWithLoyatyRedemption = await unitOfWork.Query<Movements>()
				.Where(m => receiptIds.Contains(m.ReceiptId.ReceiptId) && m.MovementDiscountsCollection.Any(md => md.VoucherCode.StartsWith("Z")))
				.Select(m => new
				{
					ReceiptId = m.ReceiptId.ReceiptId,
					TotalLoyaltyDiscount = m.MovementDiscountsCollection.Where(md => md.VoucherCode.StartsWith("Z")).Sum(md => 2 * Math.Abs(md.DiscountValue))
				})
				.Where(x => x.TotalLoyaltyDiscount > 0)
				.ToListAsync();

			var ommagioReceiptIds = await unitOfWork.Query<ReceiptPayments>()
				.Where(rp => receiptIds.Contains(rp.ReceiptId.ReceiptId) && rp.PosPaymentTypeId.Code == "OMG")
				.Select(rp => rp.ReceiptId.ReceiptId).Distinct()
				.ToListAsync();

			var requiresOmmagioPayment = receiptIds.Select(id => new { receiptId = id, HasOmmagioPayment = ommagioReceiptIds.Contains(id) }).ToList();
			var cash = new Dictionary<Guid, decimal>();

			foreach (var receipt in receipts)
			{
				var r = netTotals.FirstOrDefault(nt => nt.ReceiptId.ReceiptId == receipt.ReceiptId);
				var ommagioPayment = requiresOmmagioPayment.FirstOrDefault(rq => rq.receiptId == receipt.ReceiptId)?.HasOmmagioPayment ?? false;
				var netTotal = r?.TotalMovementValue ?? 0;

				decimal result;
				// A return (sign -1) keeps its net total. A sale keeps it only without an OMG
				// payment, and any other sign gives 0. A receipt with no movements gets a net
				// total of 0.
				if (receipt.TransactionSign == -1)
				{
					result = netTotal;
				}
				else if (receipt.TransactionSign == 1 && !ommagioPayment)
				{
					result = netTotal;
				}
				else
				{
					result = 0;
				}

				cash[receipt.ReceiptId] = result;
			}


			var monetaryLoyaltyUsage = new Dictionary<Guid, decimal>();

			foreach (var receipt in receipts)
			{
				var disc = queryReceiptsWithLoyatyRedemption.Where(x => x.ReceiptId == receipt.ReceiptId).ToList();
				monetaryLoyaltyUsage[receipt.ReceiptId] = 0;

				foreach (var d in disc)
				{
					var loyaltyDiscount = d?.TotalLoyaltyDiscount ?? 0;
					// Only sales add loyalty usage, so a return carrying a Z discount adds 0.
					var impactOnTotal = receipt.TransactionSign == 1 ? loyaltyDiscount : 0;

					monetaryLoyaltyUsage[receipt.ReceiptId] += impactOnTotal;
				}
			}

			var advPaymentTypes = await unitOfWork.Query<PosPaymentTypes>().Where(ppt => ppt.Code == "ADV").Select(ppt => ppt.PosPaymentTypeId).ToListAsync();
			var voucherGeneratorsWithStyle = await unitOfWork.Query<VoucherGenerators>().Where(vg => vg.StyleId != null).Select(vg => vg.VoucherGeneratorId).ToListAsync();

			// This sum and the next cover all the given receipts together, not each receipt, and
			// are added once to the total.
			var sumAdvPayments = await unitOfWork.Query<ReceiptPayments>().Where(rp => receiptIds.Contains(rp.ReceiptId.ReceiptId) && advPaymentTypes.Contains(rp.PosPaymentTypeId.PosPaymentTypeId)).SumAsync(rp => rp.Amount);
			
			var sumVGPaymentsWithStyle = await unitOfWork.Query<ReceiptPayments>()
				.Where(rp => receiptIds.Contains(rp.ReceiptId.ReceiptId) && rp.VoucherGeneratorId.HasValue && voucherGeneratorsWithStyle.Contains(rp.VoucherGeneratorId.Value))
				.SumAsync(rp => rp.Amount);

			return cash.Values.Sum() + monetaryLoyaltyUsage.Values.Sum() + (sumAdvPayments + sumVGPaymentsWithStyle);
		}
    }
}
