/*
 * Turns a receipt's payments and movements into tender, sale and return line items of a retail
 * transaction. CreateTenderLineItems walks the receipt's payments and appends up to three lines
 * per payment to retailTransaction.LineItem: the tender line, an optional line that reverses the
 * payment's rest value, and, for some vouchers, a store credit issue line built by
 * CreteVoucherIssueBody. CreateSaleBody and CreateReturnBody fill the Sale or Return part of a
 * line item the caller supplies, from one movement, adding price override and promotion modifiers
 * and one VAT entry. The tender and issue builders advance the class's shared sequenceNumber
 * counter for each line they create. All methods read vouchers, price list rows or movements
 * through the shared unitOfWork.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalleVel.MELRATRA;
using IxRetail.Namespace;
using Xstore;
using System.Text.Unicode;
using DevExpress.Data.Linq;
using DevExpress.Xpo;
using System.Security.Policy;
using System.Net.Mail;
using Microsoft.VisualBasic;

namespace CyreFen.Connectors.Mivavik___SAP;

public partial class MivavikSAPConnector : BravadorConnector
{
    /// <summary>
    /// receiptStoreCreditVoucher is optional; when it is given, every tender line built here is
    /// flagged as voided, and it also supplies the voucher value and, if needed, the voucher
    /// barcode.
    /// </summary>
    private void CreateTenderLineItems(Receipts receiptProducts, Receipts receiptStoreCreditVoucher, RetailTransactionType retailTransaction)
    {
        // Nothing is emitted when the payments net to zero and there is no store credit receipt;
        // for example, payments of +10 and -10 produce no lines at all.
        if (receiptProducts.ReceiptPaymentsCollection.Sum(x => x.Amount) == decimal.Zero && receiptStoreCreditVoucher == null)
            return;

        // The lookup ignores case; VOUCHER and TICKET share the Voucher tender type, while EFT and
        // BANK share CreditDebit.
        Dictionary<string, string> paymentMap =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "VOUCHER", "Voucher" },
                { "EFT", "CreditDebit" },
                { "CASH", "Cash" },
                { "TICKET", "Voucher" },
                {"BANK", "CreditDebit"}
            };

        foreach (ReceiptPayments p in receiptProducts.ReceiptPaymentsCollection)
        {
            // These two checks match case exactly, unlike the map lookup, so they decide voucher
            // and ticket handling only for the exact upper-case codes.
            bool isVoucher = p.PosPaymentTypeId.CategoryCode == "VOUCHER";
            bool isTicket = p.PosPaymentTypeId.CategoryCode == "TICKET";            
            string tenderTypeProperty = paymentMap.TryGetValue(p.PosPaymentTypeId.CategoryCode, out var mapped)
                ? mapped
                : "Unknown"; // fallback se non mappato

            // lineItem holds the optional store credit issue line and lineItemRestValue the
            // optional rest reversal; both stay null unless set below.
            LineItemType lineItem = null;
            LineItemType lineItemRestValue = null;

            // The tender amount is the sign times the payment plus its rest value. With sign 1,
            // Amount 50 and RestValue 5 it is 55, and the rest line below adds -5, so the net
            // tender is 50; for a refund (sign -1) the lines are -55 and +5. A refund paid by
            // voucher gets an ISSUE_ prefix on its tender id.
            var body = new LineItemType
            {
                EntryMethod = isVoucher ? "Keyed" : null,
                VoidFlagSpecified = true,
                VoidFlag = receiptStoreCreditVoucher != null,
                SequenceNumber = (sequenceNumber += 1).ToString(),
                BeginDateTime = receiptProducts.CreateTime,
                BeginDateTimeSpecified = true,
                EndDateTime = receiptProducts.CreateTime,
                EndDateTimeSpecified = true,
                Tender = new TenderType()
                {
                    TenderTypeProperty = tenderTypeProperty,
                    TypeCode = receiptProducts.TransactionSign > 0 ? "Sale" : "Refund",
                    ChangeFlag = false,
                    ChangeFlagSpecified = true,
                    TenderId = isVoucher ? receiptProducts.TransactionSign > 0 ? p.PosPaymentTypeId.ExternalCode : $"ISSUE_{p.PosPaymentTypeId.ExternalCode}" : p.PosPaymentTypeId.ExternalCode,
                    Amount = new AmountType()
                    {
                        Currency = "EUR",
                        Value = Math.Round(receiptProducts.TransactionSign * p.Amount + receiptProducts.TransactionSign*(p.RestValue??0.00m),2)
                    },
                    CreditDebit = tenderTypeProperty == "CreditDebit"? new CreditDebitType() : null
                }
            };

            // Only a positive rest value creates a reversal line; null counts as zero. This line
            // is never voided, even when the main tender line is.
            if ((p.RestValue ?? 0.00m) > 0.00m)
            {
                // The reversal takes the next sequence number, so it directly follows the tender
                // line's number.
                var bodyRestReturn = new LineItemType
                {
                    EntryMethod = "Keyed",
                    VoidFlagSpecified = true,
                    VoidFlag = false,

                    SequenceNumber = (sequenceNumber += 1).ToString(),
                    BeginDateTime = receiptProducts.CreateTime,
                    BeginDateTimeSpecified = true,
                    EndDateTime = receiptProducts.CreateTime,
                    EndDateTimeSpecified = true,

                    Tender = new TenderType()
                    {
                        TenderTypeProperty = tenderTypeProperty,
                        TypeCode = receiptProducts.TransactionSign > 0 ? "Sale" : "Refund",
                        ChangeFlag = false,
                        ChangeFlagSpecified = true,
                        
                        TenderId = p.PosPaymentTypeId.CategoryCode == "VOUCHER" ? (receiptProducts.TransactionSign > 0? p.PosPaymentTypeId.ExternalCode : $"ISSUE_{p.PosPaymentTypeId.ExternalCode}") : p.PosPaymentTypeId.ExternalCode,
                        Amount = new AmountType()
                        {
                            Currency = "EUR",
                            Value = Math.Round(-((decimal)receiptProducts.TransactionSign * (p.RestValue ?? 0.00m)), 2)
                        },
                        CreditDebit = tenderTypeProperty == "CreditDebit" ? new CreditDebitType() : null
                    }
                };

                lineItemRestValue = bodyRestReturn;
            }


            // Voucher and ticket payments get voucher details; the voucher is looked up by the
            // payment's voucher code and, failing that, by the barcode of the store credit
            // receipt's first movement.
            if (isVoucher || isTicket)
            {
                var voucher = unitOfWork.Query<Vouchers>().FirstOrDefault(x => x.VoucherCode == p.VoucherCode);
                if (voucher == null && receiptStoreCreditVoucher != null)
                {
                    voucher = unitOfWork.Query<Vouchers>().FirstOrDefault(x =>
                        x.VoucherCode == receiptStoreCreditVoucher.MovementsCollection.FirstOrDefault().Barcode);
                }

                // A missing voucher stops the run only for VOUCHER payments; tickets continue with
                // a null voucher and fall back to defaults below.
                if (voucher == null && isVoucher)
                    throw new Exception($"Voucher not found for receipt number {receiptProducts.ReceiptNumber} and StoreCode : {receiptProducts.StoreId.Code} !!");

                decimal? amount = (decimal?)null;

                // With a store credit receipt the value is the sum of its movements' gross values;
                // an empty collection sums to zero, so amount is then never null.
                if (receiptStoreCreditVoucher != null)
                {
                    amount = receiptStoreCreditVoucher.MovementsCollection.Sum(x => x.GrossUnitValueVatIncluded);
                }

                // Precedence: store credit total, then the voucher's DiscountValue, then zero.
                var voucherValue = amount ?? voucher?.DiscountValue ?? 0.00m;
                var voucherExternalCode = voucher?.VoucherGeneratorId?.PosPaymentTypeId?.ExternalCode ?? p.PosPaymentTypeId.ExternalCode;
                // Voucher face values are reported negative and ticket face values positive; a
                // payment of 20 gives -20 for a voucher and 20 for a ticket.
                var multiplyFactor = isVoucher? -1 : 1;

                var tenderVoucher = body.Tender;

                // When there is no voucher or it has no expiry date, the expiry defaults to thirty
                // days from now; expiry and serial number are marked as present only for VOUCHER
                // payments.
                tenderVoucher.Voucher = new VoucherType
                {
                    TypeCode = isTicket ? "dtv:GiftShoppingCenterCert" : "VOUCHER",
                    ExpirationDateSpecified = isVoucher,
                    ExpirationDate = voucher?.ExpireDate ?? DateTime.Now.AddDays(30),
                    FaceValueAmountSpecified = true,
                    FaceValueAmount = Math.Round(p.Amount * multiplyFactor, 2),
                    SerialNumber = voucher?.VoucherCode ?? "",
                    SerialNumberSpecified = isVoucher,
                    GiftShoppingCenterCert = isTicket? p.CheckNo : null,
                    Description = $"-{voucherExternalCode}",
                    UnspentAmountSpecified = true,
                    UnspentAmount = Math.Round(voucherValue,2)
                };
                
                // The expiry is repeated as a dated line item property on the tender, using the
                // same thirty-day fallback.
                if (isVoucher)
                {
                    body.Tender.LineItemProperty.Add(new LineItemPropertyType
                    {
                        LineItemPropertyCode = "PDN_EXPR_DATE",
                        LineItemPropertyTypeProperty = "DATE",
                        LineItemPropertyDateSpecified = true,
                        LineItemPropertyDate = voucher?.ExpireDate ?? DateTime.Now.AddDays(30)
                    });
                }
                
                // Tickets use the payment's check number as serial; vouchers use the voucher code,
                // which is null when no voucher was found.
                body.Tender.SerialNumber = isTicket? p.CheckNo : voucher?.VoucherCode;

                // A store credit issue line is added only for a found voucher without a GFT generator,
                // and only when the store credit receipt is a sale (positive sign).
                if (voucher != null && voucher.VoucherGeneratorId?.Code != "GFT" && receiptStoreCreditVoucher != null && receiptStoreCreditVoucher.TransactionSign > 0)
                {
                    // The issue line is priced at voucherValue, so with a store credit receipt it
                    // carries that receipt's total rather than this payment's amount.
                    lineItem = CreteVoucherIssueBody(receiptProducts, retailTransaction, voucher, voucherValue);
                }
            }

            // Lines are appended in a fixed order per payment: tender, then rest reversal, then
            // store credit issue, matching the order in which their sequence numbers were taken.
            retailTransaction.LineItem.Add(body);

            if (lineItemRestValue != null)
            {
                retailTransaction.LineItem.Add(lineItemRestValue);
            }
            
            if (lineItem != null)
            {
                retailTransaction.LineItem.Add(lineItem);
            }
        }
    }

    /// <summary>
    /// Builds a sale line that sells the store credit as a gift certificate with a list price of
    /// zero and an actual and extended price of voucherValue, quantity 1. It takes the next
    /// sequence number and adds a zero-rate VAT entry plus reference and expiry properties.
    /// </summary>
    private LineItemType CreteVoucherIssueBody(Receipts receipt, RetailTransactionType retailTransaction, Vouchers voucher, decimal voucherValue)
    {
        var body = new LineItemType
        {
            EntryMethod = "Keyed",
            VoidFlagSpecified = true,
            VoidFlag = false,

            SequenceNumber = (sequenceNumber += 1).ToString(),
            BeginDateTime = receipt.CreateTime,
            BeginDateTimeSpecified = true,
            EndDateTime = receipt.CreateTime,
            EndDateTimeSpecified = true,
            Sale = new SaleType
            {
                ItemType = "dtv:GiftCertificate",
                ItemId = voucher.VoucherCode,
                Description = "Store Credit",
                RegularSalesUnitPrice = 0.00m,
                RegularSalesUnitPriceSpecified = true,
                ActualSalesUnitPrice = Math.Round(voucherValue, 2),
                ActualSalesUnitPriceSpecified = true,
                OriginalActualSalesUnitPrice = Math.Round(voucherValue, 2),
                OriginalActualSalesUnitPriceSpecified = true,
                ExtendedAmount = Math.Round(voucherValue, 2),
                ExtendedAmountSpecified = true,
                Quantity = 1m,
                QuantitySpecified = true,
                ScannedItemId = voucher.VoucherCode,
                SerialNumber = voucher.VoucherCode,
                GiftReceiptFlag = false,
                GiftReceiptFlagSpecified = true
            }
        };

        // A single split entry with an empty associate and zero percentage is attached to the
        // sale.
        body.Sale.PercentageOfItem.Add(new PercentageOfItemType
        {
            AssociateId = "",
            Percentage = 0m
        });
        
        // The full value is reported as taxable under the ZERO group, with tax amount and rate
        // both zero.
        body.Sale.Tax.Add(new TaxType()
        {
            TaxTypeProperty = "dtv:Vat",
            VoidFlagSpecified = true,
            VoidFlag = false,
            TaxAuthority = "IT_VAT",
            TaxableAmountSpecified = true,
            TaxableAmount = Math.Round(voucherValue, 2),
            AmountSpecified = true,
            Amount = 0.0000000m,
            PercentSpecified = true,
            Percent = 0.0000000m,
            TaxLocationId = "IT",
            TaxGroupId = "ZERO",
        });
        
        // The tender reference joins fixed fields with the store code and receipt number using
        // "::" separators.
        body.Sale.LineItemProperty.Add(new LineItemPropertyType { LineItemPropertyCode = "VOUCHER::TENDER_REF", LineItemPropertyTypeProperty = "STRING" ,LineItemPropertyValue = $"1::{receipt.StoreId.Code}::1645056000000::1::{receipt.ReceiptNumber}::3"});
        // This expiry property gets the same thirty-day fallback as the tender line.
        body.Sale.LineItemProperty.Add(new LineItemPropertyType
        {
            LineItemPropertyCode = "PDN_EXPR_DATE",
            LineItemPropertyDate = voucher.ExpireDate ?? DateTime.Now.AddDays(30),
            LineItemPropertyDateSpecified = true
        });
        
        return body;
    }

    /// <summary>
    /// Fills lineItem.Return from one returned movement; vatValue and taxableAmount are written to
    /// the VAT entry exactly as passed.
    /// </summary>
    private void CreateReturnBody(Receipts receipt, Movements m, LineItemType lineItem, decimal vatValue, decimal taxableAmount)
    {
        // The list price comes from the first price list row for the product whose list code
        // equals "R*", and is zero when no row exists.
        var price = unitOfWork
                        .Query<PriceListsDetails>()
                        .FirstOrDefault(
                            x => x.ProductId == m.StyleId.ProductId && x.PriceListId.Code == "R*")?.Price ?? 0.00m;
        var originalPrice = m.GrossUnitValueVatIncluded;

        // Unit prices and quantity are negated for the return, and the quantity is cast to int,
        // which drops any fraction (2.0 becomes -2). ExtendedAmount is not negated and keeps the
        // stored row value's sign.
        lineItem.Return = new ReturnType()
        {
            ItemType = "Stock",
            ItemId = m.StyleId.Code ?? m.StyleId.ProductId.Code,
            Description = m.StyleId.ProductId.Name,
            RegularSalesUnitPrice = -Math.Round(price, 2),
            RegularSalesUnitPriceSpecified = true,
            ActualSalesUnitPrice = -Math.Round(m.NetUnitValueVatIncluded, 2),
            ActualSalesUnitPriceSpecified = true,
            OriginalActualSalesUnitPrice = -Math.Round(originalPrice, 2),
            OriginalActualSalesUnitPriceSpecified = true,
            ExtendedAmount = Math.Round(m.NetRowValueVatIncluded, 2),
            ExtendedAmountSpecified = true,
            Quantity = -(int)m.Quantity,
            QuantitySpecified = true,
            UnitOfMeasureCode = m.StyleId.ProductId.UnitOfMeasureId?.Code
        };

        // The cashier code is left-padded with zeros to 16 characters, so 123 becomes
        // 0000000000000123; the same id gets the whole item (percentage 1).
        lineItem.Return.Associate.Add(new AssociateType { AssociateId = m.CashierUserId.UserCode.ToString().PadLeft(16, '0')});

        lineItem.Return.PercentageOfItem.Add(new PercentageOfItemType()
        {
            AssociateId = m.CashierUserId.UserCode.ToString().PadLeft(16, '0'),
            Percentage = 1m
        });

        // count numbers the price modifiers from 1, continuing across the override and every
        // promotion.
        var count = 0;
        // An override is added only when an original price is set and differs from the gross
        // price. With original 100 and gross 80, delta is 20, written as -20, with a Replace value
        // of -80.
        if ((m.OriginalProductPrice ?? m.GrossUnitValueVatIncluded) != m.GrossUnitValueVatIncluded)
        {
            var delta = ((m.OriginalProductPrice ?? 0.00m) - m.GrossUnitValueVatIncluded);

            lineItem.Return.RetailPriceModifier.Add(new RetailPriceModifierType
            {
                MethodCode = "PriceOverride",
                Delta = Math.Round(-delta, 2),
                VoidFlagSpecified = true,
                VoidFlag = false,
                SequenceNumber = (++count).ToString(),
                Amount = new AmountType
                {
                    Action = "Replace",
                    Value = Math.Round(-m.GrossUnitValueVatIncluded,2),
                },
                ReasonCode = "PROMPT_PRICE_CHANGE"
            });
        }

        // Each movement discount adds one Promotion modifier; without a promotion, the discount
        // cause code is used as the id and the reason becomes LINE_ITEM_DISCOUNT instead of DEAL.
        foreach (var mdc in m.MovementDiscountsCollection)
        {
            lineItem.Return.RetailPriceModifier.Add(new RetailPriceModifierType
            {
                MethodCode = "Promotion",
                Delta = Math.Round(mdc.DiscountValue, 2),
                VoidFlagSpecified = true,
                VoidFlag = false,
                SequenceNumber = (++count).ToString(),
                Amount = new AmountType
                {
                    Action = "Subtract",
                    Value = Math.Round(mdc.DiscountValue, 2),
                },
                PromotionId = mdc.PromotionId?.Code ?? mdc.DiscountCauseId.Code,
                ReasonCode = mdc?.PromotionId == null ? "LINE_ITEM_DISCOUNT" : "DEAL",
                DiscountReasonCodeComment = mdc?.PromotionId?.Name ?? null
            });
        }

        // The stored rate is divided by 100, so 22 becomes 0.22; the VAT code of the movement is
        // the tax group.
        lineItem.Return.Tax.Add(new TaxType()
        {
            TaxTypeProperty = "dtv:Vat",
            TaxAuthority = "IT_VAT",
            TaxableAmountSpecified = true,
            TaxableAmount = taxableAmount,
            AmountSpecified = true,
            Amount = vatValue,
            PercentSpecified = true,
            Percent = (decimal)m.VatRate / 100,
            TaxLocationId = "IT",
            TaxGroupId = m.VatId.Code,
            VoidFlagSpecified = true,
            VoidFlag = false
        });

        // When the movement points at an original sale movement, that movement is loaded to link
        // the return to its original receipt, row and business day.
        if (m.ReturnProductMovementId.HasValue)
        {
            var returnedItem = unitOfWork.Query<Movements>()
                .FirstOrDefault(x => x.MovementId == m.ReturnProductMovementId);

            // If the original movement is not found, no link is written, but the return is still
            // marked VERIFIED below because only the id is checked.
            if (returnedItem != null)
            {
                lineItem.Return.TransactionLink = new TransactionLinkType
                {
                    ReasonCode = "Return",
                    RetailStoreId = returnedItem.ReceiptId.StoreId.Code,
                    WorkstationId = returnedItem.ReceiptId.CashRegister.ToString(),
                    SequenceNumber = returnedItem.ReceiptNumber.ToString(),
                    LineItemSequenceNumber = returnedItem.ReceiptRowIndex.ToString(),
                    BusinessDayDate = returnedItem.ReceiptId.Day
                };
                lineItem.Return.LineItemProperty.Add(new LineItemPropertyType
                    { LineItemPropertyCode = "ORIGINAL_TLOG_SEQUENCE", LineItemPropertyTypeProperty = "STRING", LineItemPropertyValue = "1" });
            }
        }

        // Returned goods are always reported as going back to stock, into the DEFAULT location's
        // ON_HAND bucket.
        lineItem.Return.Disposal = new DisposalType()
        {
            Method = "ReturnToStock"
        };
        lineItem.Return.Reason = m.ReturnProductReasonId?.Code;
        lineItem.Return.ReturnTypeProperty = m.ReturnProductMovementId.HasValue ? "VERIFIED" : "BLIND";
        lineItem.Return.Disposition = new Xstore.Disposition()
        {
            LocationId = "DEFAULT",
            BucketId = "ON_HAND",
        };
    }

    /// <summary>
    /// Fills lineItem.Sale from one sold movement; manual voucher products are reported as gift
    /// certificates with the barcode as serial and no unit of measure, while other items default
    /// their unit to PZ.
    /// </summary>
    private void CreateSaleBody(Movements m, LineItemType lineItem, decimal vatValue, decimal taxableAmount)
    {
        var isVoucher = m.StyleId.ProductId.IsManualVoucher;
        // Same list price lookup as in CreateReturnBody: the first row with list code "R*", or
        // zero.
        var price = unitOfWork
                        .Query<PriceListsDetails>()
                        .FirstOrDefault(
                            x => x.ProductId == m.StyleId.ProductId && x.PriceListId.Code == "R*")?.Price ?? 0.00m;
        var originalPrice = m.GrossUnitValueVatIncluded;

        lineItem.Sale = new SaleType()
        {
            ItemType = isVoucher? "dtv:GiftCertificate" : "Stock",
            ItemId = m.StyleId.Code ?? m.StyleId.ProductId.Code,
            Description = m.StyleId.ProductId.Name,
            RegularSalesUnitPrice = Math.Round(price, 2),
            RegularSalesUnitPriceSpecified = true,
            ActualSalesUnitPrice = Math.Round(m.NetUnitValueVatIncluded, 2),
            ActualSalesUnitPriceSpecified = true,
            OriginalActualSalesUnitPrice = Math.Round(originalPrice, 2),
            OriginalActualSalesUnitPriceSpecified = true,
            ExtendedAmount = Math.Round(m.NetRowValueVatIncluded, 2),
            ExtendedAmountSpecified = true,
            Quantity = (int)m.Quantity,
            QuantitySpecified = true,
            UnitOfMeasureCode = isVoucher ? null : (m.StyleId.ProductId.UnitOfMeasureId?.Code ?? "PZ"),
            ScannedItemId = m.StyleId.Code ?? "",
            SerialNumber = isVoucher? m.Barcode : null,
            GiftReceiptFlag = false,
            GiftReceiptFlagSpecified = true,
        };

        lineItem.Sale.Associate.Add(new AssociateType { AssociateId = m.CashierUserId.UserCode.ToString().PadLeft(16, '0')});

        lineItem.Sale.PercentageOfItem.Add(new PercentageOfItemType()
        {
            AssociateId = m.CashierUserId.UserCode.ToString().PadLeft(16, '0'),
            Percentage = 1m
        });

        var count = 0;
        // Vouchers always get a price override whose delta is minus the absolute gross price; a
        // voucher with gross 50 gets Delta -50 and a Replace value of 50. Other items follow the
        // rule used for returns, without the negation.
        if ((m.OriginalProductPrice ?? m.GrossUnitValueVatIncluded) != m.GrossUnitValueVatIncluded || isVoucher)
        {
            var delta = isVoucher? -Math.Abs(m.GrossUnitValueVatIncluded) : ((m.OriginalProductPrice ?? 0.00m) - m.GrossUnitValueVatIncluded);

            lineItem.Sale.RetailPriceModifier.Add(new RetailPriceModifierType
            {
                MethodCode = "PriceOverride",
                Delta = Math.Round(delta, 2),
                VoidFlagSpecified = true,
                VoidFlag = false,
                SequenceNumber = (++count).ToString(),
                Amount = new AmountType
                {
                    Action = "Replace",
                    Value = Math.Round(m.GrossUnitValueVatIncluded,2),
                },
                ReasonCode = "PROMPT_PRICE_CHANGE"
            });
        }

        // Promotion modifiers are built as in CreateReturnBody, with their sequence numbers
        // continuing after the override.
        foreach (var mdc in m.MovementDiscountsCollection)
        {
            lineItem.Sale.RetailPriceModifier.Add(new RetailPriceModifierType
            {
                MethodCode = "Promotion",
                Delta = Math.Round(mdc.DiscountValue, 2),
                VoidFlagSpecified = true,
                VoidFlag = false,
                SequenceNumber = (++count).ToString(),
                Amount = new AmountType
                {
                    Action = "Subtract",
                    Value = Math.Round(mdc.DiscountValue, 2),
                },
                PromotionId = mdc.PromotionId?.Code ?? mdc.DiscountCauseId.Code,
                ReasonCode = mdc?.PromotionId == null ? "LINE_ITEM_DISCOUNT" : "DEAL",
                DiscountReasonCodeComment = mdc?.PromotionId?.Name ?? null
            });
        }

        lineItem.Sale.Tax.Add(new TaxType()
        {
            TaxTypeProperty = "dtv:Vat",
            TaxAuthority = "IT_VAT",
            TaxableAmountSpecified = true,
            TaxableAmount = taxableAmount,
            AmountSpecified = true,
            Amount = vatValue,
            PercentSpecified = true,
            Percent = (decimal)m.VatRate / 100,
            TaxLocationId = "IT",
            TaxGroupId = m.VatId.Code,
            VoidFlagSpecified = true,
            VoidFlag = false
        });

        // A voucher sale records its expiry as a line item property; the voucher is looked up by
        // the movement's barcode, and its absence falls back to thirty days from now.
        if (isVoucher)
        {
            var voucher = unitOfWork.Query<Vouchers>()
                .FirstOrDefault(x => x.VoucherCode == m.Barcode);

            lineItem.Sale.LineItemProperty.Add(new LineItemPropertyType()
            {
                LineItemPropertyCode = "PDN_EXPR_DATE",
                LineItemPropertyTypeProperty = "DATE",
                LineItemPropertyDateSpecified = true,
                LineItemPropertyDate = voucher?.ExpireDate ?? DateTime.Now.AddDays(30)
            });
        }
    }
}
