/*
 * Validates an incoming order, including its payments, fulfilments and refunds, against reference
 * data read through the shared unitOfWork, and then records it. SaveOrderInDb runs its checks in a
 * fixed order and throws an AppException with an error code at the first failure;
 * CheckOrderDetails checks the rows of each fulfilment and refund. Once the order is valid, it
 * finds the order by number and creation store or creates it, and calls
 * DeleteMovementReservationForOrders. It then writes one receipt per fulfilment (sign 1) and one
 * per refund that touches a fulfilled row (sign -1), calls SaveMovementsReservationForOrders, and
 * commits once. SaveOrderDtoAsReceipt builds each receipt with its movements (through
 * CreateSalesMovement), discounts, payments and fidelity points, and skips any receipt already
 * stored for the same fulfilment or refund id.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using ZalleVel.MELRATRA;
using SydaBex.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics.Metrics;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Transactions;
using System.Xml.Serialization;

namespace SydaBex
{
    public partial class IOManager
    {
        /// <summary>
        /// Returns the DTO with its defaults filled in (ActionType, DeliveryStoreCode,
        /// CurrencyCode), OrderId set, and SaleState 5 when a fulfilment list is present; for a new
        /// order, the DTO returned by SaveOrderDtoAsOrder replaces the input. All validation,
        /// including the row checks, runs before SaveOrderDtoAsOrder or any receipt is created.
        /// </summary>
        public async Task<OrderDto> SaveOrderInDb(OrderDto orderDto)
        {
            //validari
            if (orderDto.OrderNumber == 0)
            {
                throw new AppException("ERR_ORD_NUMBER_MANDATORY",
                    "Orders.OrderNumber is mandatory!");
            }

            // The creation store is required and must exist. The store found here keys the
            // existing-order lookup, the receipts and the VAT country used for the rows.
            if (orderDto.CreateStoreCode == null)
            {
                throw new AppException("ERR_ORD_CODE_MANDATORY",
                    "Orders.CreateStoreCode is mandatory");
            }
            Stores createStore = unitOfWork.FindObject<Stores>(CriteriaOperator.Parse("Code= ?", orderDto.CreateStoreCode));
            if (createStore == null)
            {
                throw new AppException("ERR_ORD_STORECODE_NOTFOUND",
                    "Orders.CreateStoreCode " + orderDto.CreateStoreCode + " not found in IPOS!");
            }

            // The default is applied before the payment checks, so a request without ActionType
            // has its payment code checked against PosPaymentTypes.
            if (string.IsNullOrEmpty(orderDto.ActionType))
            {
                orderDto.ActionType = "RVS";
            }
            if (Convert.ToInt32(orderDto.OrderNumber) == 0)
            {
                throw new AppException("ERR_ORD_ORDNUMBER_INVALID",
                    "Orders.OrderNumber is invalid");
            }
            // When no delivery store is given, the creation store is used. That store was already
            // found above, so the lookup below cannot fail in that case.
            if (orderDto.DeliveryStoreCode == null)
            {
                orderDto.DeliveryStoreCode = orderDto.CreateStoreCode;
            }
            Stores deliveryStore = unitOfWork.FindObject<Stores>(
                CriteriaOperator.Parse("Code = ?", orderDto.DeliveryStoreCode));
            if (deliveryStore == null)
            {
                throw new AppException("ERR_ORD_DEL_STORECODE_MANDATORY",
                    "Orders.DeliveryStoreCode " + orderDto.DeliveryStoreCode + " not found in IPOS!");
            }
            // Unlike the store lookups, a missing order type does not stop the save; the lookup
            // result is passed on as it is.
            OrderTypes orderType = unitOfWork.FindObject<OrderTypes>(
                CriteriaOperator.Parse("Code = ?", orderDto.OrderType));
            // Only one identifier is used, in this order: InvoiceContactId, then
            // InvoiceContactEmail, then InvoiceContactCode. The ones after the first that is set
            // are ignored.
            Contacts contact = null;
            if (orderDto.InvoiceContactId != null)
            {
                Guid contactId = Guid.Empty;
                // For example, an InvoiceContactId that is not a valid Guid leaves contact null,
                // even when an email is also supplied. The request then fails below with
                // ERR_ORD_INVOICECONTACT_NOTFOUND.
                if (Guid.TryParse(orderDto.InvoiceContactId.ToString(), out contactId))
                {
                    contact = unitOfWork.GetObjectByKey<Contacts>(contactId);
                }
            }
            else if (!string.IsNullOrEmpty(orderDto.InvoiceContactEmail))
            {
                contact = unitOfWork.FindObject<Contacts>(
                    CriteriaOperator.Parse("Email=?", orderDto.InvoiceContactEmail));
            }
            else if (!string.IsNullOrEmpty(orderDto.InvoiceContactCode))
            {
                contact = unitOfWork.FindObject<Contacts>(
                    CriteriaOperator.Parse("ExternalCode=?", orderDto.InvoiceContactCode));
            }
            else
            {
                throw new AppException("ERR_ORD_INVOICECONTACT_REQUIRED",
                    "Invoice Contact is required. Set ONE of the fields InvoiceContactId or InvoiceContactEmail or InvoiceContactExternalId");
            }
            // The message reports the identifier that was actually used, picked with the same
            // precedence as the lookup above.
            if (contact == null)
            {
                throw new AppException("ERR_ORD_INVOICECONTACT_NOTFOUND",
                    "Orders.InvoiceContactExternalId '" + (orderDto.InvoiceContactId != null ? orderDto.InvoiceContactId.ToString()
                        : !string.IsNullOrEmpty(orderDto.InvoiceContactEmail) ? orderDto.InvoiceContactEmail
                        : orderDto.InvoiceContactCode) + "' not found in IPOS!");
            }
            Countries deliveryCountry = null;
            // The delivery address is optional. When it is present, every field is required, and
            // the checks run in this order, so only the first missing field is reported.
            if (orderDto.DeliveryAddressDto != null)
            {
                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.StreetName))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_STREETNAME_MANDATORY",
                          "DeliveryAddressDTO.StreetName is mandatory!");
                }
                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.StreetNumber))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_STREETNUMBER_MANDATORY",
                          "DeliveryAddressDTO.StreetNumber is mandatory!");
                }
                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.PostalCode))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_POSTALCODE_MANDATORY",
                          "DeliveryAddressDTO.PostalCode is mandatory!");
                }
                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.City))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_CITY_MANDATORY",
                          "DeliveryAddressDTO.City is mandatory!");
                }
                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.RegionCode))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_REGIONCODE_MANDATORY",
                          "DeliveryAddressDTO.RegionCode is mandatory!");
                }
                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.CountryCode))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_COUNTRY_MANDATORY",
                          "DeliveryAddressDTO.CountryCode is mandatory!");
                }
                // The country is matched on its two-letter ISO code. deliveryCountry stays null
                // when the order has no delivery address.
                deliveryCountry = unitOfWork.FindObject<Countries>(
                   CriteriaOperator.Parse("CodeISO2 = ?", orderDto.DeliveryAddressDto.CountryCode));
                if (deliveryCountry == null)
                {
                    throw new AppException("ERR_DELIVERYADDRESS_COUNTRY_NOTFOUND ",
                          "DeliveryAddress.Country '" + orderDto.DeliveryAddressDto.CountryCode + "' not found in IPOS");
                }
                // Phone and email are checked after the country lookup, so an unknown country is
                // reported before a missing phone or email.
                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.Phone))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_PHONE_MANDATORY",
                          "DeliveryAddress.Phone is mandatory!");
                }
                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.ContactEmail))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_EMAIL_MANDATORY",
                         "DeliveryAddress.Email is mandatory!");
                }
            }

            if (orderDto.GrossValueVatIncluded == 0)
            {
                throw new AppException("ERR_ORD_GROSSVALUE_INVALIDVALUE",
                "Orders.GrossValueVatIncluded cannot be 0!");
            }
            decimal valueOfOrderDetails = 0;
            foreach (OrderDetailDTO orderDetailDTO in orderDto.OrderDetailsDto)
            {
                valueOfOrderDetails += orderDetailDTO.NetRowValueVatIncluded;
            }
            // An explicit currency code must exist (compared after trimming). An empty code is
            // replaced by "EUR" without a lookup.
            if (!string.IsNullOrEmpty(orderDto.CurrencyCode))
            {
                Currencies currency1 = unitOfWork.FindObject<Currencies>(
                    CriteriaOperator.Parse("CurrencyId = ?", orderDto.CurrencyCode.Trim()));
                if (currency1 == null)
                {
                    throw new AppException("ERR_ORD_CURRENCYCODE_NOTFOUND",
                          "Orders.CurrencyCode: '" + orderDto.CurrencyCode + "' not found in IPOS");
                }
            }
            else
            {
                orderDto.CurrencyCode = "EUR";
            }
            // Allowing at most one payment is what makes OrderPaymentsDto[0] below the only
            // payment, and what lets the receipt give that payment the full total.
            if (orderDto.OrderPaymentsDto != null && orderDto.OrderPaymentsDto.Count > 1)
            {
                throw new AppException("ERR_MAX_ONE_PAYMENT_ALLOWED",
                        "Orders.OrderPayments can't contain more than one Payment!");
            }
            // The payment code is looked up in a different table per action type: PosPaymentTypes
            // for RVS and PaymentTypes for RFA. Any other action type skips the code check.
            if (orderDto.OrderPaymentsDto != null && orderDto.ActionType == "RVS")
            {
                PosPaymentTypes paymentType
                    = unitOfWork.FindObject<PosPaymentTypes>(
                        CriteriaOperator.Parse("Code= ?", orderDto.OrderPaymentsDto[0].PaymentTypeCode));
                if (paymentType == null)
                {
                    throw new AppException("ERR_ORD_CODE_MANDATORY",
                          "Payment code: '" + orderDto.OrderPaymentsDto[0].PaymentTypeCode + "' not found!");
                }
            }
            else if (orderDto.OrderPaymentsDto != null && orderDto.ActionType == "RFA")
            {
                PaymentTypes paymentType
                    = unitOfWork.FindObject<PaymentTypes>(
                     CriteriaOperator.Parse("Code= ?", orderDto.OrderPaymentsDto[0].PaymentTypeCode));
                if (paymentType == null)
                {
                    throw new AppException("ERR_PAYMENT_CODE_NOTFOUND",
                         "Payment code: '" + orderDto.OrderPaymentsDto[0].PaymentTypeCode + "' not found!");
                }
            }
            // The payment sum must equal NetValueVatIncluded exactly. Decimal equality ignores
            // trailing zeros, so 99.90 against 99.9 passes, while 99.89 against 99.9 fails.
            if (orderDto.OrderPaymentsDto != null)
            {
                decimal paymentValue = 0;
                foreach (PaymentDTO paymentDTO in orderDto.OrderPaymentsDto)
                {
                    paymentValue += paymentDTO.Amount;
                }
                if (paymentValue != orderDto.NetValueVatIncluded)
                {
                    throw new AppException("ERR_PAYMENTS_VALUE_NOTVALID",
                     "Orders.OrderPayments value must be equal with the value of the order!");
                }
            }

            // Every row of every fulfilment and refund is checked here, before anything is
            // written, so one bad row rejects the whole request.
            if (orderDto.FulfillmentsDto != null)
            {
                foreach (FulfillmentDto fulfillmentDto in orderDto.FulfillmentsDto)
                {
                    CheckOrderDetails(fulfillmentDto.FulfillementOrderDetails, createStore);
                }
            }

            if (orderDto.RefundsDto != null)
            {
                foreach (var refund in orderDto.RefundsDto)
                {
                    CheckOrderDetails(refund.RefundOrderDetails, createStore);
                }
            }

            //ADMIN user
            SecuritySystemUser adminUser = unitOfWork.FindObject<SecuritySystemUser>(CriteriaOperator.Parse("UserName = 'Admin'"));

            // The currency is loaded by its possibly defaulted code and is passed to both the
            // order and the receipts.
            Currencies currency = unitOfWork.FindObject<Currencies>(CriteriaOperator.Parse("CurrencyId = ?", orderDto.CurrencyCode));

            // An order already stored with the same number for the same creation store is reused
            // through its OrderId rather than created again, so a request sent again adds only
            // receipts that are not yet stored.
            var order = unitOfWork.FindObject<Orders>(
                    CriteriaOperator.Parse("OrderNumber = ? AND CreateStoreId = ?",
                    orderDto.OrderNumber, createStore.StoreId));
            if (order == null)
            {
                orderDto = await SaveOrderDtoAsOrder(orderDto, createStore, deliveryStore, orderType, contact, deliveryCountry, adminUser, currency);
            }
            else
            {
                orderDto.OrderId = order.OrderId;
            }
            // Called on every save, after the order exists and before any receipt is written.
            await DeleteMovementReservationForOrders(orderDto, createStore);

            if (orderDto.FulfillmentsDto != null)
            {
                foreach (FulfillmentDto fulfillmentDto in orderDto.FulfillmentsDto)
                {
                    // Each fulfilment becomes a receipt with sign 1 whose Notes hold the
                    // FulfillmentId. SaveOrderDtoAsReceipt skips a fulfilment that was already
                    // recorded.
                    SaveOrderDtoAsReceipt(orderDto, createStore, deliveryStore, orderType, contact,
                                          deliveryCountry, adminUser, currency, 1, fulfillmentDto.FulfillmentId,
                                          fulfillmentDto.CreateTime, fulfillmentDto.FulfillementOrderDetails);
                }
                // SaleState is set whenever a fulfilment list is present, even an empty one.
                orderDto.SaleState = 5;
            }
            if (orderDto.RefundsDto != null)
            {
                foreach (var refundDto in orderDto.RefundsDto)
                {
                    // A refund is recorded only if at least one of its rows matches a fulfilled
                    // row number. Without a fulfilment list, stored fulfilment receipts are used.
                    if (refundDto.RefundOrderDetails.Any(rod => IsRowFulfilled(orderDto, createStore, rod)))
                    {
                        // A refund receipt uses sign -1, which gives its rows the undo cause and
                        // negative quantities.
                        SaveOrderDtoAsReceipt(orderDto, createStore, deliveryStore, orderType, contact,
                                             deliveryCountry, adminUser, currency, -1,
                                             refundDto.RefundId, refundDto.CreateTime, refundDto.RefundOrderDetails);
                    }
                }
            }
            // Runs when either list is present, even if every receipt was skipped as a duplicate.
            if (orderDto.FulfillmentsDto != null || orderDto.RefundsDto != null)
            {
                SaveMovementsReservationForOrders(orderDto, currency, createStore);
            }

            // This is the only commit in this method. The receipts, movements and payments created
            // above are persisted together here.
            await unitOfWork.CommitChangesAsync();
            return (orderDto);
        }

        /// <summary>
        /// When the request carries fulfilments, only those are searched and stored receipts are
        /// ignored. For example, refund row 2 against request fulfilments with rows 1 and 3 gives
        /// false, even if row 2 was fulfilled in an earlier request.
        /// </summary>
        private bool IsRowFulfilled(OrderDto orderDto, Stores createStore, OrderDetailDTO refundRow)
        {
            if (orderDto.FulfillmentsDto != null)
            {
                return orderDto.FulfillmentsDto.Any(f =>
                    f.FulfillementOrderDetails.Any(fod => fod.RowNumber == refundRow.RowNumber));
            }
            var rowNumber = refundRow.RowNumber;
            // Without fulfilments in the request, it looks for a stored sale movement of this
            // order with the same row index. That means register 0, fiscal number equal to the
            // order number, and sign 1, which matches the fields SaveOrderDtoAsReceipt and
            // CreateSalesMovement write.
            return unitOfWork.Query<Movements>().Any(m =>
                m.ReceiptId.StoreId == createStore && m.ReceiptId.CashRegister == 0 &&
                m.ReceiptId.ReceiptFiscalNumber == orderDto.OrderNumber &&
                m.ReceiptId.TransactionSign == 1 && m.ReceiptRowIndex == rowNumber);
        }

        /// <summary>
        /// Throws at the first invalid row. It only reads reference data and creates nothing.
        /// </summary>
        private void CheckOrderDetails(List<OrderDetailDTO> orderDetailsDTO, Stores createStore)
        {
            foreach (OrderDetailDTO orderDetailDTO in orderDetailsDTO)
            {
                // The product is identified by the first of StyleId, StyleCode, Barcode or
                // ProductCode that is set. A row with none of them passes without a product check.
                if (orderDetailDTO.StyleId != null)
                {
                    var style = unitOfWork.GetObjectByKey<Styles>(orderDetailDTO.StyleId);
                    if (style == null)
                    {
                        throw new AppException("ERR_ORD_STYLEID_NOTFOUND",
                        $"OrderDetails.StyleId: '{orderDetailDTO.StyleId}' not found in IPOS!");
                    }
                }
                else if (!string.IsNullOrEmpty(orderDetailDTO.StyleCode))
                {
                    var style = unitOfWork.FindObject<Styles>(
                       CriteriaOperator.Parse("Code= ?", orderDetailDTO.StyleCode));
                    if (style == null)
                    {
                        throw new AppException("ERR_ORD_STYLECODE_NOTFOUND",
                        "OrderDetails.StyleCode: '" + orderDetailDTO.StyleCode + "' not found in IPOS!");
                    }
                }
                else if (!string.IsNullOrEmpty(orderDetailDTO.Barcode))
                {
                    // Only enabled barcodes count, so a barcode that exists but is disabled is
                    // reported as not found.
                    var barcode = unitOfWork.FindObject<StyleBarcodes>(
                            CriteriaOperator.Parse("Barcode = ? AND IsEnabled = 1", orderDetailDTO.Barcode));
                    if (barcode == null)
                    {
                        throw new AppException("ERR_ORD_BARCODE_NOTFOUND",
                        "OrderDetails.Barcode: '" + orderDetailDTO.Barcode + "' not found in IPOS!");
                    }
                }
                else if (!string.IsNullOrEmpty(orderDetailDTO.ProductCode))
                {
                    var product = unitOfWork.FindObject<Products>(CriteriaOperator.Parse("Code= ?", orderDetailDTO.ProductCode));
                    if (product == null)
                    {
                        throw new AppException("ERR_ORD_PRODUCTCODE_NOTFOUND",
                        "OrderDetails.ProductCode: '" + orderDetailDTO.ProductCode + "' not found in IPOS!");
                    }
                }

                if (orderDetailDTO.GrossUnitValueVatIncluded == 0)
                {
                    throw new AppException("ERR_ORD_GROSSVALUE_INVALIDVALUE",
                       "OrderDetail.GrossUnitValueVatIncluded cannot be 0!");
                }
                // The row arithmetic must match exactly. For example, 10.00 × 3 − 5.00 = 25.00, so
                // NetRowValueVatIncluded must be 25.00.
                if ((orderDetailDTO.GrossUnitValueVatIncluded * orderDetailDTO.Quantity) - orderDetailDTO.RowDiscountValue
                    != orderDetailDTO.NetRowValueVatIncluded)
                {
                    throw new AppException("ERR_ORD_CODE_MANDATORY",
                        "OrderDetail.GrossUnitValueVatIncluded * OrderDetail.Quantity) - OrderDetail.RowDiscountValue " +
                        "must be equal with orderDetailDto.NetRowValueVatIncluded");
                }
                // A VAT code is matched on its code alone. Without a code, the rate is scaled by
                // 100 (0.19 becomes 19) and matched within the creation store's company country.
                if (!string.IsNullOrEmpty(orderDetailDTO.VatCode))
                {
                    var vat = unitOfWork.FindObject<CountryVats>(
                               CriteriaOperator.Parse("Code = ?", orderDetailDTO.VatCode));
                    if (vat == null)
                    {
                        throw new AppException("ERR_ORD_VATCODE_NOTFOUND",
                     "OrderDetail.VatCode: '" + orderDetailDTO.VatCode + "' not found in IPOS in CountryVats");
                    }
                }
                else
                {
                    var vat = unitOfWork.FindObject<CountryVats>(
                      CriteriaOperator.Parse("Rate=? AND CountryId=?", orderDetailDTO.VatRate * 100, createStore.CompanyId.CountryId));
                    if (vat == null)
                    {
                        throw new AppException("ERR_ORD_VATRATE_NOTFOUND",
                      $"OrderDetail.VatRate: '{orderDetailDTO.VatRate * 100}' not found in IPOS in CountryVats");
                    }
                }
                // When a row has a discount and a discount list, the list must add up to it. For
                // example, discounts of 3.00 and 2.00 match a RowDiscountValue of 5.00.
                if (orderDetailDTO.RowDiscountValue != 0)
                {
                    // A null or empty discount list skips the sum check.
                    if (orderDetailDTO.OrderDetailDiscounts?.Count > 0)
                    {
                        decimal sum = 0;
                        foreach (var orderDetailDiscount in orderDetailDTO.OrderDetailDiscounts)
                        {
                            sum = sum + orderDetailDiscount.DiscountValue;
                        }
                        if (sum != orderDetailDTO.RowDiscountValue)
                        {
                            throw new AppException("ERR_ORD_PRODUCTDISCOUNT_INVALIDVALUE",
                        "OrderDetail.RowDiscountValue must be equal with sum(orderDetail.OrderDetailDiscounts");
                        }
                    }
                }

                // Every discount cause code must exist, even on rows whose RowDiscountValue is 0.
                if (orderDetailDTO.OrderDetailDiscounts != null)
                {
                    foreach (OrderDetailDiscountsDTO orderDetailDiscountsDTO in orderDetailDTO.OrderDetailDiscounts)
                    {
                        var discountCause = unitOfWork.FindObject<DiscountCauses>(
                            CriteriaOperator.Parse("Code=?", orderDetailDiscountsDTO.DiscountCauseCode));
                        if (discountCause == null)
                        {
                            throw new AppException("ERR_ORD_DISCOUNTCAUSE_NOTFOUND",
                         "detailDiscount.DiscountCauseCode: '" + orderDetailDiscountsDTO.DiscountCauseCode
                         + "' not found in IPOS!");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// transactionSing is 1 for a fulfilment and -1 for a refund. fulfillmentId is stored in
        /// Notes and identifies the receipt when it is sent again. The objects are created on
        /// unitOfWork and are committed by the caller.
        /// </summary>
        private void SaveOrderDtoAsReceipt(OrderDto orderDto, Stores createStore, Stores deliveryStore, OrderTypes orderType,
            Contacts contact, Countries deliveryCountry, SecuritySystemUser adminUser, Currencies currency, Int32 transactionSing,
            string fulfillmentId, DateTime actionTime, List<OrderDetailDTO> orderDetails)
        {
            // This is the order-level discount percentage above which fidelity points are halved.
            int POINTS_THRESHOLD_PERC = 12;
            // A receipt already stored for this store, register 0, this order number and this
            // fulfilment or refund id makes the call a no-op, so sending the same request again
            // creates no second receipt.
            if (unitOfWork.Query<Receipts>().Any(r =>
                r.StoreId == createStore && r.CashRegister == 0 &&
                 r.ReceiptFiscalNumber == orderDto.OrderNumber && r.Notes == fulfillmentId))
            {
                return;
            }
            // ReceiptNumber keeps the order number modulo 32767; for example, order 100000 gives
            // 1699. ReceiptFiscalNumber keeps the full number, and IsRowFulfilled and the
            // duplicate check match on it.
            Receipts receipt = new Receipts(unitOfWork)
            {
                ReceiptId = Guid.NewGuid(),
                StoreId = createStore,
                CashRegister = 0,
                ContactId = contact,
                TransactionSign = transactionSing,
                OrderId = orderDto.OrderId,
                CreateTime = actionTime,
                Day = actionTime.Date,
                ReceiptNumber = orderDto.OrderNumber % 32767,
                ReceiptFiscalNumber = orderDto.OrderNumber,
                TotalAmount = 0,
                DiscountValue = orderDto.DiscountValue,
                CashierUserId = adminUser,
                ReceiptType = 'E',
                ReceivedTime = DateTime.Now,
                Notes = fulfillmentId
            };

            // The total is the sum of the row net values. It stays positive for refunds too, where
            // only the movement quantities are negated.
            foreach (var orderDetailDTO in orderDetails)
            {
                receipt.TotalAmount += orderDetailDTO.NetRowValueVatIncluded;
            }
            FidelityCards fidelityCards = null;

            // Only the contact's first fidelity card is used. Without a card, the receipt gets no
            // points and the movements get no card.
            if (contact.FidelityCardsCollection.Count > 0)
            {
                fidelityCards = contact.FidelityCardsCollection[0];
                receipt.FidelityCardId = fidelityCards.ContactId.ContactId;
                decimal pointsFactor = 1.0m;
                // GrossValueVatIncluded is never zero here, because SaveOrderInDb rejects it. For
                // example, a discount of 15 on a gross of 100 is 15%, which is above 12, so the
                // factor becomes 0.5; exactly 12% keeps the factor at 1.
                if ((orderDto.DiscountValue / orderDto.GrossValueVatIncluded) * 100 > POINTS_THRESHOLD_PERC)
                {
                    pointsFactor = 0.5m;
                }
                // The cast truncates. A total of 85 with factor 0.5 gives 42.5, stored as 42
                // points.
                receipt.GainedPoints = (int)(receipt.TotalAmount * pointsFactor);
                receipt.UsedPoints = null;
            }

            //saleCause
            Causes saleCause = unitOfWork.GetObjectByKey<Causes>(3);

            //foreach orderDetail valid and create movement
            foreach (OrderDetailDTO orderDetailDTO in orderDetails)
            {
                // Here the VAT code is also restricted to the creation store's country, unlike the
                // code check in CheckOrderDetails.
                CountryVats countryVat;
                if (!string.IsNullOrEmpty(orderDetailDTO.VatCode))
                {
                    countryVat = unitOfWork.FindObject<CountryVats>(
                        CriteriaOperator.Parse("Code=? AND CountryId=?", orderDetailDTO.VatCode, createStore.CompanyId.CountryId));
                }
                else
                {
                    countryVat = unitOfWork.FindObject<CountryVats>(
                        CriteriaOperator.Parse("Rate=? AND CountryId=?", orderDetailDTO.VatRate * 100, createStore.CompanyId.CountryId));
                }
                Movements sale = CreateSalesMovement(currency, receipt, fidelityCards, saleCause, countryVat, orderDetailDTO, orderDto.OrderNumber);
                // Refund rows take the cause with key 11 instead of key 3, and the row quantity is
                // negated; for example, 2 becomes -2.
                if (transactionSing < 0)
                {
                    Causes causeOfUndoingSale = unitOfWork.GetObjectByKey<Causes>(11);
                    sale.CauseId = causeOfUndoingSale;
                    sale.Quantity = (-1) * orderDetailDTO.Quantity;
                }
                receipt.MovementsCollection.Add(sale);

                if (orderDetailDTO.OrderDetailDiscounts != null)
                {
                    foreach (var orderDetailDiscountsDTO in orderDetailDTO.OrderDetailDiscounts)
                    {
                        var movementDiscount = new MovementDiscounts(unitOfWork);
                        movementDiscount.MovementId = sale;
                        movementDiscount.DiscountCauseId = unitOfWork.FindObject<DiscountCauses>(CriteriaOperator.Parse("Code = ?", orderDetailDiscountsDTO.DiscountCauseCode));
                        movementDiscount.DiscountValue = 0;
                        // Each discount row receives its own DiscountValue. The movement discount
                        // objects are not added to any collection in this method.
                        movementDiscount.DiscountValue = orderDetailDiscountsDTO.DiscountValue;
                    }
                }
            }

            // An order without a payment list gets a receipt without payments. Every payment row
            // gets the receipt total rather than its own amount, which is consistent only because
            // SaveOrderInDb allows at most one payment.
            var listOfPayments = (orderDto.OrderPaymentsDto ?? new List<PaymentDTO>()).Select(
                op =>
                {
                    var receiptPayment = new ReceiptPayments(unitOfWork);
                    receiptPayment.ReceiptId = receipt;
                    receiptPayment.ReceiptPaymentId = Guid.NewGuid();
                    receiptPayment.PosPaymentTypeId = unitOfWork.FindObject<PosPaymentTypes>(
                        CriteriaOperator.Parse("Code = ?", op.PaymentTypeCode));
                    receiptPayment.Amount = receipt.TotalAmount;
                    return receiptPayment;
                });

            // Select is lazy, so the ReceiptPayments objects are only created when AddRange
            // enumerates the sequence.
            receipt.ReceiptPaymentsCollection.AddRange(listOfPayments);
        }

        /// <summary>
        /// Builds one sale movement per row from the receipt's store, register, time and cashier.
        /// ReceiptRowIndex gets the row number, which IsRowFulfilled later matches refunds against.
        /// </summary>
        private Movements CreateSalesMovement(Currencies currency, Receipts receipt,
            FidelityCards fidelityCard, Causes saleCause, CountryVats countryVat, OrderDetailDTO orderDetailsDTO, int orderNumber)
        {
            // NetUnitValueVatIncluded is the row net divided by the quantity, rounded to two
            // decimals with the default decimal rounding (to even). For example, 25.00 / 3 gives
            // 8.33. A zero quantity throws a division error at this point.
            return new Movements(unitOfWork)
            {
                MovementNumber = 0,
                StoreId = receipt.StoreId,
                CashRegister = receipt.CashRegister,
                Year = (Int16)receipt.CreateTime.Year,
                MovementTime = receipt.CreateTime,
                SystemTime = DateTime.Now,
                CauseId = saleCause,
                StyleId = GetStyleFromOrderDetailsDTO(orderDetailsDTO),
                Quantity = orderDetailsDTO.Quantity,
                CurrencyId = currency,
                CSO = 'C',
                RelatedClientId = receipt.ContactId,
                FidelityCardId = fidelityCard,
                GrossUnitValueVatIncluded = orderDetailsDTO.GrossUnitValueVatIncluded,
                NetUnitValueVatIncluded = Convert.ToDecimal(Math.Round(orderDetailsDTO.NetRowValueVatIncluded / orderDetailsDTO.Quantity, 2)),
                RowDiscountValue = orderDetailsDTO.RowDiscountValue,
                VatRate = Convert.ToSingle(orderDetailsDTO.VatRate * 100),
                VatId = countryVat.VatId,
                CashierUserId = receipt.CashierUserId,
                ReceiptId = receipt,
                ReceiptNumber = orderNumber % 32767,
                ReceiptRowIndex = orderDetailsDTO.RowNumber,
                Barcode = orderDetailsDTO.Barcode
            };
        }

        /// <summary>
        /// Builds a movement that is not tied to any receipt, with the cause key 111. Its year and
        /// time come from the order's CreateTime, and its Notes keep the order number as text. The
        /// quantity is passed in by the caller.
        /// </summary>
        private Movements CreateReservationMovement(OrderDetailDTO orderDetailDTO, decimal quantity,
            OrderDto orderDTO, Stores store, Currencies currency)
        {
            var day = orderDTO.CreateTime.Date;
            var res_cause = unitOfWork.GetObjectByKey<Causes>(111);
            return new Movements(unitOfWork)
            {
                MovementNumber = 0,
                StoreId = store,
                CashRegister = 0,
                Year = (Int16)day.Year,
                MovementTime = orderDTO.CreateTime,
                SystemTime = DateTime.Now,
                CauseId = res_cause,
                StyleId = GetStyleFromOrderDetailsDTO(orderDetailDTO),
                Quantity = quantity,
                CurrencyId = currency,
                CSO = 'C',
                Notes = orderDTO.OrderNumber.ToString()
            };
        }
    }
}
