/*
 * Reads orders from the XPO data layer into OrderDto graphs, and writes incoming OrderDto graphs
 * back as orders, receipts and stock movements, all through one shared UnitOfWork. GetAsync and
 * GetListAsync query Orders and pass each row to MapXpoToDto, which also reads the order's first
 * action and its sale and refund receipts. CreateUpdateAsync first validates the DTO and resolves
 * stores, contact, country, currency and rows. It then creates the order or updates an existing
 * one, deletes the order's reservation movements, writes one receipt per fulfilment and per
 * accepted refund, rebuilds reservations for the quantities still open, and commits once at the
 * end. The helpers it calls only stage objects in the unit of work, so nothing they create is
 * stored before that commit. A separate method passes store, cash register, table name and year to
 * a stored procedure and returns one integer from its results.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SydaBex.Services
{
    /// <summary>
    /// Serves both the read side (GetAsync, GetListAsync) and the write side (CreateUpdateAsync) of
    /// the listed service interfaces. Every query and every new object goes through the unitOfWork
    /// inherited from BaseService, so everything staged by one CreateUpdateAsync call is committed
    /// together.
    /// </summary>
    public class OrderService : BaseService, ICruService<OrderDto, Guid, DateStoreListFilter>, IReadOnlyService<OrderDto, Guid, DateStoreListFilter>, ICreateUpdateService<OrderDto, OrderDto>
    {
        /// <summary>
        /// Holds every Stores row, loaded through the same unit of work when the collection is
        /// first enumerated. CreateUpdateAsync searches it in memory by Code rather than running a
        /// separate query for each store code.
        /// </summary>
        private XPCollection<ZalleVel.MELRATRA.Stores> storesXpo;

        /// <summary>
        /// Takes the unit of work used by every query and new object in the class, and binds the
        /// store collection to it.
        /// </summary>
        public OrderService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
            storesXpo = new XPCollection<ZalleVel.MELRATRA.Stores>(unitOfWork);
        }

        #region CRU SERVICE METHODS

        /// <summary>
        /// Looks up one order by its key and maps it with MapXpoToDto. An unknown id raises a plain
        /// Exception instead of returning null, so callers that expect a missing order must catch
        /// it.
        /// </summary>
        public async Task<OrderDto> GetAsync(Guid id)
        {
            var orderXpo = await unitOfWork.Query<ZalleVel.MELRATRA.Orders>()
                .FirstOrDefaultAsync(x => x.OrderId == id);

            if (orderXpo is null)
            {
                throw new Exception($"Order not found with the id{id}");
            }

            return MapXpoToDto(orderXpo);
        }

        /// <summary>
        /// Sends store, cash register, table name and year as input parameters to the stored
        /// procedure GetNextProgressiveAndIncrement and returns an integer read from its results.
        /// Any counter change happens inside the procedure; this method only builds the parameters
        /// and reads back one value.
        /// </summary>
        public int GetNextProgressiveAndIncrement(string tableName, int year, int storeId, int? cashRegister)
        {
            var sqlParamStoreId = new SprocParameter
            {
                Value = storeId,
                ParameterName = "@StoreId",
                Direction = SprocParameterDirection.Input,
                DbType = DBColumnType.Int32
            };

            var sqlParamCashRegister = new SprocParameter
            {
                Value = cashRegister,
                ParameterName = "@CashRegister",
                Direction = SprocParameterDirection.Input,
                DbType = DBColumnType.Int32
            };

            var sqlParamTableName = new SprocParameter
            {
                Value = tableName,
                ParameterName = "@TableName",
                Direction = SprocParameterDirection.Input,
                DbType = DBColumnType.String
            };

            var sqlParamYear = new SprocParameter
            {
                Value = year,
                ParameterName = "@Year",
                Direction = SprocParameterDirection.Input,
                DbType = DBColumnType.Int32
            };

            // Declared as the procedure's return value, but the result below is read from the
            // returned result sets, not from this parameter.
            var sqlParamNextProgr = new SprocParameter
            {
                ParameterName = "@NextProgr",
                Direction = SprocParameterDirection.ReturnValue,
                DbType = DBColumnType.Int32
            };

            var sqlResult = unitOfWork.ExecuteSprocParametrized("GetNextProgressiveAndIncrement", sqlParamStoreId, sqlParamCashRegister, sqlParamTableName, sqlParamYear, sqlParamNextProgr);

            // Takes the second result set (index 1), its first row, and below that row's first
            // value. If the procedure returns fewer result sets or no row, this indexing throws
            // instead of yielding a default.
            var r = sqlResult.ResultSet[1].Rows[0].Values;

            return Convert.ToInt32(r[0]);
        }

        /// <summary>
        /// Builds one query from whichever filter fields are set, so an empty filter returns every
        /// order. FromDate and ToDate are both inclusive bounds on ModifyTime, and SourceStoreCode
        /// must equal the creating store's Code exactly. Results are sorted by ModifyTime ascending
        /// before mapping.
        /// </summary>
        public async Task<List<OrderDto>> GetListAsync(DateStoreListFilter filter)
        {
            var query = unitOfWork.Query<ZalleVel.MELRATRA.Orders>().AsQueryable();

            if (filter.FromDate.HasValue)
            {
                query = query.Where(x => x.ModifyTime >= filter.FromDate);
            }

            if (filter.ToDate.HasValue)
            {
                query = query.Where(x => x.ModifyTime <= filter.ToDate);
            }

            if (!string.IsNullOrEmpty(filter.SourceStoreCode))
            {
                query = query.Where(x => x.CreateStoreId.Code == filter.SourceStoreCode);
            }

            // The query is materialised first and mapped afterwards in memory. MapXpoToDto is
            // ordinary C# that runs its own queries for actions and receipts, so each order in a
            // long list adds several further round trips.
            List<OrderDto> orders = (await query.OrderBy(x => x.ModifyTime)
                .ToListAsync())
                .Select((x) =>
                {
                    // Map XPO da a DTO
                    return MapXpoToDto(x);
                }).ToList();

            return orders;
        }

        /// <summary>
        /// Turns one stored order into the full DTO graph used by both read methods. That graph
        /// holds header fields, a delivery address, the ordered rows with their discounts, and at
        /// most one payment from an OrderActions row. Fulfilments and refunds are rebuilt from the
        /// order's receipts with TransactionSign 1 and -1. CreateContactId and its CountryId are
        /// read without null checks, so an order with no contact throws here.
        /// </summary>
        private OrderDto MapXpoToDto(Orders orderXpo)
        {
            // Map XPO to DTO
            OrderDto orderDto = new OrderDto();

            orderDto.OrderId = orderXpo.OrderId;
            orderDto.OrderNumber = orderXpo.OrderNumber;
            orderDto.ExternalId = orderXpo.ExternalCode;
            orderDto.CreateStoreCode = orderXpo.CreateStoreId?.Code;
            orderDto.DeliveryStoreCode = orderXpo.DeliveryStoreId?.Code;
            // Every mapped order reports OrderType "ECM", whatever its stored OrderTypeId is.
            orderDto.OrderType = "ECM";
            orderDto.Barcode = orderXpo.Barcode;
            orderDto.GrossValueVatIncluded = orderXpo.GrossValueVatIncluded;
            orderDto.DiscountValue = orderXpo.DiscountValue;
            orderDto.NetValueVatIncluded = orderXpo.NetValueVatIncluded;
            orderDto.CurrencyCode = orderXpo.CurrencyId?.CurrencyId;
            // ClickAndCollect orders derive ActionType from SaleState: 1 gives "VLD", 2 gives
            // "SPE", and any other state gives "RVS". Orders with any other Name always give
            // "RVS". For example, Name "ClickAndCollect" with SaleState 2 maps to "SPE".
            orderDto.ActionType = orderXpo.Name == "ClickAndCollect" ? (int)orderXpo.SaleState == 1 ? "VLD" : (int)orderXpo.SaleState == 2 ? "SPE" : "RVS" : "RVS";
            orderDto.Notes = orderXpo.Notes;
            orderDto.SaleState = (int)orderXpo.SaleState;
            orderDto.InvoiceContactCode = orderXpo.CreateContactId.ExternalCode;
            orderDto.InvoiceContactEmail = orderXpo.CreateContactId.Email;
            orderDto.InvoiceContactId = orderXpo.CreateContactId.ContactId;
            orderDto.CreateTime = orderXpo.CreateTime;
            orderDto.ModifyTime = orderXpo.ModifyTime;
            orderDto.OrderDetailsDto = new List<OrderDetailDTO>();

            Contacts c = orderXpo.CreateContactId;
            AlternativeAddresses alternativeAddresses = orderXpo.AlternativeAddressId;

            // Aggiungiamo DeliveryAddress
            if (alternativeAddresses != null)
            {
                // When the order has its own delivery address, that record fills the DTO,
                // including its key as DeliveryAddressId. Its CountryId is dereferenced, so the
                // address must have a country.
                orderDto.DeliveryAddressDto = new DeliveryAddressDTO
                {
                    DeliveryAddressId = orderXpo.AlternativeAddressId.AlternativeAddressId,
                    ExternalId = alternativeAddresses.Code,
                    ContactEmail = alternativeAddresses.Email,
                    Name = alternativeAddresses.Name,
                    DeliveryStoreCode = orderXpo.DeliveryStoreId?.Code,
                    PostalCode = alternativeAddresses.PostalCode,
                    CountryCode = alternativeAddresses.CountryId.CodeISO2,
                    RegionCode = alternativeAddresses.RegionCode,
                    City = alternativeAddresses.City,
                    StreetName = alternativeAddresses.StreetName,
                    StreetNumber = alternativeAddresses.StreetNumber,
                    ApartmentNumber = alternativeAddresses.ApartmentNumber,
                    Phone = alternativeAddresses.Tel,
                };
            }
            else // Altrimenti prendiamo quello del contatto!
            {
                // Without an alternative address, the invoice contact fills the address. Name
                // joins FirstName and LastName with a space, Phone comes from Mobile, and
                // DeliveryAddressId keeps its default value.
                orderDto.DeliveryAddressDto = new DeliveryAddressDTO
                {
                    ExternalId = c.ExternalCode,
                    ContactEmail = c.Email,
                    Name = c.FirstName + " " + c.LastName,
                    DeliveryStoreCode = orderXpo.DeliveryStoreId?.Code,
                    PostalCode = c.PostalCode,
                    CountryCode = c.CountryId.CodeISO2,
                    RegionCode = c.RegionCode,
                    City = c.City,
                    StreetName = c.StreetName,
                    StreetNumber = c.StreetNumber,
                    ApartmentNumber = c.ApartmentNumber,
                    Phone = c.Mobile,
                };
            }

            // Map OrderDetails and OrderDetailDiscounts
            foreach (var orderDetailXpo in orderXpo.OrderDetailsCollection)
            {
                // Each stored row is copied with its nullable amounts forced through .Value or a
                // decimal cast. A row whose gross unit value, net value, row number, discount or
                // VAT rate is null therefore throws InvalidOperationException here. VatValue
                // multiplies the stored rate directly, because SaveOrderDtoAsOrder stores it as a
                // fraction: 0.22 on a net row of 100.00 gives 22.00.
                OrderDetailDTO orderDetailDto = new OrderDetailDTO
                {
                    Barcode = orderDetailXpo.Barcode,
                    GrossUnitValueVatIncluded = orderDetailXpo.GrossUnitValueVatIncluded!.Value,
                    NetRowValueVatIncluded = orderDetailXpo.NetRowValueVatIncluded!.Value,
                    HasGiftCard = orderDetailXpo.RowType == "GFT",
                    RowNumber = orderDetailXpo.OrderDetailRowNumber!.Value,
                    Notes = orderDetailXpo.Notes,
                    ProductCode = orderDetailXpo.StyleId.ProductId.Code,
                    ProductName = orderDetailXpo.StyleId.ProductId.Name,
                    Quantity = orderDetailXpo.OrderedQuantity,
                    StyleId = orderDetailXpo.StyleId.StyleId,
                    StyleCode = orderDetailXpo.StyleId.Code,
                    RowDiscountValue = (decimal)orderDetailXpo.DiscountValue!,
                    RowType = orderDetailXpo.RowType,
                    VatCode = orderDetailXpo.VatId?.Code,
                    VatRate = (decimal)orderDetailXpo.VatRate!,
                    VatValue = (decimal)orderDetailXpo.VatRate! * (decimal)orderDetailXpo.NetRowValueVatIncluded!,
                };

                orderDetailDto.OrderDetailDiscounts = new List<OrderDetailDiscountsDTO>();

                foreach (var orderDetailDiscounts in orderDetailXpo.OrderDetailDiscountsCollection)
                {
                    // Discount lines keep only their value and cause code; a line without a cause
                    // gets a null DiscountCauseCode.
                    OrderDetailDiscountsDTO od = new OrderDetailDiscountsDTO()
                    {
                        DiscountValue = orderDetailDiscounts.DiscountValue,
                        DiscountCauseCode = orderDetailDiscounts.DiscountCauseId?.Code,
                    };

                    orderDetailDto.OrderDetailDiscounts.Add(od);
                }
                orderDto.OrderDetailsDto.Add(orderDetailDto);
            }

            // Takes the first OrderActions row the query returns, with no ordering applied, so at
            // most one payment is reported even when the order has several actions. That action's
            // Amount must be non-null, or the cast below throws.
            OrderActions movements = unitOfWork.Query<OrderActions>().Where(x => x.OrderId.OrderId == orderXpo.OrderId).FirstOrDefault();

            if (movements != null)
            {
                //su IPOS non si trova il paymentType dell'ordine ma questa tabella restituisce le stesse colonne richieste
                PaymentDTO payment = new PaymentDTO()
                {
                    Amount = (decimal)movements.Amount!,
                    PaymentTypeCode = movements.PaymentTypeCode,
                };

                orderDto.OrderPaymentsDto.Add(payment);
            }

            orderDto.FulfillmentsDto = new List<FulfillmentDto>();

            // Receipts with TransactionSign 1 become fulfilments. Their Notes hold the fulfilment
            // id that SaveOrderDtoAsReceipt stored, so an id written by CreateUpdateAsync reads
            // back unchanged. Receipts are matched by the order's key in their OrderId column.
            var entrancesForOrders = unitOfWork.Query<Receipts>().Where(x => x.OrderId == orderXpo.OrderId && x.TransactionSign == 1).ToList();

            foreach (var entrance in entrancesForOrders)
            {
                FulfillmentDto fulfillmentDto = new FulfillmentDto
                {
                    CreateTime = entrance.CreateTime,
                    FulfillmentId = entrance.Notes.ToString(),
                    FulfillementOrderDetails = new List<OrderDetailDTO>(),
                };

                // Only movements with a positive quantity count as fulfilled rows; zero or
                // negative quantities on the same receipt are not listed.
                var modifyMovementsOrderDetails = entrance.MovementsCollection.Where(x => x.Quantity > 0).ToList();

                foreach (var mvOrderDetail in modifyMovementsOrderDetails)
                {
                    // Movements store the VAT rate as a percentage, while the DTO uses a fraction.
                    // A stored 22 becomes 0.22, and with a net row of 50.00 VatValue is 0.22 ×
                    // 50.00 = 11.00. SaveSalesMovement does the reverse by multiplying by 100.
                    OrderDetailDTO orderDetailDto = new OrderDetailDTO
                    {
                        Barcode = mvOrderDetail.Barcode,
                        GrossUnitValueVatIncluded = mvOrderDetail.GrossUnitValueVatIncluded,
                        NetRowValueVatIncluded = mvOrderDetail.NetRowValueVatIncluded,
                        RowNumber = mvOrderDetail.ReceiptRowIndex,
                        Notes = mvOrderDetail.Notes,
                        ProductCode = mvOrderDetail.StyleId.ProductId.Code,
                        ProductName = mvOrderDetail.StyleId.ProductId.Name,
                        Quantity = mvOrderDetail.Quantity,
                        StyleId = mvOrderDetail.StyleId.StyleId,
                        StyleCode = mvOrderDetail.StyleId.Code,
                        RowDiscountValue = mvOrderDetail.RowDiscountValue,
                        VatCode = mvOrderDetail.VatId.Code,
                        VatRate = (decimal)mvOrderDetail.VatRate / 100,
                        VatValue = (decimal)mvOrderDetail.VatRate / 100 * mvOrderDetail.NetRowValueVatIncluded,
                        OrderDetailDiscounts = new List<OrderDetailDiscountsDTO>(),
                    };

                    fulfillmentDto.FulfillementOrderDetails.Add(orderDetailDto);

                    foreach (var discounti in mvOrderDetail.MovementDiscountsCollection)
                    {
                        OrderDetailDiscountsDTO orderDetailDiscounts = new OrderDetailDiscountsDTO
                        {
                            DiscountValue = discounti.DiscountValue,
                            DiscountCauseCode = discounti.DiscountCauseId.Code,
                        };

                        orderDetailDto.OrderDetailDiscounts.Add(orderDetailDiscounts);
                    }
                }
                orderDto.FulfillmentsDto.Add(fulfillmentDto);
            }

            orderDto.RefundsDto = new List<RefundsDTO>();
            // Refunds mirror the fulfilment block, using TransactionSign -1 and only movements
            // with a negative quantity. Refund rows therefore come back with the negative
            // quantities that SaveOrderDtoAsReceipt wrote for them.
            var refundsForOrders = unitOfWork.Query<Receipts>().Where(x => x.OrderId == orderXpo.OrderId && x.TransactionSign == -1).ToList();
            foreach (var entrance in refundsForOrders)
            {
                RefundsDTO refundsDto = new RefundsDTO
                {
                    CreateTime = entrance.CreateTime,
                    RefundId = entrance.Notes,
                    RefundOrderDetails = new List<OrderDetailDTO>(),
                };

                var modifyMovementsOrderDetails = entrance.MovementsCollection.Where(x => x.Quantity < 0).ToList();

                foreach (var mvOrderDetail in modifyMovementsOrderDetails)
                {
                    OrderDetailDTO orderDetailDto = new OrderDetailDTO
                    {
                        Barcode = mvOrderDetail.Barcode,
                        GrossUnitValueVatIncluded = mvOrderDetail.GrossUnitValueVatIncluded,
                        NetRowValueVatIncluded = mvOrderDetail.NetRowValueVatIncluded,
                        RowNumber = mvOrderDetail.ReceiptRowIndex,
                        Notes = mvOrderDetail.Notes,
                        ProductCode = mvOrderDetail.StyleId.ProductId.Code,
                        ProductName = mvOrderDetail.StyleId.ProductId.Name,
                        Quantity = mvOrderDetail.Quantity,
                        StyleId = mvOrderDetail.StyleId.StyleId,
                        StyleCode = mvOrderDetail.StyleId.Code,
                        RowDiscountValue = mvOrderDetail.RowDiscountValue,
                        VatCode = mvOrderDetail.VatId.Code,
                        VatRate = (decimal)mvOrderDetail.VatRate / 100,
                        VatValue = (decimal)mvOrderDetail.VatRate / 100 * mvOrderDetail.NetRowValueVatIncluded,
                        OrderDetailDiscounts = new List<OrderDetailDiscountsDTO>(),
                    };

                    refundsDto.RefundOrderDetails.Add(orderDetailDto);

                    foreach (var discounti in mvOrderDetail.MovementDiscountsCollection)
                    {
                        OrderDetailDiscountsDTO orderDetailDiscounts = new OrderDetailDiscountsDTO
                        {
                            DiscountValue = discounti.DiscountValue,
                            DiscountCauseCode = discounti.DiscountCauseId.Code,
                        };

                        orderDetailDto.OrderDetailDiscounts.Add(orderDetailDiscounts);
                    }
                }
                orderDto.RefundsDto.Add(refundsDto);
            }

            return orderDto;
        }

        #endregion CRU SERVICE METHODS

        #region CreateUpdateService IMPLEMENTATION - INTERFACE

        /// <summary>
        /// Metodo asincrono per la creazione o l'aggiornamento di un ordine.
        /// </summary>
        /// <param name="orderDto"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="AppException"></exception>
        public async Task<OrderDto> CreateUpdateAsync(OrderDto orderDto)
        {
            // Runs in two phases. First it validates the DTO and resolves every referenced record,
            // throwing (mostly AppException with a code) on the first problem without writing
            // anything. Then it creates or updates the order, writes receipts and reservation
            // movements, and commits everything staged with one CommitChangesAsync at the end.
            // Defaults are written into the passed DTO (ActionType, DeliveryStoreCode,
            // CurrencyCode, OrderId, SaleState), and that DTO, or the one SaveOrderDtoAsOrder
            // returns, is the result.
            if (orderDto == null)
            {
                throw new ArgumentException($"{nameof(OrderDto)} cannot be null");
            }

            // 1) Required field checks
            if (orderDto.OrderNumber == 0)
            {
                // An OrderNumber of 0 counts as missing. Together with the create store, this
                // number later identifies an existing order at the lookup before writing.
                throw new AppException("ERR_ORD_NUMBER_MANDATORY", $"Orders.{nameof(OrderDto.OrderNumber)} is mandatory!");
            }

            if (orderDto.CreateStoreCode == null)
            {
                throw new AppException("ERR_ORD_CODE_MANDATORY", $"Orders.{nameof(OrderDto.CreateStoreCode)} is mandatory");
            }

            // 2) Source store check
            ZalleVel.MELRATRA.Stores createStoreXpo = storesXpo.FirstOrDefault(x => x.Code == orderDto.CreateStoreCode) ?? throw new AppException("ERR_ORD_STORECODE_NOTFOUND", $"Orders.{nameof(OrderDto.CreateStoreCode)} {orderDto.CreateStoreCode} not found in IPOS!");
            // An empty ActionType defaults to "RVS". The value decides below which payment-type
            // table validates the payment, and which action SaveOrderDtoAsOrder records.
            if (string.IsNullOrEmpty(orderDto.ActionType))
            {
                orderDto.ActionType = "RVS";
            }

            if (Convert.ToInt32(orderDto.OrderNumber) == 0)
            {
                throw new AppException("ERR_ORD_ORDNUMBER_INVALID", "Orders.OrderNumber is invalid");
            }

            // 3) Destination store check
            if (orderDto.DeliveryStoreCode == null)
            {
                // A missing delivery store defaults to the create store, so the lookup below then
                // finds the same store. The delivery address is checked separately.
                orderDto.DeliveryStoreCode = orderDto.CreateStoreCode;
            }

            ZalleVel.MELRATRA.Stores deliveryStoreXpo = storesXpo.FirstOrDefault(x => x.Code == orderDto.DeliveryStoreCode) ?? throw new AppException("ERR_ORD_DEL_STORECODE_MANDATORY", $"Orders.{nameof(OrderDto.DeliveryStoreCode)} {orderDto.DeliveryStoreCode} not found in IPOS!");

            // The order type is looked up but not required. An unknown or empty code leaves
            // orderTypeXpo null, and a new order is then stored without an order type.
            ZalleVel.MELRATRA.OrderTypes orderTypeXpo = await unitOfWork.Query<ZalleVel.MELRATRA.OrderTypes>()
                .FirstOrDefaultAsync(x => x.Code == orderDto.OrderType);

            // 4) Invoice contact check from store
            ZalleVel.MELRATRA.Contacts? contactXpo = null;
            // The invoice contact is resolved by the first identifier present, in the order Id,
            // Email, external code; once an earlier one is set, the later ones are ignored. An
            // InvoiceContactId whose text does not parse as a Guid leaves contactXpo null, which
            // shows up as the not-found error below rather than a format error.
            if (orderDto.InvoiceContactId != null)
            {
                Guid contactId = Guid.Empty;

                if (Guid.TryParse(orderDto.InvoiceContactId.ToString(), out contactId))
                {
                    contactXpo = await unitOfWork.Query<ZalleVel.MELRATRA.Contacts>()
                   .FirstOrDefaultAsync(x => x.ContactId == contactId);
                }
            }
            else if (!string.IsNullOrEmpty(orderDto.InvoiceContactEmail))
            {
                contactXpo = await unitOfWork.Query<ZalleVel.MELRATRA.Contacts>()
                .FirstOrDefaultAsync(x => x.Email == orderDto.InvoiceContactEmail);
            }
            else if (!string.IsNullOrEmpty(orderDto.InvoiceContactCode))
            {
                contactXpo = await unitOfWork.Query<ZalleVel.MELRATRA.Contacts>()
               .FirstOrDefaultAsync(x => x.ExternalCode == orderDto.InvoiceContactCode);
            }
            else
            {
                throw new AppException("ERR_ORD_INVOICECONTACT_REQUIRED", $"Invoice Contact is required. Set ONE of the fields InvoiceContactId or InvoiceContactEmail or InvoiceContactExternalId");
            }

            if (contactXpo == null)
            {
                // The message shows the identifier that was used: the Id if set, else the email if
                // non-empty, else the external code.
                throw new AppException("ERR_ORD_INVOICECONTACT_NOTFOUND", $"Orders.InvoiceContactExternalId '{orderDto.InvoiceContactId?.ToString() ?? (string.IsNullOrEmpty(orderDto.InvoiceContactEmail) ? orderDto.InvoiceContactCode : orderDto.InvoiceContactEmail)}' not found in IPOS!");
            }

            // 6) Delivery Address checks
            ZalleVel.MELRATRA.Countries? deliveryCountryXpo = null;
            // The delivery address is optional, but once sent, every field checked here is
            // mandatory. The country must also exist under its two-letter ISO code, and the
            // Countries record found is later attached to the saved address.
            if (orderDto.DeliveryAddressDto != null)
            {
                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.StreetName))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_STREETNAME_MANDATORY", $"{nameof(DeliveryAddressDTO)}.StreetName is mandatory!");
                }

                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.StreetNumber))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_STREETNUMBER_MANDATORY", $"{nameof(DeliveryAddressDTO)}.StreetNumber is mandatory!");
                }

                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.PostalCode))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_POSTALCODE_MANDATORY", $"{nameof(DeliveryAddressDTO)}.PostalCode is mandatory!");
                }

                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.City))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_CITY_MANDATORY", $"{nameof(DeliveryAddressDTO)}.City is mandatory!");
                }

                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.RegionCode))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_REGIONCODE_MANDATORY", $"{nameof(DeliveryAddressDTO)}.RegionCode is mandatory!");
                }

                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.CountryCode))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_COUNTRY_MANDATORY", $"{nameof(DeliveryAddressDTO)}.CountryCode is mandatory!");
                }

                deliveryCountryXpo = await unitOfWork.Query<ZalleVel.MELRATRA.Countries>().FirstOrDefaultAsync(x => x.CodeISO2 == orderDto.DeliveryAddressDto.CountryCode);
                if (deliveryCountryXpo == null)
                {
                    throw new AppException("ERR_DELIVERYADDRESS_COUNTRY_NOTFOUND ", $"DeliveryAddress.Country '{orderDto.DeliveryAddressDto.CountryCode}' not found in IPOS");
                }

                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.Phone))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_PHONE_MANDATORY", "DeliveryAddress.Phone is mandatory!");
                }

                if (string.IsNullOrEmpty(orderDto.DeliveryAddressDto.ContactEmail))
                {
                    throw new AppException("ERR_DELIVERYADDRESS_EMAIL_MANDATORY", "DeliveryAddress.Email is mandatory!");
                }
            }

            // 7) Rows and Values checks
            if (orderDto.GrossValueVatIncluded is 0.0M)
            {
                throw new AppException("ERR_ORD_GROSSVALUE_INVALIDVALUE", $"Orders.{nameof(OrderDto.GrossValueVatIncluded)} cannot be 0!");
            }

            decimal calculatedGrossValueVatIncluded = 0.00M;

            foreach (var orderDetailDto in orderDto.OrderDetailsDto)
            {
                calculatedGrossValueVatIncluded += orderDetailDto.NetRowValueVatIncluded;
            }

            // A given CurrencyCode must exist when compared with surrounding spaces trimmed. An
            // empty code becomes "EUR" without any check that it exists.
            if (!string.IsNullOrEmpty(orderDto.CurrencyCode))
            {
                var curr = await unitOfWork.Query<ZalleVel.MELRATRA.Currencies>()
                .FirstOrDefaultAsync(x => x.CurrencyId == orderDto.CurrencyCode.Trim());
                if (curr == null)
                {
                    throw new AppException("ERR_ORD_CURRENCYCODE_NOTFOUND", $"Orders.CurrencyCode: '{orderDto.CurrencyCode}' not found in IPOS");
                }
            }
            else
            {
                orderDto.CurrencyCode = "EUR";
            }
            // 8) Payment checks
            if (orderDto.OrderPaymentsDto != null && orderDto.OrderPaymentsDto.Count > 1)
            {
                throw new AppException("ERR_MAX_ONE_PAYMENT_ALLOWED", $"Orders.OrderPayments can't contain more than one Payment!");
            }

            // ActionType decides which table validates the payment code: "RVS" uses
            // PosPaymentTypes, "RFA" uses PaymentTypes, and any other action type skips the code
            // check.
            if (orderDto.OrderPaymentsDto != null && orderDto.ActionType == "RVS")
            {
                if (await unitOfWork.Query<ZalleVel.MELRATRA.PosPaymentTypes>().FirstOrDefaultAsync(x => x.Code == orderDto.OrderPaymentsDto[0].PaymentTypeCode) is null)
                {
                    throw new AppException("ERR_ORD_CODE_MANDATORY", $"Payment code: '{orderDto.OrderPaymentsDto[0].PaymentTypeCode}' not found!");
                }
            }
            else if (orderDto.OrderPaymentsDto != null && orderDto.ActionType == "RFA")
            {
                if (await unitOfWork.Query<ZalleVel.MELRATRA.PaymentTypes>().FirstOrDefaultAsync(x => x.Code == orderDto.OrderPaymentsDto[0].PaymentTypeCode) is null)
                {
                    throw new AppException("ERR_PAYMENT_CODE_NOTFOUND", $"Payment code: '{orderDto.OrderPaymentsDto[0].PaymentTypeCode}' not found!");
                }
            }

            if (orderDto.OrderPaymentsDto != null)
            {
                decimal totalPaymentsValue = 0.00M;

                foreach (var payment in orderDto.OrderPaymentsDto)
                {
                    totalPaymentsValue += payment.Amount;
                }

                // The payment total must equal NetValueVatIncluded exactly, with no rounding
                // tolerance: 49.90 paid against a net of 49.90 passes, and 49.89 fails. An empty
                // payment list sums to 0, so it passes only for a net value of 0.
                if (totalPaymentsValue != orderDto.NetValueVatIncluded)
                {
                    throw new AppException("ERR_PAYMENTS_VALUE_NOTVALID", $"Orders.OrderPayments value must be equal with the value of the order!");
                }
            }

            // Row-level checks run on the rows of each fulfilment and refund, with VAT rates
            // resolved against the create store's country. The OrderDetailsDto rows themselves are
            // not passed to CheckOrderDetails.
            if (orderDto.FulfillmentsDto != null)
            {
                foreach (var fullfilment in orderDto.FulfillmentsDto)
                {
                    CheckOrderDetails(fullfilment.FulfillementOrderDetails, createStoreXpo);
                }
            }

            if (orderDto.RefundsDto != null)
            {
                foreach (var refund in orderDto.RefundsDto)
                {
                    CheckOrderDetails(refund.RefundOrderDetails, createStoreXpo);
                }
            }

            //qua cominciano le query lato DB e inizia il processo di inserimento

            var order = await unitOfWork.Query<ZalleVel.MELRATRA.Orders>()
                .FirstOrDefaultAsync(x => x.OrderNumber == orderDto.OrderNumber && x.CreateStoreId.StoreId == createStoreXpo.StoreId);

            // An existing order is identified by OrderNumber plus create store. The user named
            // "Admin" becomes creator and cashier on everything written below.
            var adminUserXpo = await unitOfWork.Query<ZalleVel.MELRATRA.SecuritySystemUser>()
                           .FirstOrDefaultAsync(x => x.UserName == "Admin");

            var currencyXpo = await unitOfWork.Query<ZalleVel.MELRATRA.Currencies>()
                           .FirstOrDefaultAsync(x => x.CurrencyId == orderDto.CurrencyCode);

            // Both stores are fetched again by key through the unit of work. These instances are
            // the ones assigned to the new order, receipts and movements.
            createStoreXpo = unitOfWork.GetObjectByKey<Stores>(createStoreXpo.StoreId);
            deliveryStoreXpo = unitOfWork.GetObjectByKey<Stores>(deliveryStoreXpo.StoreId);

            // A new order is created in full. An existing ClickAndCollect order only gets its
            // state, a new action and approved quantities updated. Any other existing order is
            // left as stored, but its receipts and reservations are still processed below.
            if (order == null)
            {
                orderDto = await SaveOrderDtoAsOrder(orderDto, createStoreXpo, deliveryStoreXpo, orderTypeXpo, contactXpo, deliveryCountryXpo, adminUserXpo, currencyXpo);
            }
            else if (order.Name == "ClickAndCollect")
            {
                //Update order
                await UpdateOrderAsync(order, orderDto);
            }

            // For an existing order, the stored key replaces whatever OrderId came in, so the
            // receipts below point to that order. For a new order, SaveOrderDtoAsOrder has already
            // set the key.
            if (order != null)
            {
                orderDto.OrderId = order.OrderId;
            }

            // The order's reservation movements are removed first. When fulfilments or refunds are
            // sent, they are rebuilt at the end from the quantities still open, so repeated calls
            // for the same order do not stack reservations. The match relies on CreateTime and
            // OrderNumber being the same as when the reservations were written.
            DeleteMovementReservationForOrders(orderDto, createStoreXpo);

            if (orderDto.FulfillmentsDto != null)
            {
                foreach (var fulfillment in orderDto.FulfillmentsDto)
                {
                    // Each fulfilment becomes a sale receipt with sign 1. SaveOrderDtoAsReceipt
                    // skips a fulfilment whose id is already stored for this order and store, so
                    // resending it writes no second receipt.
                    SaveOrderDtoAsReceipt(orderDto, createStoreXpo, contactXpo, adminUserXpo, currencyXpo, 1, fulfillment.FulfillmentId, fulfillment.CreateTime, fulfillment.FulfillementOrderDetails);
                }

                // State 5 is set only on the DTO after the order has been staged, so the caller
                // sees it but the stored order does not get it.
                orderDto.SaleState = 5;
            }

            if (orderDto.RefundsDto != null)
            {
                foreach (var refund in orderDto.RefundsDto)
                {
                    // A refund receipt is written only if at least one of its rows matches a
                    // fulfilled row number, either in this request's fulfilments or in stored
                    // fulfilment movements. A refund with no such row is dropped without error.
                    if (refund.RefundOrderDetails.Any(rod => IsRowFulfilled(orderDto, createStoreXpo, rod)))
                    {
                        SaveOrderDtoAsReceipt(orderDto, createStoreXpo, contactXpo, adminUserXpo, currencyXpo, -1, refund.RefundId, refund.CreateTime, refund.RefundOrderDetails);
                    }
                }
            }

            // Reservations are rebuilt only when fulfilments or refunds were sent. If both lists
            // are null, the deletion above is not followed by any new reservation.
            if (orderDto.FulfillmentsDto != null || orderDto.RefundsDto != null)
            {
                SaveMovementsReservationForOrders(orderDto, currencyXpo, createStoreXpo);
            }

            // Esegui il commit delle modifiche
            await unitOfWork.CommitChangesAsync();

            return orderDto;
        }

        /// <summary>
        /// Decides whether a refund row refers to a fulfilled row, matching by RowNumber only. When
        /// the request carries a fulfilment list, even an empty one, only that list is consulted
        /// and fulfilments stored by earlier calls are not looked at.
        /// </summary>
        private bool IsRowFulfilled(OrderDto orderDto, Stores createStoreXpo, OrderDetailDTO refundRow)
        {
            if (orderDto.FulfillmentsDto != null)
            {
                return orderDto.FulfillmentsDto.Any(f => f.FulfillementOrderDetails.Any(fod => fod.RowNumber == refundRow.RowNumber));
            }

            // Without a fulfilment list, the fulfilment receipts already stored for the order are used.
            var rowNumber = refundRow.RowNumber;
            // Stored rows are found through their receipt: same create store, cash register 0,
            // fiscal number equal to OrderNumber, and sign 1. These are exactly the values
            // SaveOrderDtoAsReceipt writes for a fulfilment.
            return unitOfWork.Query<Movements>().Any(m => m.ReceiptId.StoreId == createStoreXpo && m.ReceiptId.CashRegister == 0 && m.ReceiptId.ReceiptFiscalNumber == orderDto.OrderNumber && m.ReceiptId.TransactionSign == 1 && m.ReceiptRowIndex == rowNumber);
        }

        /// <summary>
        /// Validates a list of rows and throws AppException on the first rule that fails; it writes
        /// nothing. For each row it checks the product reference by the first identifier present
        /// (StyleId, StyleCode, enabled Barcode, ProductCode, SizeCode, ColorCode), a nonzero gross
        /// unit value, the net row arithmetic, the VAT code or rate, and the discount lines. A row
        /// with none of these identifiers passes the reference check.
        /// </summary>
        public void CheckOrderDetails(List<OrderDetailDTO> orderDetailsDTO, ZalleVel.MELRATRA.Stores createStoreXpo)
        {
            foreach (var detailDto in orderDetailsDTO)
            {
                if (detailDto.StyleId != null)
                {
                    ZalleVel.MELRATRA.Styles? styleXpo = unitOfWork.GetObjectByKey<ZalleVel.MELRATRA.Styles>(detailDto.StyleId);
                    if (styleXpo == null)
                    {
                        throw new AppException("ERR_ORD_STYLEID_NOTFOUND", $"OrderDetails.StyleId: '{detailDto.StyleId}' not found in IPOS!");
                    }
                }
                else if (!string.IsNullOrEmpty(detailDto.StyleCode))
                {
                    ZalleVel.MELRATRA.Styles? styleXpo = unitOfWork.FindObject<ZalleVel.MELRATRA.Styles>(CriteriaOperator.Parse("Code= ?", detailDto.StyleCode));
                    if (styleXpo == null)
                    {
                        throw new AppException("ERR_ORD_STYLECODE_NOTFOUND", $"OrderDetails.StyleCode: '{detailDto.StyleCode}' not found in IPOS!");
                    }
                }
                else if (!string.IsNullOrEmpty(detailDto.Barcode))
                {
                    ZalleVel.MELRATRA.StyleBarcodes? styleBarCode = unitOfWork.FindObject<ZalleVel.MELRATRA.StyleBarcodes>(CriteriaOperator.Parse("Barcode = ? AND IsEnabled = 1", detailDto.Barcode));
                    if (styleBarCode == null)
                    {
                        throw new AppException("ERR_ORD_BARCODE_NOTFOUND", $"OrderDetails.Barcode: '{detailDto.Barcode}' not found in IPOS!");
                    }
                }
                else if (!string.IsNullOrEmpty(detailDto.ProductCode))
                {
                    ZalleVel.MELRATRA.Products? productXpo = unitOfWork.FindObject<ZalleVel.MELRATRA.Products>(CriteriaOperator.Parse("Code= ?", detailDto.ProductCode));
                    if (productXpo == null)
                    {
                        throw new AppException("ERR_ORD_PRODUCTCODE_NOTFOUND", $"OrderDetails.ProductCode: '{detailDto.ProductCode}' not found in IPOS!");
                    }
                }
                else if (!string.IsNullOrEmpty(detailDto.SizeCode))
                {
                    ZalleVel.MELRATRA.Sizes? sizeXpo = unitOfWork.FindObject<ZalleVel.MELRATRA.Sizes>(CriteriaOperator.Parse("Code=?", detailDto.SizeCode));
                    if (sizeXpo == null)
                    {
                        throw new AppException("ERR_ORD_SIZE_NOTFOUND", $"orderDetailDto.SizeCode : '{detailDto.SizeCode}' not found in IPOS!");
                    }
                }
                else if (!string.IsNullOrEmpty(detailDto.ColorCode))
                {
                    ZalleVel.MELRATRA.Sizes? sizeXpo = unitOfWork.FindObject<ZalleVel.MELRATRA.Sizes>(CriteriaOperator.Parse("Code=?", detailDto.ColorCode));
                    if (sizeXpo == null)
                    {
                        throw new AppException("ERR_ORD_SIZE_NOTFOUND", $"orderDetailDto.ColorCode : '{detailDto.ColorCode}' not found in IPOS!");
                    }
                }

                if (detailDto.GrossUnitValueVatIncluded is 0.0M)
                {
                    throw new AppException("ERR_ORD_GROSSVALUE_INVALIDVALUE", $"OrderDetail.{nameof(OrderDetailDTO.GrossUnitValueVatIncluded)} cannot be 0!");
                }

                // The net row must equal gross unit × quantity − row discount exactly. With 10.00
                // × 3 − 5.00 = 25.00, a NetRowValueVatIncluded of 25.00 passes and 24.99 fails. No
                // rounding is applied, so the values sent must already multiply out exactly.
                if ((detailDto.GrossUnitValueVatIncluded * detailDto.Quantity) - detailDto.RowDiscountValue != detailDto.NetRowValueVatIncluded)
                {
                    throw new AppException("ERR_ORD_CODE_MANDATORY", "OrderDetail.GrossUnitValueVatIncluded * OrderDetail.Quantity) - OrderDetail.RowDiscountValue must be equal with orderDetailDto.NetRowValueVatIncluded");
                }

                // With a VatCode, only the code's existence is checked, not the rate. Without one,
                // the rate, held as a fraction, is scaled to a percentage and must exist for the
                // create store company's country: 0.22 looks for Rate 22.
                if (!string.IsNullOrEmpty(detailDto.VatCode))
                {
                    ZalleVel.MELRATRA.CountryVats vatXpo = unitOfWork.FindObject<ZalleVel.MELRATRA.CountryVats>(CriteriaOperator.Parse("Code = ?", detailDto.VatCode)) ?? throw new AppException("ERR_ORD_VATCODE_NOTFOUND", $"OrderDetail.{nameof(detailDto.VatCode)}: '{detailDto.VatCode}' not found in IPOS in CountryVats");
                }
                else
                {
                    ZalleVel.MELRATRA.CountryVats vatXpo = unitOfWork.FindObject<ZalleVel.MELRATRA.CountryVats>(CriteriaOperator.Parse("Rate=? AND CountryId=?", detailDto.VatRate * 100, createStoreXpo.CompanyId.CountryId)) ?? throw new AppException("ERR_ORD_VATRATE_NOTFOUND", $"OrderDetail.VatRate: '{detailDto.VatRate * 100}' not found in IPOS in CountryVats");
                }

                // Discount lines must add up to RowDiscountValue only when both are present. A
                // zero row discount or an empty list skips the sum check. For example, lines of
                // 2.00 and 3.00 pass against a row discount of 5.00.
                if (detailDto.RowDiscountValue != 0 && detailDto.OrderDetailDiscounts?.Count > 0)
                {
                    decimal totalOrderDetailValue = 0;

                    foreach (var orderDetailDiscount in detailDto.OrderDetailDiscounts)
                    {
                        totalOrderDetailValue += orderDetailDiscount.DiscountValue;
                    }

                    if (totalOrderDetailValue != detailDto.RowDiscountValue)
                    {
                        throw new AppException("ERR_ORD_PRODUCTDISCOUNT_INVALIDVALUE", "OrderDetail.RowDiscountValue must be equal with sum(orderDetail.OrderDetailDiscounts");
                    }
                }

                // Every discount line needs a known cause code, checked even when the sum check
                // above was skipped.
                if (detailDto.OrderDetailDiscounts != null)
                {
                    foreach (OrderDetailDiscountsDTO discountsDTO in detailDto.OrderDetailDiscounts)
                    {
                        ZalleVel.MELRATRA.DiscountCauses disCause = unitOfWork.FindObject<ZalleVel.MELRATRA.DiscountCauses>(CriteriaOperator.Parse("Code=?", discountsDTO.DiscountCauseCode)) ?? throw new AppException("ERR_ORD_DISCOUNTCAUSE_NOTFOUND", $"detailDiscount.DiscountCauseCode: '{discountsDTO.DiscountCauseCode}' not found in IPOS!");
                    }
                }
            }
        }

        /// <summary>
        /// Updates an order already registered in the database with the received sale state, action and approved quantities.
        /// </summary>
        /// <param name="orderXpo"></param>
        /// <param name="orderDto"></param>
        /// <returns></returns>
        public async Task UpdateOrderAsync(ZalleVel.MELRATRA.Orders orderXpo, OrderDto orderDto)
        {
            // The incoming SaleState integer is cast straight to OrderSaleState. Every call
            // creates a new OrderActions row with ActionState 1, even when no row matches below.
            orderXpo.SaleState = (OrderSaleState)orderDto.SaleState;
            orderXpo.ModifyTime = DateTime.Now;
            var newOrderActionXpo = new OrderActions(orderXpo.Session)
            {
                OrderId = orderXpo,
                OrderActionId = Guid.NewGuid(),
                ActionType = orderDto.ActionType,
                ActionState = 1,
                CreateTime = DateTime.Now,
            };
            foreach (var odD in orderDto.OrderDetailsDto)
            {
                // Rows are matched by ProductCode, taking the first stored row with that code.
                // ApprovedQuantity is added to, not replaced: 2 already approved plus 1 sent gives
                // 3. DTO rows with no matching code are skipped, and an OrderActionDetails is
                // created only for matched rows.
                OrderDetails d = orderXpo.OrderDetailsCollection.FirstOrDefault(d => d.ProductCode == odD.ProductCode);
                if (d != null)
                {
                    d.ApprovedQuantity += odD.ApprovedQuantity;
                    d.ModifyTime = DateTime.Now;
                    //Create OrderActionDetail
                    OrderActionDetails actionDetails = new OrderActionDetails(orderXpo.Session)
                    {
                        OrderActionId = newOrderActionXpo,
                        OrderDetailId = d,
                    };
                }
            }
            // Save marks both objects for storing in the unit of work; they reach the database
            // with the caller's CommitChangesAsync.
            orderXpo.Save();
            newOrderActionXpo.Save();
        }

        /// <summary>
        /// Stages one receipt for a fulfilment (transactionSing 1) or a refund (-1), with one
        /// movement per DTO row, its discount lines and the receipt payments. The receipt is tied
        /// to the order through OrderId and to the create store with cash register 0. It carries
        /// fulfillmentId in Notes, which is how later calls and MapXpoToDto recognise it.
        /// </summary>
        public void SaveOrderDtoAsReceipt(OrderDto orderDto, Stores createStoreXpo, Contacts contactXpo, SecuritySystemUser adminUserXpo, Currencies currencyXpo, int transactionSing, string fulfillmentId, DateTime actionTime, List<OrderDetailDTO> orderDetailsDto)
        {
            const int kPointConversion = 12;

            // Controlla se esiste già un ricevuto per l'ordine con lo stesso numero e creato dallo stesso store
            if (unitOfWork.Query<ZalleVel.MELRATRA.Receipts>().Any(r => r.StoreId == createStoreXpo && r.CashRegister == 0 && r.ReceiptFiscalNumber == orderDto.OrderNumber && r.Notes == fulfillmentId))
            {
                return;
            }

            // ReceiptNumber is OrderNumber modulo 32767, while ReceiptFiscalNumber keeps the full
            // number: order 40000 gets ReceiptNumber 7233 and fiscal number 40000. TotalAmount
            // starts at 0 and is summed from the rows below.
            ZalleVel.MELRATRA.Receipts receiptXpo = new ZalleVel.MELRATRA.Receipts(unitOfWork)
            {
                ReceiptId = Guid.NewGuid(),
                StoreId = createStoreXpo,
                CashRegister = 0,
                ContactId = contactXpo,
                TransactionSign = transactionSing,
                OrderId = orderDto.OrderId,
                CreateTime = actionTime,
                Day = actionTime.Date,
                ReceiptNumber = orderDto.OrderNumber % 32767,
                ReceiptFiscalNumber = orderDto.OrderNumber,
                TotalAmount = 0,
                DiscountValue = orderDto.DiscountValue,
                CashierUserId = adminUserXpo,
                ReceiptType = 'E',
                ReceivedTime = DateTime.Now,
                Notes = fulfillmentId, // Mettiamo il detail number in corrispondenza con il ricevuto di uscita
            };

            foreach (OrderDetailDTO orderDetailsDTO in orderDetailsDto)
            {
                // TotalAmount is the plain sum of the rows' NetRowValueVatIncluded; no sign is
                // applied for refunds.
                receiptXpo.TotalAmount += orderDetailsDTO.NetRowValueVatIncluded;
            }

            // Controlla e assegna dati sul cliente
            FidelityCards? receiptFidelityCardXpo = null;
            // Only the contact's first fidelity card is used. Points are TotalAmount times 1, or
            // times 0.5 when DiscountValue / GrossValueVatIncluded exceeds kPointConversion, then
            // truncated by the int cast: 99.90 at the full rate gives 99 points. CreateUpdateAsync
            // rejects a zero gross value earlier, and a zero here would throw
            // DivideByZeroException.
            if (contactXpo.FidelityCardsCollection.Count > 0)
            {
                receiptFidelityCardXpo = contactXpo.FidelityCardsCollection[0];

                receiptXpo.FidelityCardId = receiptFidelityCardXpo.ContactId.ContactId;
                decimal pointConversion = 1.0M;
                if ((orderDto.DiscountValue / orderDto.GrossValueVatIncluded) > kPointConversion)
                {
                    pointConversion = 0.5M;
                }

                receiptXpo.GainedPoints = (int)(receiptXpo.TotalAmount * pointConversion);
                receiptXpo.UsedPoints = null;
            }

            // The Causes record with key 3 is the sale cause for every movement; refund movements
            // replace it below.
            ZalleVel.MELRATRA.Causes? billSaleCauseXpo = unitOfWork.GetObjectByKey<ZalleVel.MELRATRA.Causes>(3);

            // Carica le movimentazioni e costruisce la collection delle VAT
            foreach (OrderDetailDTO orderDetailDto in orderDetailsDto)
            {
                ZalleVel.MELRATRA.CountryVats countryVatXpo;
                // The VAT record is found by code, or by rate × 100 (0.22 becomes 22), and in both
                // cases only within the create store company's country.
                if (!string.IsNullOrEmpty(orderDetailDto.VatCode))
                {
                    countryVatXpo = unitOfWork.FindObject<ZalleVel.MELRATRA.CountryVats>(CriteriaOperator.Parse("Code=? AND CountryId=?", orderDetailDto.VatCode, createStoreXpo.CompanyId.CountryId));
                }
                else
                {
                    countryVatXpo = unitOfWork.FindObject<ZalleVel.MELRATRA.CountryVats>(CriteriaOperator.Parse("Rate=? AND CountryId=?", orderDetailDto.VatRate * 100, createStoreXpo.CompanyId.CountryId));
                }

                Movements movementsSaleXpo = SaveSalesMovement(currencyXpo, receiptXpo, receiptFidelityCardXpo, billSaleCauseXpo, countryVatXpo, orderDetailDto, orderDto.OrderNumber);

                // Refund movements switch to cause 11 and negate the DTO quantity: a refund row of
                // 2 becomes -2, which MapXpoToDto later reads back as a refund row.
                if (transactionSing < 0)
                {
                    Causes? causesXpo = unitOfWork.GetObjectByKey<ZalleVel.MELRATRA.Causes>(11); // HARDCODED CAUSAL "RESO Merce"

                    movementsSaleXpo.CauseId = causesXpo;
                    movementsSaleXpo.Quantity = -1 * orderDetailDto.Quantity;
                }

                receiptXpo.MovementsCollection.Add(movementsSaleXpo);

                // Each discount line becomes a MovementDiscounts linked to its movement through
                // MovementId, with the cause resolved by Code.
                if (orderDetailDto.OrderDetailDiscounts != null)
                {
                    foreach (OrderDetailDiscountsDTO orderDetailDiscounts in orderDetailDto.OrderDetailDiscounts)
                    {
                        MovementDiscounts movementDiscountsXpo = new MovementDiscounts(unitOfWork);
                        movementDiscountsXpo.MovementId = movementsSaleXpo;
                        movementDiscountsXpo.DiscountCauseId = unitOfWork.FindObject<DiscountCauses>(new BinaryOperator("Code", orderDetailDiscounts.DiscountCauseCode));

                        movementDiscountsXpo.DiscountValue = 0;

                        movementDiscountsXpo.DiscountValue = orderDetailDiscounts.DiscountValue;
                    }
                }
            }

            // Each DTO payment becomes a ReceiptPayments whose Amount is the receipt's
            // TotalAmount, not the payment's own amount. Since CreateUpdateAsync allows at most
            // one payment, each receipt gets at most one payment row. The Select is lazy and runs
            // once, when AddRange enumerates it.
            var orderPaymentsXpo = (orderDto.OrderPaymentsDto ?? new List<PaymentDTO>()).Select(op => new ReceiptPayments(unitOfWork)
            {
                ReceiptId = receiptXpo,
                ReceiptPaymentId = Guid.NewGuid(),
                PosPaymentTypeId = unitOfWork.FindObject<PosPaymentTypes>(new BinaryOperator("Code", op.PaymentTypeCode)),
                Amount = receiptXpo.TotalAmount,
            });

            receiptXpo.ReceiptPaymentsCollection.AddRange(orderPaymentsXpo);
        }

        /// <summary>
        /// Stages a new Orders object with its rows, discount lines, delivery address, gift-card
        /// vouchers and, unless ActionType is "VLD", a first OrderActions. It returns the same DTO
        /// with OrderId filled in, and with Barcode filled in for gift-card rows. Row VatRate
        /// values above 1 are also rewritten on the DTO as fractions.
        /// </summary>
        public async Task<OrderDto> SaveOrderDtoAsOrder(OrderDto orderDto, Stores createStoreXpo, Stores deliveryStoreXpo, OrderTypes orderTypeXpo, Contacts contactXpo, Countries deliveryCountryXpo, SecuritySystemUser adminUserXpo, Currencies currencyXpo)
        {
            VoucherService voucherService = new VoucherService(unitOfWork);

            // SaleState keeps 1 and 2 as sent and stores every other value as 4; for example, 3 or
            // 5 is stored as 4. ReceivedState is always 1, and ReceivedTime and CertifyTime both
            // take the current local time.
            Orders orderXPO = new Orders(unitOfWork)
            {
                OrderId = Guid.NewGuid(),
                OrderNumber = orderDto.OrderNumber,
                ExternalCode = orderDto.ExternalId,
                Barcode = orderDto.Barcode,
                CreateTime = orderDto.CreateTime,
                CreateContactId = contactXpo,
                CreateStoreId = createStoreXpo,
                DeliveryStoreId = deliveryStoreXpo,
                OrderTypeId = orderTypeXpo,
                GrossValueVatIncluded = orderDto.GrossValueVatIncluded,
                DiscountValue = orderDto.DiscountValue,
                NetValueVatIncluded = orderDto.NetValueVatIncluded,
                PosAllowAddProducts = orderDto.PosAllowAddProducts,
                PosAllowModifyContact = orderDto.PosAllowModifyContact,
                PosAllowApplyPromotions = orderDto.PosAllowApplyPromotions,
                PosAllowChangePrices = orderDto.PosAllowChangePrices,
                CreateUserId = adminUserXpo,
                ReceivedState = 1,
                ReceivedTime = DateTime.Now,
                CertifyTime = DateTime.Now,
                Notes = orderDto.Notes,
                TrackingNumber = orderDto.TrackingNumber,
                SaleState = orderDto.SaleState == 1 ? (OrderSaleState)1 : orderDto.SaleState == 2 ? (OrderSaleState)2 : (OrderSaleState)4,
                CurrencyId = currencyXpo,
                Name = orderDto.Name,
            };

            if (orderDto.DeliveryAddressDto != null)
            {
                // An existing delivery address is reused when its Code equals the DTO's
                // ExternalId, and its fields are overwritten with the incoming values. Otherwise a
                // new record is created with that code. Either way, the address is assigned to the
                // invoice contact.
                AlternativeAddresses alternativeAddressesXpo = await unitOfWork.Query<ZalleVel.MELRATRA.AlternativeAddresses>()
                           .FirstOrDefaultAsync(x => x.Code == orderDto.DeliveryAddressDto.ExternalId);

                if (alternativeAddressesXpo == null)
                {
                    alternativeAddressesXpo = new AlternativeAddresses(unitOfWork);
                    alternativeAddressesXpo.Code = orderDto.DeliveryAddressDto.ExternalId;
                }

                alternativeAddressesXpo.ApartmentNumber = orderDto.DeliveryAddressDto.ApartmentNumber;
                alternativeAddressesXpo.ContactId = contactXpo;
                alternativeAddressesXpo.CountryId = deliveryCountryXpo;
                alternativeAddressesXpo.City = orderDto.DeliveryAddressDto.City;
                alternativeAddressesXpo.Email = orderDto.DeliveryAddressDto.ContactEmail;
                alternativeAddressesXpo.Name = orderDto.DeliveryAddressDto.Name;
                alternativeAddressesXpo.PostalCode = orderDto.DeliveryAddressDto.PostalCode;
                alternativeAddressesXpo.RegionCode = orderDto.DeliveryAddressDto.RegionCode;
                alternativeAddressesXpo.StreetName = orderDto.DeliveryAddressDto.StreetName;
                alternativeAddressesXpo.StreetNumber = orderDto.DeliveryAddressDto.StreetNumber;
                alternativeAddressesXpo.Tel = orderDto.DeliveryAddressDto.Phone;

                orderXPO.AlternativeAddressId = alternativeAddressesXpo;
            }

            foreach (var orderDetailDto in orderDto.OrderDetailsDto)
            {
                // Ordered and delivered quantity both take the sent Quantity rounded to two
                // decimals. Barcode starts null and is set only for gift-card rows.
                OrderDetails orderdetailXpo = new OrderDetails(unitOfWork)
                {
                    OrderDetailId = Guid.NewGuid(),
                    OrderId = orderXPO,
                    OrderDetailRowNumber = orderDetailDto.RowNumber,
                    PrintType = "F",
                    OperationType = "V",
                    Barcode = null,
                    UnitOfMeasureName = "NR",
                    OrderedQuantity = Math.Round(orderDetailDto.Quantity, 2),
                    DeliveredQuantity = Math.Round(orderDetailDto.Quantity, 2),
                    ApprovedQuantity = Math.Round(orderDetailDto.ApprovedQuantity, 2),
                };

                // A row whose product reference resolves to no style stops the save with a plain
                // Exception. GetStyleFromOrderDetailsDTO follows the same lookup order as
                // CheckOrderDetails for StyleId, StyleCode, Barcode and ProductCode.
                ZalleVel.MELRATRA.Styles styleXpo = GetStyleFromOrderDetailsDTO(orderDetailDto) ?? throw new Exception($"Could not identify the exportData for the order detail with row number {orderDetailDto.RowNumber}");

                orderdetailXpo.RowType = orderDetailDto.HasGiftCard ? "GFT" : "OTH";
                if (orderdetailXpo.RowType == "GFT")
                {
                    List<String> barcodes = new List<string>();

                    // One voucher is created per whole unit of quantity, each worth the net row
                    // divided by quantity, rounded to two places: a net of 50.00 for quantity 2
                    // gives two vouchers of 25.00. A fractional quantity such as 1.5 gives one
                    // voucher, because the loop counts whole units only.
                    for (int quantity = 1; quantity <= orderDetailDto.Quantity; quantity++)
                    {
                        var voucher = await voucherService.CreateVoucher(Math.Round(orderDetailDto.NetRowValueVatIncluded / orderDetailDto.Quantity, 2), currencyXpo, contactXpo, createStoreXpo, 1);
                        barcodes.Add(voucher.VoucherCode);
                    }

                    var voucherCode = string.Join("|", barcodes);
                    orderdetailXpo.Barcode = voucherCode;

                    // A single voucher code is stored as it is. Several codes are joined with "|",
                    // so three vouchers give "A|B|C" on both the stored row and the DTO.
                    if (barcodes.Count == 1)
                    {
                        orderDetailDto.Barcode = barcodes[0];
                        orderdetailXpo.Barcode = barcodes[0];
                    }
                    else
                    {
                        orderDetailDto.Barcode = voucherCode;
                        orderdetailXpo.Barcode = voucherCode;
                    }
                }

                orderdetailXpo.StyleId = styleXpo;
                orderdetailXpo.ProductName = styleXpo.ProductId.Name;
                orderdetailXpo.ProductCode = styleXpo.ProductId.Code;
                orderdetailXpo.GrossUnitValueVatIncluded = Math.Round(orderDetailDto.GrossUnitValueVatIncluded, 2);
                orderdetailXpo.DiscountValue = Math.Round(orderDetailDto.RowDiscountValue, 2);
                orderdetailXpo.NetRowValueVatIncluded = Math.Round(orderDetailDto.NetRowValueVatIncluded, 2);

                // The VAT record is looked up by code alone; a missing or unknown code leaves
                // VatId unset without error.
                ZalleVel.MELRATRA.CountryVats vat = await unitOfWork.Query<ZalleVel.MELRATRA.CountryVats>()
                    .FirstOrDefaultAsync(x => x.Code == orderDetailDto.VatCode);

                if (vat != null)
                {
                    orderdetailXpo.VatId = vat.VatId;
                }

                // Rates above 1 are treated as percentages and converted: 22 becomes 0.22, while
                // 0.22 stays as sent. The converted value is also written back onto the DTO row.
                if (orderDetailDto.VatRate > 1)
                {
                    orderDetailDto.VatRate = orderDetailDto.VatRate / 100;
                }

                orderdetailXpo.VatRate = orderDetailDto.VatRate;
                orderdetailXpo.VatValue = Math.Round(orderDetailDto.VatValue, 2);

                // Row state follows the order. For ClickAndCollect, SaleState 1 gives Verified and
                // 2 gives Reserved; every other case, including every other order name, gives
                // Waiting.
                if (orderDto.Name == "ClickAndCollect" && orderDto.SaleState == 1)
                {
                    orderdetailXpo.SaleState = DetailSaleState.Verified;
                }
                else if (orderDto.Name == "ClickAndCollect" && orderDto.SaleState == 2)
                {
                    orderdetailXpo.SaleState = DetailSaleState.Reserved;
                }
                else
                {
                    orderdetailXpo.SaleState = DetailSaleState.Waiting;
                }
                orderdetailXpo.Notes = orderDetailDto.Notes;

                // Discount lines are stored with type "MA" and a value rounded to two decimals.
                // The cause is looked up by code and stays null when no cause matches.
                if (orderDetailDto.OrderDetailDiscounts != null)
                {
                    foreach (var detailDiscountsDTO in orderDetailDto.OrderDetailDiscounts)
                    {
                        OrderDetailDiscounts newDetailDiscountXpo = new OrderDetailDiscounts(unitOfWork);

                        newDetailDiscountXpo.OrderDiscountId = Guid.NewGuid();
                        newDetailDiscountXpo.OrderDetailId = orderdetailXpo;
                        newDetailDiscountXpo.DiscountType = "MA";
                        newDetailDiscountXpo.DiscountValue = Math.Round(detailDiscountsDTO.DiscountValue, 2);

                        DiscountCauses? dCause = await unitOfWork.Query<ZalleVel.MELRATRA.DiscountCauses>().FirstOrDefaultAsync(x => x.Code == detailDiscountsDTO.DiscountCauseCode);

                        newDetailDiscountXpo.DiscountCauseId = dCause;

                        orderdetailXpo.OrderDetailDiscountsCollection.Add(newDetailDiscountXpo);
                    }
                }

                orderXPO.OrderDetailsCollection.Add(orderdetailXpo);
            }

            // No action is recorded for "VLD". Otherwise ActionType keeps "SPE" or "RVS", and any
            // other value becomes "RFA". The action starts at ActionIndex 1 with ActionState 0,
            // Amount equal to the order's net value, and one OrderActionDetails per row.
            if (orderDto.ActionType != "VLD")
            {
                OrderActions newOrderActionXpo = new OrderActions(unitOfWork)
                {
                    OrderActionId = Guid.NewGuid(),
                    OrderId = orderXPO,
                    ActionIndex = 1,
                    ActionIndexRowNumber = 1,
                    ActionType = orderDto.ActionType == "SPE" ? "SPE" : orderDto.ActionType == "RVS" ? "RVS" : "RFA",
                    CreateTime = orderDto.CreateTime,
                    ModifyTime = orderDto.ModifyTime,
                    VoucherValue = 0,
                    ActionState = 0,
                    Amount = orderDto.NetValueVatIncluded,
                };

                var securitySystemUserXpo = await unitOfWork.Query<ZalleVel.MELRATRA.SecuritySystemUser>()
                           .FirstOrDefaultAsync(x => x.UserName == "Admin");
                newOrderActionXpo.CreateUserId = securitySystemUserXpo;

                foreach (var orderDetail in orderXPO.OrderDetailsCollection)
                {
                    OrderActionDetails actionDetailsXpo = new OrderActionDetails(unitOfWork)
                    {
                        OrderActionDetailId = Guid.NewGuid(),
                        OrderActionId = newOrderActionXpo,
                        OrderDetailId = orderDetail,
                    };

                    newOrderActionXpo.OrderActionDetailsCollection.Add(actionDetailsXpo);

                    orderDetail.ActionIndex = newOrderActionXpo.ActionIndex;
                }

                // The first payment's code is copied to the action and looked up in PaymentTypes
                // for the order's PaymentTypeId. That link stays null for a code found only in
                // PosPaymentTypes.
                if (orderDto.OrderPaymentsDto != null && orderDto.OrderPaymentsDto.Count > 0)
                {
                    newOrderActionXpo.PaymentTypeCode = orderDto.OrderPaymentsDto[0].PaymentTypeCode;

                    Orders order = orderXPO;
                    PaymentTypes paymentType = await unitOfWork.Query<PaymentTypes>()
                            .FirstOrDefaultAsync(x => x.Code == orderDto.OrderPaymentsDto[0].PaymentTypeCode);

                    //Effettua l'assegnazione
                    order.PaymentTypeId = paymentType;
                }

                orderXPO.OrderActionsCollection.Add(newOrderActionXpo);
            }

            // LastActionIndex, and each row's ActionIndex and ActionIndexRowNumber, are set to 1
            // even when no action was created for "VLD".
            orderXPO.LastActionIndex = 1;

            foreach (var odDetail in orderXPO.OrderDetailsCollection)
            {
                odDetail.ActionIndex = 1;
                odDetail.ActionIndexRowNumber = 1;
            }

            orderDto.OrderId = orderXPO.OrderId;

            return orderDto;
        }

        /// <summary>
        /// Writes a reservation movement for each order row's open quantity. That is the ordered
        /// quantity minus the fulfilled quantity minus the absolute refunded quantity, each summed
        /// over this request's lists by RowNumber. Ordered 5, fulfilled 2 and refunded -1 leave 2
        /// reserved, while a result of zero or below writes nothing. Only rows sent in this request
        /// count, not receipts stored earlier.
        /// </summary>
        public void SaveMovementsReservationForOrders(OrderDto orderDto, Currencies currencyXpo, Stores storeXpo)
        {
            Causes causesXpo = unitOfWork.GetObjectByKey<Causes>(111);

            foreach (var orderDetailDto in orderDto.OrderDetailsDto)
            {
                decimal totalQtyInFulfillments = 0;
                decimal totalQtyInRefunds = 0;

                if (orderDto.FulfillmentsDto != null)
                {
                    foreach (var fulfillment in orderDto.FulfillmentsDto)
                    {
                        totalQtyInFulfillments += fulfillment.FulfillementOrderDetails
                        .Where(x => x.RowNumber == orderDetailDto.RowNumber)
                        .Sum(x => x.Quantity);
                    }
                }

                if (orderDto.RefundsDto != null)
                {
                    foreach (var refund in orderDto.RefundsDto)
                    {
                        totalQtyInRefunds += refund.RefundOrderDetails
                        .Where(x => x.RowNumber == orderDetailDto.RowNumber)
                        .Sum(x => Math.Abs(x.Quantity));
                    }
                }

                decimal reservationQty = orderDetailDto.Quantity - totalQtyInFulfillments - totalQtyInRefunds;

                if (reservationQty > 0)
                {
                    SaveReservationMovement(orderDetailDto, reservationQty, orderDto, storeXpo, currencyXpo);
                }
            }
        }

        /// <summary>
        /// Builds one receipt movement from a DTO row, copying store, cash register, time and
        /// cashier from the receipt. The caller adds it to the receipt and negates Quantity for
        /// refunds. NetUnitValue is the net row divided by quantity and rounded, so 25.00 over 3
        /// gives 8.33, and a quantity of 0 throws DivideByZeroException. VatRate goes back to a
        /// percentage, 0.22 becoming 22.
        /// </summary>
        public Movements SaveSalesMovement(Currencies currencyXpo, Receipts receiptXpo, FidelityCards? fidelityCardXpo, Causes saleCauseXpo, CountryVats countryVatXpo, OrderDetailDTO orderDetailsDTO, int orderNumber)
        {
            Movements movementsXpo = new Movements(unitOfWork)
            {
                MovementNumber = 0,
                StoreId = receiptXpo.StoreId,
                CashRegister = receiptXpo.CashRegister,
                Year = (short)receiptXpo.CreateTime.Year,
                MovementTime = receiptXpo.CreateTime,
                SystemTime = DateTime.Now,
                CauseId = saleCauseXpo,
                StyleId = GetStyleFromOrderDetailsDTO(orderDetailsDTO),
                Quantity = orderDetailsDTO.Quantity,
                CurrencyId = currencyXpo,
                CSO = 'C',
                RelatedClientId = receiptXpo.ContactId,
                FidelityCardId = fidelityCardXpo,
                GrossUnitValueVatIncluded = orderDetailsDTO.GrossUnitValueVatIncluded,
                NetUnitValueVatIncluded = Math.Round(orderDetailsDTO.NetRowValueVatIncluded / orderDetailsDTO.Quantity, 2),
                RowDiscountValue = orderDetailsDTO.RowDiscountValue,
                VatRate = Convert.ToSingle(orderDetailsDTO.VatRate * 100),
                VatId = countryVatXpo.VatId,
                CashierUserId = receiptXpo.CashierUserId,
                ReceiptId = receiptXpo,
                ReceiptNumber = orderNumber % 32767,
                ReceiptRowIndex = orderDetailsDTO.RowNumber,
                Barcode = orderDetailsDTO.Barcode,
            };

            return movementsXpo;
        }

        /// <summary>
        /// Stages a reservation movement with cause 111, the order's CreateTime, cash register 0,
        /// the given store, and the order number as Notes. These are exactly the values
        /// DeleteMovementReservationForOrders matches on, so a later call finds and replaces it.
        /// The date is used only for Year.
        /// </summary>
        public Movements SaveReservationMovement(OrderDetailDTO orderDetailDTO, decimal quantity, OrderDto orderDTO, Stores storeXpo, Currencies currencyXpo)
        {
            DateTime date = orderDTO.CreateTime.Date;

            Movements movementsXpo = new Movements(unitOfWork)
            {
                MovementNumber = 0,
                StoreId = storeXpo,
                CashRegister = 0,
                Year = (short)date.Year,
                MovementTime = orderDTO.CreateTime,
                SystemTime = DateTime.Now,
                CauseId = unitOfWork.GetObjectByKey<Causes>(111),
                StyleId = GetStyleFromOrderDetailsDTO(orderDetailDTO),
                Quantity = quantity,
                CurrencyId = currencyXpo,
                CSO = 'C',
                Notes = orderDTO.OrderNumber.ToString(),
            };

            return movementsXpo;
        }

        /// <summary>
        /// Resolves a row's style by the first reference present: StyleId by key, then StyleCode,
        /// then an enabled Barcode, then ProductCode. For a product code, it takes a style of that
        /// product, or, when both ColorCode and SizeCode are given, the style with that product,
        /// size and color. It returns null when the chosen lookup finds nothing or no reference is
        /// set.
        /// </summary>
        public Styles? GetStyleFromOrderDetailsDTO(OrderDetailDTO orderDetailDto)
        {
            Styles? styleXpo = null;
            if (orderDetailDto.StyleId != null)
            {
                styleXpo = unitOfWork.GetObjectByKey<Styles>(orderDetailDto.StyleId);
            }
            //inserito il 7/07/2023
            else if (orderDetailDto.StyleCode != null)
            {
                styleXpo = unitOfWork.FindObject<Styles>(CriteriaOperator.Parse("Code = ?", orderDetailDto.StyleCode));
            }
            //inserito il 2/08/2023
            else if (orderDetailDto.Barcode != null)
            {
                var barcodeXpo = unitOfWork.FindObject<StyleBarcodes>(CriteriaOperator.Parse("Barcode = ? AND IsEnabled = true", orderDetailDto.Barcode));
                if (barcodeXpo != null)
                {
                    styleXpo = barcodeXpo.StyleId;
                }
            }
            //inserito il 1/08/2023
            else if (orderDetailDto.ProductCode != null)
            {
                var product = unitOfWork.FindObject<Products>(CriteriaOperator.Parse("Code = ?", orderDetailDto.ProductCode));
                if (product == null)
                {
                    utilityService.RaiseEntityNotExists("Product", orderDetailDto.ProductCode);
                }
                else
                {
                    styleXpo = unitOfWork.FindObject<Styles>(CriteriaOperator.Parse("ProductId = ?", product));
                }
                if (orderDetailDto.ColorCode != null && orderDetailDto.SizeCode != null)
                {
                    var size = unitOfWork.FindObject<Sizes>(CriteriaOperator.Parse("Code=?", orderDetailDto.SizeCode));
                    if (size == null)
                    {
                        utilityService.RaiseEntityNotExists("Size", orderDetailDto.SizeCode);
                    }

                    var color = unitOfWork.FindObject<Colors>(CriteriaOperator.Parse("Code=?", orderDetailDto.ColorCode));
                    if (color == null)
                    {
                        utilityService.RaiseEntityNotExists("Color", orderDetailDto.ColorCode);
                    }

                    styleXpo = unitOfWork.FindObject<Styles>(CriteriaOperator.Parse("ProductId = ? AND SizeId = ? AND ColorId = ?", styleXpo.ProductId, size.SizeId, color.ColorId));
                }
            }
            return styleXpo;
        }

        /// <summary>
        /// This method deletes all the Movements entity related with the CauseId = 111.
        /// In this way, we are able to update correctly the Movements entity from the beginning of the order list.
        /// </summary>
        /// <param name="orderDto"></param>
        /// <param name="storeXpo"></param>
        public void DeleteMovementReservationForOrders(OrderDto orderDto, Stores storeXpo)
        {
            // Finds reservation movements by store, cash register 0 and cause 111, with
            // MovementTime exactly equal to the order's CreateTime and Notes equal to the order
            // number as text. A CreateTime changed on a later call therefore leaves the older
            // reservations in place.
            var movementsXpo = from x in unitOfWork.Query<Movements>()
                               where x.StoreId == storeXpo
                                     && x.CashRegister == 0
                                     && x.CauseId.CauseId == 111
                                     && x.MovementTime == orderDto.CreateTime
                                     && x.Notes == orderDto.OrderNumber.ToString()
                               select x;


            // Delete marks the matched objects for deletion in the unit of work; the rows are
            // removed at the caller's commit.
            unitOfWork.Delete(movementsXpo.ToList());
        }
        #endregion CreateUpdateService IMPLEMENTATION - INTERFACE

        /// <summary>
        /// Empty: the unit of work comes in through the constructor and is not disposed here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
