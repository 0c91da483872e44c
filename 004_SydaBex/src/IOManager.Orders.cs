/*
 * Maps stored orders into OrderDto objects, reports order status, and adjusts or removes the
 * receipts and reservation movements tied to an order. Each mapped order carries its delivery
 * address, rows with discounts, first payment action, and the fulfilment and refund receipts
 * linked to it. The reading methods filter orders by modify time, store code, id or external code
 * and pass each order to the one mapping method. The reservation helpers compare ordered row
 * quantities with fulfilled and refunded quantities, matched by row number, and work on movements
 * with cause key 111. All methods share the class's unitOfWork; neither reservation helper
 * commits, while cancellation does.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Models;
using System.Linq;

namespace SydaBex
{
    public partial class IOManager
    {
        /// <summary>
        /// Removes the receipt that was booked for an order, looked up by fiscal number equal to
        /// the order number, the calendar day of the order's create time and the store whose code
        /// is the order's create store code.
        /// </summary>
        public async Task DeleteTransactionForCancelOrders(OrderDto order)
        {
            // FindObject returns null when no store has this code, and that null is then passed as
            // the StoreId parameter of the receipt lookup.
            Stores? store = unitOfWork.FindObject<Stores>(DevExpress.Data.Filtering.CriteriaOperator.Parse("Code= ?", order.CreateStoreCode));
            Receipts receiptToDelete = unitOfWork.FindObject<Receipts>(DevExpress.Data.Filtering.CriteriaOperator.Parse("ReceiptFiscalNumber = ? AND Day = ? AND StoreId = ?",
                                                                            order.OrderNumber, order.CreateTime.Date, store));
            // When no receipt matches, nothing is deleted, but the commit below still runs and
            // flushes any other pending changes in the shared unit of work.
            if (receiptToDelete != null)
            {
                // The receipt is loaded again by its key before its collections are read, so the
                // deletes run on the object the unit of work tracks for that key.
                Receipts receipt = unitOfWork.GetObjectByKey<Receipts>(receiptToDelete.ReceiptId);
                // Deletion runs from the leaves upward: payments and movement discounts first,
                // then movements, then the receipt, so each dependent row is removed before the
                // row it points to.
                await unitOfWork.DeleteAsync(receipt.ReceiptPaymentsCollection);
                foreach (Movements movement in receipt.MovementsCollection)
                {
                    await unitOfWork.DeleteAsync(movement.MovementDiscountsCollection);
                }
                // The discounts of every movement are deleted in the loop above before the
                // movements themselves.
                await unitOfWork.DeleteAsync(receipt.MovementsCollection);
                await unitOfWork.DeleteAsync(receipt);
            }
            await unitOfWork.CommitChangesAsync();
        }


        /// <summary>
        /// Deletes the reservation movements for an order in the given store. A movement counts as
        /// one only when it has cash register 0, cause key 111, a movement time equal to the
        /// order's create time and notes equal to the order number as text. The deletes stay
        /// pending until the caller commits the unit of work.
        /// </summary>
        private async Task DeleteMovementReservationForOrders(OrderDto orderDto, Stores store)
        {
            // MovementTime must match CreateTime exactly, including the time of day, so a movement
            // whose time differs by a second is not matched.
            IQueryable<Movements> movementReservation = unitOfWork.Query<Movements>()
                                                        .Where(x => x.StoreId == store
                                                        && x.CashRegister == 0
                                                        && x.CauseId.CauseId == 111
                                                        && x.MovementTime == orderDto.CreateTime
                                                        && x.Notes == orderDto.OrderNumber.ToString()
                                                        );
            // The query is materialised with ToList first, so the delete runs over a fixed list of
            // matched movements.
            await unitOfWork.DeleteAsync(movementReservation.ToList());
        }

        /// <summary>
        /// Creates one reservation movement for each order row that still has quantity open after
        /// its fulfilments and refunds. Nothing is committed here.
        /// </summary>
        private void SaveMovementsReservationForOrders(OrderDto orderDto, Currencies currency, Stores store)
        {
            Causes causeReservedSale = unitOfWork.GetObjectByKey<Causes>(111);

            foreach (OrderDetailDTO orderDetail in orderDto.OrderDetailsDto)
            {
                // Both totals restart at zero for every row. A null fulfilment or refund list
                // leaves its total at zero, so the full ordered quantity is reserved.
                decimal fulfillmentsQuantity = 0;
                decimal refundsQuantity = 0;
                if (orderDto.FulfillmentsDto != null)
                {
                    foreach (FulfillmentDto fullfillmentDto in orderDto.FulfillmentsDto)
                    {
                        // Rows are matched by RowNumber, which the mapping below fills from the
                        // receipt row index for fulfilment and refund lines, so the two numberings
                        // must line up.
                        fulfillmentsQuantity += fullfillmentDto.FulfillementOrderDetails.Where(x => x.RowNumber == orderDetail.RowNumber).Sum(x => x.Quantity);
                    }
                }
                if (orderDto.RefundsDto !=null)
                {
                    foreach (RefundsDTO refundsDTO in orderDto.RefundsDto)
                    {
                        refundsQuantity += refundsDTO.RefundOrderDetails.Where(x => x.RowNumber == orderDetail.RowNumber).Sum(x => Math.Abs(x.Quantity));
                    }
                }

                // Reserved quantity is what is still open on this row: ordered minus everything
                // fulfilled minus everything refunded, summed across all fulfilments and refunds.
                // Example: ordered 5, fulfilled 2, refunded 1 gives 2 reserved. Refunds read back
                // from movements carry negative quantities, so refunded quantities are summed
                // without their sign; refunded -1 gives 2 as well.
                decimal ReservedQty = orderDetail.Quantity - fulfillmentsQuantity - refundsQuantity;
                // A row that is fully or over-fulfilled gets no movement. For example, ordered 2
                // and fulfilled 3 gives -1, so nothing is created.
                if (ReservedQty > 0)
                {
                    CreateReservationMovement(orderDetail, ReservedQty, orderDto, store, currency);
                }
            }
        }

        /// <summary>
        /// Builds the transfer object for one order. It copies the header, picks a delivery
        /// address, maps each row with its discounts, adds the first order action as the payment,
        /// and rebuilds the fulfilments and refunds from the receipts that point to this order. The
        /// create contact is read without a null check, so the order must have one.
        /// </summary>
        public OrderDto ConvertOrderToOrderDTO(Orders order)
        {
            OrderDto orderDto = new();
            orderDto.OrderId = order.OrderId;
            orderDto.OrderNumber = order.OrderNumber;
            orderDto.CreateStoreCode = order.CreateStoreId?.Code;
            orderDto.DeliveryStoreCode = order.DeliveryStoreId?.Code;
            // OrderType and ActionType are fixed strings for every order this method maps,
            // whatever the stored order holds.
            orderDto.OrderType = "ECM";
            orderDto.Barcode = order.Barcode;
            orderDto.GrossValueVatIncluded = order.GrossValueVatIncluded;
            orderDto.DiscountValue = order.DiscountValue;
            orderDto.NetValueVatIncluded = order.NetValueVatIncluded;
            // CurrencyCode takes the currency's id field, not a separate code field.
            orderDto.CurrencyCode = order.CurrencyId?.CurrencyId;
            orderDto.ActionType = "RVS";
            orderDto.Notes = order.Notes;
            orderDto.SaleState = (int)order.SaleState;
            orderDto.InvoiceContactCode = order.CreateContactId.ExternalCode;
            orderDto.InvoiceContactEmail = order.CreateContactId.Email;
            orderDto.InvoiceContactId = order.CreateContactId.ContactId;
            orderDto.CreateTime = order.CreateTime;
            orderDto.ModifyTime = order.ModifyTime;

            orderDto.OrderDetailsDto = new List<OrderDetailDTO>();
            Contacts invoicingContact = order.CreateContactId;
            AlternativeAddresses? alternativeAddress = order.AlternativeAddressId;


            // The alternative address wins when present. Otherwise the address comes from the
            // invoicing contact, whose name is built as first name, a space and last name, and
            // whose mobile number becomes the phone.
            if (alternativeAddress!=null)
            {
                orderDto.DeliveryAddressDto = new DeliveryAddressDTO()
                {
                    DeliveryAddressId = order.AlternativeAddressId.AlternativeAddressId,
                    ExternalId = alternativeAddress.Code,
                    ContactEmail = alternativeAddress.Email,
                    Name = alternativeAddress.Name,
                    DeliveryStoreCode = order.DeliveryStoreId?.Code,
                    PostalCode = alternativeAddress.PostalCode,
                    CountryCode = alternativeAddress.CountryId.CodeISO2,
                    RegionCode = alternativeAddress.RegionCode,
                    City = alternativeAddress.City,
                    StreetName = alternativeAddress.StreetName,
                    StreetNumber = alternativeAddress.StreetNumber,
                    ApartmentNumber = alternativeAddress.ApartmentNumber,
                    Phone = alternativeAddress.Tel,
                };
            }
            else
            {
                // This branch runs only when AlternativeAddressId is null, so no address id is
                // set.
                orderDto.DeliveryAddressDto = new DeliveryAddressDTO()
                {
                    DeliveryAddressId = default,
                    ExternalId = invoicingContact.ExternalCode,
                    ContactEmail = invoicingContact.Email,
                    Name = invoicingContact.FirstName + " " + invoicingContact.LastName,
                    DeliveryStoreCode = order.DeliveryStoreId?.Code,
                    PostalCode = invoicingContact.PostalCode,
                    CountryCode = invoicingContact.CountryId.CodeISO2,
                    RegionCode = invoicingContact.RegionCode,
                    City = invoicingContact.City,
                    StreetName = invoicingContact.StreetName,
                    StreetNumber = invoicingContact.StreetNumber,
                    ApartmentNumber = invoicingContact.ApartmentNumber,
                    Phone = invoicingContact.Mobile,
                };
            }

            // Each stored row becomes one DTO row. HasGiftCard is true only when RowType is
            // exactly "GFT", and the row number is narrowed to short.
            foreach (OrderDetails orderDetail in order.OrderDetailsCollection)
            {
                OrderDetailDTO orderDetailDto = new()
                {
                    Barcode = orderDetail.Barcode,
                    GrossUnitValueVatIncluded = (decimal)orderDetail.GrossUnitValueVatIncluded,
                    NetRowValueVatIncluded = (decimal)orderDetail.NetRowValueVatIncluded,
                    HasGiftCard = orderDetail.RowType == "GFT" ? true : false,
                    RowNumber = (short)orderDetail.OrderDetailRowNumber,
                    Notes = orderDetail.Notes,
                    ProductCode = orderDetail.StyleId.ProductId.Code,
                    ProductName = orderDetail.StyleId.ProductId.Name,
                    Quantity = orderDetail.OrderedQuantity,
                    StyleId = orderDetail.StyleId.StyleId,
                    StyleCode = orderDetail.StyleId.Code,
                    RowDiscountValue = orderDetail.DiscountValue,
                    RowType = orderDetail.RowType,
                    VatCode = orderDetail.VatId?.Code,
                    VatRate = orderDetail.VatRate,
                    VatValue = orderDetail.VatRate * (decimal)orderDetail.NetRowValueVatIncluded,
                };
                orderDetailDto.OrderDetailDiscounts = new List<OrderDetailDiscountsDTO>();
                // Row discounts keep only value and cause code; a discount without a cause gets a
                // null code through the null-conditional access.
                foreach (var ordDetailDisc in orderDetail.OrderDetailDiscountsCollection)
                {
                    OrderDetailDiscountsDTO orderDetailDiscountsDTO = new OrderDetailDiscountsDTO();
                    orderDetailDiscountsDTO.DiscountValue = ordDetailDisc.DiscountValue;
                    orderDetailDiscountsDTO.DiscountCauseCode = ordDetailDisc.DiscountCauseId?.Code;
                    orderDetailDto.OrderDetailDiscounts.Add(orderDetailDiscountsDTO);
                }
                orderDto.OrderDetailsDto.Add(orderDetailDto);
            }
            //medode plati 

            OrderActions operationPayments = unitOfWork.Query<OrderActions>().Where(x => x.OrderId.OrderId == order.OrderId).FirstOrDefault();
            // Only the first order action found is used as the payment; if none exists, no
            // payment is added.
            if (operationPayments != null)
            {
                PaymentDTO paymentDTO = new()
                {
                    Amount = (decimal)operationPayments.Amount,
                    PaymentTypeCode = operationPayments.PaymentTypeCode
                };
                orderDto.OrderPaymentsDto.Add(paymentDTO);
            }



            // The fulfilment and refund lists are always set, possibly empty, so callers of this
            // mapping never see them null.
            orderDto.FulfillmentsDto = new List<FulfillmentDto>();
            // Receipts with TransactionSign 1 are fulfilments. Their notes become the fulfilment
            // id, as the refund id for refunds.
            foreach (Receipts receipt in unitOfWork.Query<Receipts>().Where(x => x.OrderId == order.OrderId && x.TransactionSign == 1).ToList())
            {
                FulfillmentDto fulfillment = new FulfillmentDto()
                {
                    CreateTime = receipt.CreateTime,
                    FulfillmentId = receipt.Notes.ToString(),
                    FulfillementOrderDetails = new List<OrderDetailDTO>()
                };
                // Only positive-quantity movements of a fulfilment receipt become fulfilment rows;
                // any negative lines on the same receipt are left out.
                foreach (Movements movement in receipt.MovementsCollection.Where(x => x.Quantity > 0).ToList())
                {
                    OrderDetailDTO fulfillOrderDetDTO = new OrderDetailDTO()
                    {
                        Barcode = movement.Barcode,
                        GrossUnitValueVatIncluded = movement.GrossUnitValueVatIncluded,
                        NetRowValueVatIncluded = movement.NetRowValueVatIncluded,
                        RowNumber = movement.ReceiptRowIndex,
                        Notes = movement.Notes,
                        ProductCode = movement.StyleId.ProductId.Code,
                        ProductName = movement.StyleId.ProductId.Name,
                        Quantity = movement.Quantity,
                        StyleId = movement.StyleId.StyleId,
                        StyleCode = movement.StyleId.Code,
                        RowDiscountValue = movement.RowDiscountValue,
                        VatCode = movement.VatId.Code,
                        VatRate = (decimal)movement.VatRate / 100,
                        VatValue = (decimal)movement.VatRate / 100 * movement.NetRowValueVatIncluded,
                        OrderDetailDiscounts = new List<OrderDetailDiscountsDTO>()
                    };

                    // The row is added to the fulfilment before its discounts are filled in; it is
                    // the same object, so the discounts added below still show in the list.
                    fulfillment.FulfillementOrderDetails.Add(fulfillOrderDetDTO);
                    foreach (MovementDiscounts movementDiscounts in movement.MovementDiscountsCollection)
                    {
                        OrderDetailDiscountsDTO orderDetailDiscountsDTO = new OrderDetailDiscountsDTO()
                        {
                            DiscountValue = movementDiscounts.DiscountValue,
                            DiscountCauseCode = movementDiscounts.DiscountCauseId.Code
                        };

                        fulfillOrderDetDTO.OrderDetailDiscounts.Add(orderDetailDiscountsDTO);

                    }
                }
                orderDto.FulfillmentsDto.Add(fulfillment);

            }

            orderDto.RefundsDto = new List<RefundsDTO>();
            // Refund receipts carry TransactionSign -1 and keep only negative-quantity movements,
            // mirroring the fulfilment loop above.
            foreach (Receipts receipt in unitOfWork.Query<Receipts>().Where(x => x.OrderId == order.OrderId && x.TransactionSign == -1).ToList())
            {
                RefundsDTO refunds = new RefundsDTO()
                {
                    CreateTime = receipt.CreateTime,
                    RefundId = receipt.Notes,
                    RefundOrderDetails = new List<OrderDetailDTO>()
                };
                // Refund rows keep their negative quantity; the reservation calculation sums
                // refunded quantities without their sign, so either sign lowers the reservation.
                foreach (Movements movement in receipt.MovementsCollection.Where(x => x.Quantity < 0).ToList())
                {
                    OrderDetailDTO refundsOrderDetDTO = new OrderDetailDTO()
                    {
                        Barcode = movement.Barcode,
                        GrossUnitValueVatIncluded = movement.GrossUnitValueVatIncluded,
                        NetRowValueVatIncluded = movement.NetRowValueVatIncluded,
                        RowNumber = movement.ReceiptRowIndex,
                        Notes = movement.Notes,
                        ProductCode = movement.StyleId.ProductId.Code,
                        ProductName = movement.StyleId.ProductId.Name,
                        Quantity = movement.Quantity,
                        StyleId = movement.StyleId.StyleId,
                        StyleCode = movement.StyleId.Code,
                        RowDiscountValue = movement.RowDiscountValue,
                        VatCode = movement.VatId.Code,
                        VatRate = (decimal)movement.VatRate / 100,
                        VatValue = (decimal)movement.VatRate / 100 * movement.NetRowValueVatIncluded,
                        OrderDetailDiscounts = new List<OrderDetailDiscountsDTO>()
                    };

                    refunds.RefundOrderDetails.Add(refundsOrderDetDTO);
                    foreach (MovementDiscounts movementDiscounts in movement.MovementDiscountsCollection)
                    {
                        OrderDetailDiscountsDTO orderDetailDiscountsDTO = new OrderDetailDiscountsDTO()
                        {
                            DiscountValue = movementDiscounts.DiscountValue,
                            DiscountCauseCode = movementDiscounts.DiscountCauseId.Code
                        };

                        refundsOrderDetDTO.OrderDetailDiscounts.Add(orderDetailDiscountsDTO);

                    }
                }
                orderDto.RefundsDto.Add(refunds);

            }

            return orderDto;
        }

        /// <summary>
        /// Both time bounds are inclusive here. A null store code skips the store filter, so every
        /// order in the range is returned.
        /// </summary>
        public List<OrderDto> GetOrders(DateTime fromData, DateTime toDate, string storeCode = null)
        {
            IQueryable<Orders> orders = unitOfWork.Query<Orders>().Where(x => x.ModifyTime >= fromData && x.ModifyTime <= toDate);
            if (storeCode != null)
            {
                orders = orders.Where(x => x.CreateStoreId.Code == storeCode);
            }
            List<OrderDto> orderDtoList = new List<OrderDto>();
            // Each order is fully mapped, so every order in the range triggers its own order
            // action and receipt queries.
            foreach (Orders order in orders)
            {
                orderDtoList.Add(ConvertOrderToOrderDTO(order));
            }
            return orderDtoList;
        }

        /// <summary>
        /// Returns the mapping of the first order whose id matches.
        /// </summary>
        public OrderDto GetOrderById(Guid id)
        {
            Orders order = unitOfWork.Query<Orders>().Where(x => x.OrderId == id).FirstOrDefault();
            return ConvertOrderToOrderDTO(order);
        }

        /// <summary>
        /// Unlike GetOrders, both time bounds are exclusive. For example, an order modified exactly
        /// at fromData is listed by GetOrders but not here. A null store code means no store
        /// filter.
        /// </summary>
        public List<OrderStatusDto> GetOrderStatuses(DateTime fromData, DateTime toDate, string storeCode)
        {
            XPQuery<Orders> orders = new XPQuery<Orders>(unitOfWork);
            List<OrderStatusDto> orderStatusDtos = new List<OrderStatusDto>();
            List<Orders> ordersList = new List<Orders>();

            if (storeCode == null)
            {
                ordersList = orders.Where(x => x.ModifyTime > fromData && x.ModifyTime < toDate).ToList();
            }
            else
            {
                ordersList = orders.Where(x => x.ModifyTime > fromData && x.ModifyTime < toDate && x.CreateStoreId.Code == storeCode).ToList();
            }

            foreach (Orders order in ordersList)
            {
                OrderStatusDto orderStatus = new OrderStatusDto();
                // Any receipt pointing to the order counts, fulfilment or refund alike, so an
                // order with only a refund receipt still reports DELIVERED.
                List<Receipts> receipt = new XPQuery<Receipts>(unitOfWork).Where(r => r.OrderId == order.OrderId).ToList();
                // The external code is read again through a criteria lookup by the same order id;
                // it refers to the same order as the loop variable.
                string externalOrder = unitOfWork.FindObject<Orders>
                              (DevExpress.Data.Filtering.CriteriaOperator.Parse("OrderId= ?", order.OrderId)).ExternalCode;
                // The status rule is binary: DELIVERED when at least one receipt exists, ORDERED
                // when none does.
                if (receipt.Count > 0)
                {
                    orderStatus.ExternalCode = externalOrder;
                    orderStatus.Status = "DELIVERED";
                }
                else
                {
                    orderStatus.ExternalCode = externalOrder;
                    orderStatus.Status = "ORDERED";
                }
                orderStatusDtos.Add(orderStatus);
            }
            return orderStatusDtos;
        }


        /// <summary>
        /// Several orders can share an external code, and each gets its own status entry. An
        /// unknown code returns an empty list.
        /// </summary>
        public List<OrderStatusDto> GetOrderStatusByExternalCode(string externalCode)
        {
            List<OrderStatusDto> orderStatusDtos = new List<OrderStatusDto>();
            List<Orders> ordersList = new List<Orders>();

            ordersList = new XPQuery<Orders>(unitOfWork).Where(o => o.ExternalCode == externalCode).ToList();
            foreach (Orders order in ordersList)
            {
                OrderStatusDto orderStatus = new OrderStatusDto();
                // This uses the same receipt-existence rule as GetOrderStatuses, so the two
                // methods report the same status for a given order.
                List<Receipts> receipt = new XPQuery<Receipts>(unitOfWork).Where(r => r.OrderId == order.OrderId).ToList();
                if (receipt.Count > 0)
                {
                    orderStatus.ExternalCode = order.ExternalCode;
                    orderStatus.Status = "DELIVERED";
                }
                else
                {
                    orderStatus.ExternalCode = order.ExternalCode;
                    orderStatus.Status = "ORDERED";
                }
                orderStatusDtos.Add(orderStatus);
            }
            return orderStatusDtos;
        }




    }
}
