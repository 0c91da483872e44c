/*
 * Imports orders, stores and VAT codes from external DTOs into the DevExpress XPO unit of work,
 * records key mappings, and exports flyer-style promotions back as DTOs. Every method works
 * through the shared `unitOfWork` field: the save methods look up existing rows by code and update
 * them, or create new ones, before a single `CommitChangesAsync`. `SaveOrderDtoAsOrder` is the
 * exception; it only builds pending objects and leaves the commit to its caller. It resolves each
 * row's style through `GetStyleFromOrderDetailsDTO` and issues gift-card vouchers through
 * `CreateVoucher`. Stores and VAT codes rely on `defaultCountry` when no country is given.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using ZalleVel.MELRATRA.Audit;
using SydaBex.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using DevExpress.Data.Filtering;
using ZalleVel;
using MailKit;
using System.ComponentModel;

namespace SydaBex
{
    public partial class IOManager
    {
        #region IIOManager Members

        #region Private methods


        /// <summary>
        /// Builds one certified order graph in the unit of work from the DTO: the header, an
        /// optional delivery address, one detail per DTO row with its discounts and vouchers, and a
        /// single first action. Nothing is committed here. The returned DTO is the same instance,
        /// with `OrderId` filled in and, for gift-card rows, `Barcode` and `VatRate` overwritten.
        /// </summary>
        private async Task<OrderDto> SaveOrderDtoAsOrder(OrderDto orderDto, Stores createStore, Stores deliveryStore, OrderTypes orderType, Contacts contact, Countries deliveryCountry, SecuritySystemUser adminUser, Currencies currency)
        {
            var orderXPO = new Orders(unitOfWork)
            {
                OrderId = Guid.NewGuid(),
                OrderNumber = orderDto.OrderNumber,
                ExternalCode = orderDto.ExternalId,
                Barcode = orderDto.Barcode,
                CreateTime = orderDto.CreateTime,
                CreateContactId = contact,
                CreateStoreId = createStore,
                DeliveryStoreId = deliveryStore,
                OrderTypeId = orderType,
                GrossValueVatIncluded = orderDto.GrossValueVatIncluded,
                DiscountValue = orderDto.DiscountValue,
                NetValueVatIncluded = orderDto.NetValueVatIncluded,
                PosAllowAddProducts = orderDto.PosAllowAddProducts,
                PosAllowModifyContact = orderDto.PosAllowModifyContact,
                PosAllowApplyPromotions = orderDto.PosAllowApplyPromotions,
                PosAllowChangePrices = orderDto.PosAllowChangePrices,
                CreateUserId = adminUser, 
                ReceivedState = 1,
                ReceivedTime = DateTime.Now,
                CertifyTime = DateTime.Now,
                Notes = orderDto.Notes,
                TrackingNumber = orderDto.TrackingNumber,
                SaleState = OrderSaleState.Certified,
                CurrencyId = currency


            };
            
            // The delivery address is upserted by its external id, stored in `Code`. An existing
            // address with that code is reused and all of its fields are overwritten, including
            // the owning contact.
            if(orderDto.DeliveryAddressDto != null)
            {
                AlternativeAddresses alternativeAddressesFind = unitOfWork.FindObject<AlternativeAddresses>(CriteriaOperator.Parse("Code = ?", orderDto.DeliveryAddressDto.ExternalId));
                if (alternativeAddressesFind == null)
                {
                    alternativeAddressesFind = new ZalleVel.MELRATRA.AlternativeAddresses(unitOfWork);
                    alternativeAddressesFind.Code = orderDto.DeliveryAddressDto.ExternalId;
                }
                alternativeAddressesFind.ApartmentNumber = orderDto.DeliveryAddressDto.ApartmentNumber;
                alternativeAddressesFind.ContactId = contact;
                alternativeAddressesFind.CountryId = deliveryCountry;
                alternativeAddressesFind.City = orderDto.DeliveryAddressDto.City;
                alternativeAddressesFind.Email = orderDto.DeliveryAddressDto.ContactEmail;
                alternativeAddressesFind.Name = orderDto.DeliveryAddressDto.Name;
                alternativeAddressesFind.PostalCode = orderDto.DeliveryAddressDto.PostalCode;
                alternativeAddressesFind.RegionCode = orderDto.DeliveryAddressDto.RegionCode;
                alternativeAddressesFind.StreetName = orderDto.DeliveryAddressDto.StreetName;
                alternativeAddressesFind.StreetNumber = orderDto.DeliveryAddressDto.StreetNumber;
                alternativeAddressesFind.Tel = orderDto.DeliveryAddressDto.Phone;
                orderXPO.AlternativeAddressId = alternativeAddressesFind;
            }

            foreach (var orderDetailDto in orderDto.OrderDetailsDto)
            {

                // Ordered and delivered quantities are both set from the DTO quantity rounded to
                // two decimals, so each row is recorded as fully delivered at import time.
                var orderdetailXpo = new OrderDetails(unitOfWork)
                {
                    OrderDetailId = Guid.NewGuid(),
                    OrderId = orderXPO,
                    OrderDetailRowNumber = orderDetailDto.RowNumber,
                    PrintType = "F",
                    OperationType = "V",
                    Barcode = null,
                    UnitOfMeasureName = "NR",
                    OrderedQuantity = Math.Round(orderDetailDto.Quantity,2),
                    DeliveredQuantity = Math.Round(orderDetailDto.Quantity, 2)
                };

                // The style is resolved before any voucher is created. A row whose product cannot
                // be identified therefore throws before it issues vouchers, but vouchers already
                // created for earlier rows of the same order stay in the unit of work.
                var style = GetStyleFromOrderDetailsDTO(orderDetailDto) ?? throw new Exception("Could not identify the exportData for the order detail with row number " + orderDetailDto.RowNumber);

                orderdetailXpo.RowType = orderDetailDto.HasGiftCard ? "GFT" : "OTH";

                if (orderDetailDto.HasGiftCard==true) {
                    List<string> barcodes = new List<string>();
                    // One voucher is created per whole unit ordered, each worth the net row value
                    // divided by the quantity; a quantity of 2.6 gives two vouchers because the loop stops at the
                    // last integer not above the quantity, and a quantity below 1 gives none.
                    for (int quantity = 1; quantity <= orderDetailDto.Quantity; quantity++)
                    {
                        // The per-unit value is the net row value divided by the quantity. For
                        // example, a net value of 30 and a quantity of 3 gives three vouchers
                        // worth 10.00 each.
                        Vouchers voucher = await CreateVoucher(Math.Round(orderDetailDto.NetRowValueVatIncluded / Convert.ToDecimal(orderDetailDto.Quantity), 2), currency, contact, createStore, 1);
                        barcodes.Add(voucher.VoucherCode);
                    }
                    // The voucher codes are joined with "|" into one barcode string, which is
                    // written to both the DTO row and the stored detail. For quantity 3 this gives
                    // "A|B|C". When no vouchers were made, the barcode is an empty string.
                    string barcode = string.Join("|", barcodes);
                    orderdetailXpo.Barcode = barcode;
                    if (barcodes.Count == 1)
                    {
                        orderDetailDto.Barcode = barcodes[0];
                        orderdetailXpo.Barcode = barcodes[0];
                    }
                    else {
                        orderDetailDto.Barcode = barcode;
                        orderdetailXpo.Barcode = barcode;
                    }
                }

                orderdetailXpo.StyleId = style;
                orderdetailXpo.ProductName = orderDetailDto.ProductName;
                orderdetailXpo.ProductCode = orderDetailDto.ProductCode;
                orderdetailXpo.GrossUnitValueVatIncluded = Math.Round(orderDetailDto.GrossUnitValueVatIncluded, 2);
                orderdetailXpo.DiscountValue = Math.Round(orderDetailDto.RowDiscountValue, 2);
                orderdetailXpo.NetRowValueVatIncluded = Math.Round(orderDetailDto.NetRowValueVatIncluded, 2);
                // The VAT link is set only when a country VAT with this code exists. Otherwise
                // `VatId` is left unset while the rate and value below are still copied.
                CountryVats countryVat = unitOfWork.FindObject<CountryVats>(CriteriaOperator.Parse("Code = ?", orderDetailDto.VatCode));
                if (countryVat != null)
                {
                    orderdetailXpo.VatId = countryVat.VatId;
                }


                      // Rates above 1 are treated as percentages and scaled to fractions, so 22
                      // becomes 0.22. A rate of exactly 1 is left as is. The scaled value is also
                      // written back into the DTO.
                      if (orderDetailDto.VatRate > 1) // VatRate= 22,00 (invece di 0.22)
                {
                    orderDetailDto.VatRate = orderDetailDto.VatRate / 100;
                }
                orderdetailXpo.VatRate = orderDetailDto.VatRate;
                orderdetailXpo.VatValue = Math.Round(orderDetailDto.VatValue, 2);
                orderdetailXpo.SaleState = DetailSaleState.Certified;
                orderdetailXpo.Notes = orderDetailDto.Notes;

                // Each incoming discount becomes a manual discount row ("MA"). If the cause code
                // matches no `DiscountCauses`, the cause is left null rather than rejected.
                if(orderDetailDto.OrderDetailDiscounts != null)
                {
                    foreach (var discount in orderDetailDto.OrderDetailDiscounts)
                    {

                        OrderDetailDiscounts orderDetailDiscounts = new OrderDetailDiscounts(unitOfWork);
                        orderDetailDiscounts.OrderDiscountId = Guid.NewGuid();
                        orderDetailDiscounts.OrderDetailId = orderdetailXpo;
                        orderDetailDiscounts.DiscountType = "MA";
                        orderDetailDiscounts.DiscountValue = Math.Round(discount.DiscountValue, 2);
                        orderDetailDiscounts.DiscountCauseId = unitOfWork.FindObject<DiscountCauses>(CriteriaOperator.Parse("Code = ?", discount.DiscountCauseCode));
                        orderdetailXpo.OrderDetailDiscountsCollection.Add(orderDetailDiscounts);
                    }
                }
                orderXPO.OrderDetailsCollection.Add(orderdetailXpo);

            }

            // Every imported order gets exactly one action with index 1. Its type is "RVS" when
            // the DTO asks for it and "RFA" for any other value, including null.
            var order_action = new OrderActions(unitOfWork)
            {
                OrderActionId = Guid.NewGuid(),
                OrderId = orderXPO,
                ActionIndex = 1,
                ActionIndexRowNumber = 1,
                ActionType = orderDto.ActionType == "RVS" ? "RVS" : "RFA",
                CreateTime = orderDto.CreateTime,
                VoucherValue = 0M
            };

            order_action.ActionState = 0;
            order_action.Amount = orderDto.NetValueVatIncluded;
            // The action's creating user is looked up by the user name Admin, separate from the
            // `adminUser` parameter used on the order header.
            order_action.CreateUserId = unitOfWork.FindObject<SecuritySystemUser>(CriteriaOperator.Parse("UserName = 'Admin'"));
            // Only the first payment's type code is used, for both the action and the order's
            // payment type. Any further payments in the list are ignored.
            if(orderDto.OrderPaymentsDto != null && orderDto.OrderPaymentsDto.Count > 0){
                order_action.PaymentTypeCode = orderDto.OrderPaymentsDto[0].PaymentTypeCode;
                orderXPO.PaymentTypeId = unitOfWork.FindObject<ZalleVel.MELRATRA.PaymentTypes>(CriteriaOperator.Parse("Code = ?", orderDto.OrderPaymentsDto[0].PaymentTypeCode));
            }

            orderXPO.OrderActionsCollection.Add(order_action);
            orderXPO.LastActionIndex = 1;

            // The details are stamped with the same action index and row number as the action and
            // `LastActionIndex`, which ties every row to action 1.
            foreach (var orderDetail in orderXPO.OrderDetailsCollection)
            {
                orderDetail.ActionIndex = 1;
                orderDetail.ActionIndexRowNumber = 1;
            }

            orderDto.OrderId = orderXPO.OrderId;
            return orderDto;
        }

        #endregion Private methods

        #region Fulfillment 

        #region Methods 

        /// <summary>
        /// Returns a new list holding the fulfillment's order details, so adding to or removing
        /// from the result does not change the fulfillment's own collection.
        /// </summary>
        List<OrderDetailDTO> GetFulfillementOrderDetails(FulfillmentDto fulfillment)
        {
            List<OrderDetailDTO> orderDetailDtos = new List<OrderDetailDTO>();
            List<OrderDetailDTO> fulfillmentOrderDetailDtos = fulfillment.FulfillementOrderDetails.ToList();            
            orderDetailDtos.AddRange(fulfillmentOrderDetailDtos);            
            return orderDetailDtos;
        }

        /// <summary>
        /// Tries four ways of finding the style, in order: the `StyleId` key, the style code, an
        /// enabled style barcode, and finally the first style of the product with the given code.
        /// Each later step runs only if the earlier ones found nothing. The result is null when
        /// every step fails or every input is null.
        /// </summary>
        private Styles GetStyleFromOrderDetailsDTO(OrderDetailDTO orderDetailDto)
        {
            Styles style = null;
            if (orderDetailDto.StyleId != null)
            {
                style = unitOfWork.GetObjectByKey<Styles>(orderDetailDto.StyleId);
            }

            if (style == null && orderDetailDto.StyleCode != null)
            {
                style = unitOfWork.FindObject<Styles>(CriteriaOperator.Parse("Code= ?", orderDetailDto.StyleCode));
            }

            if (style == null && orderDetailDto.Barcode != null)
            {
                StyleBarcodes styleBarcodes = unitOfWork.FindObject<StyleBarcodes>(CriteriaOperator.Parse("Barcode = ? AND IsEnabled = 1", orderDetailDto.Barcode));

                if (styleBarcodes != null)
                {
                    style = styleBarcodes.StyleId;
                }
            }

            if (style == null && orderDetailDto.ProductCode != null)
            {
                Products product = unitOfWork.FindObject<Products>(CriteriaOperator.Parse("Code = ?", orderDetailDto.ProductCode));
                // A product with no styles yields no match. Otherwise, the first style in the
                // product's collection is taken.
                if (product != null && product.StylesCollection.Count > 0)
                {
                    style = product.StylesCollection[0];
                }
            }

            return style;
        }

        #endregion Methods 

        #endregion Fulfillment

        #region Orders Services

        /// <summary>
        /// Upserts stores by `Code` against all stores and companies loaded once into memory, then
        /// commits the whole batch in one call at the end.
        /// </summary>
        public async System.Threading.Tasks.Task SaveStoresInDb(IList<StoreDto> apiStores)
        {
            XPCollection<Stores> xpStores = new XPCollection<Stores>(unitOfWork);
            XPCollection<Companies> xpCompanies = new XPCollection<Companies>(unitOfWork);

            foreach (StoreDto apiStore in apiStores)
            {
                Companies company = null;

                // The company is matched by external code first, and by company code only when no
                // external code is given. A store with neither causes an exception, so the commit
                // at the end is never reached for that call.
                if (!string.IsNullOrEmpty(apiStore.CompanyExternalId))
                {
                    company = xpCompanies.FirstOrDefault(x => x.ExternalCode == apiStore.CompanyExternalId);

                    // When no company matches, the code calls `RaiseEntityNotExists`. If that call
                    // returns, the store is saved with a null company.
                    if (company == null)
                    {
                        RaiseEntityNotExists("Company.ExternalCode", apiStore.CompanyExternalId);
                    }
                }
                else if (!string.IsNullOrEmpty(apiStore.CompanyCode))
                {
                    company = xpCompanies.FirstOrDefault(x => x.Code == apiStore.CompanyCode);

                    if (company == null)
                    {
                        RaiseEntityNotExists("Company.Code", apiStore.CompanyCode);
                    }
                }
                else
                {
                    throw new Exception("The CompanyExteralId or CompanyCode is mandatory for each store");
                }

                // Stores are matched only by `Code`. A DTO with a new code creates a new store
                // even if its external id matches an existing one.
                Stores store = xpStores.FirstOrDefault(x => x.Code == apiStore.Code);

                if (store == null)
                {
                    store = new Stores(unitOfWork);
                }

                store.Code = apiStore.Code;
                store.Name = apiStore.Name;
                store.CompanyId = company;
                store.Description = apiStore.Description;
                store.Address = apiStore.Address;
                store.PostalCode = apiStore.PostalCode;
                store.City = apiStore.City;
                store.RegionCode = apiStore.RegionCode;
                // An explicit country code is looked up as an ISO2 code, and an unknown code
                // leaves the store without a country. Only a null code falls back to
                // `defaultCountry`.
                if (apiStore.CountryCode != null)
                {
                    store.CountryId = unitOfWork.FindObject<Countries>(CriteriaOperator.Parse("CodeISO2 = ?", apiStore.CountryCode));
                }
                else
                {
                    store.CountryId = defaultCountry;
                }

                store.Tel = apiStore.PhoneNumber;
                store.Email = apiStore.Email;
                // A missing open date is replaced with the current time. The laboratory flag and
                // the cash-register count are forced to fixed values on every save, overwriting
                // what existing stores held.
                store.OpenDate = apiStore.OpenDate == null ? DateTime.Now : (DateTime)apiStore.OpenDate;
                store.CloseDate = apiStore.CloseDate;
                store.IsWarehouse = apiStore.IsWarehouse;
                store.IsLaboratory = false;
                store.CashRegisterCount = 1;
            }

            await unitOfWork.CommitChangesAsync();
        }

        /// <summary>
        /// Projects every store into a DTO in one LINQ query. Company and country fields are read
        /// through the store's references, and the country is exported by its `Code`, not its ISO2
        /// code.
        /// </summary>
        public List<StoreDto> GetStores()
        {
            return (from x in new XPQuery<Stores>(unitOfWork)
                                   select new StoreDto
                                   {
                                       Code = x.Code,
                                       ExternalId = x.ExternalCode,
                                       Name = x.Name,
                                       Description = x.Description,
                                       CompanyCode = x.CompanyId.Code,
                                       CompanyName = x.CompanyId.Name,
                                       CompanyExternalId = x.CompanyId.ExternalCode,
                                       FiscalCode = x.FiscalCode,
                                       VatCode = x.VatCode,
                                       Email = x.Email,
                                       PhoneNumber = x.Tel,
                                       CountryCode = x.CountryId.Code,
                                       RegionCode = x.RegionCode,
                                       City = x.City,
                                       Address = x.Address,
                                       StreetNumber = x.StreetNumber,
                                       ApartmentNumber = x.ApartmentNumber,
                                       PostalCode = x.PostalCode,
                                       OpenDate = x.OpenDate,
                                       CloseDate = x.CloseDate,
                                       BusinessHours = x.BusinessHours,
                                       IsWarehouse = x.IsWarehouse,
                                       Notes = x.Notes                                       
                                   }).ToList();
        }

        /// <summary>
        /// Upserts each VAT code into two tables, `Vats` and `CountryVats`, both matched by the
        /// same `Code`. The country VAT is linked to the VAT and to `defaultCountry`, and
        /// everything is committed once at the end.
        /// </summary>
        public async System.Threading.Tasks.Task SaveVatsInDb(IList<VatDto> apiVats)
        {
            XPCollection<Vats> vats = new XPCollection<Vats>(unitOfWork);
            XPCollection<CountryVats> countryVats = new XPCollection<CountryVats>(unitOfWork);

            foreach (var apiVat in apiVats)
            {
                Vats vat = vats.FirstOrDefault(x => x.Code == apiVat.Code);
                if (vat == null)
                {
                    vat = new Vats(unitOfWork);
                }

                vat.Code = apiVat.Code;
                vat.Name = apiVat.Name;
                if(apiVat.ExternalId != null)
                {
                    vat.ExternalCode = apiVat.ExternalId.ToString();
                }

                CountryVats countryVat = countryVats.FirstOrDefault(x => x.Code == apiVat.Code);
                if (countryVat == null)
                {
                    // `FiscalPrinterDepartment` is set to 0 only when the country VAT is created,
                    // so updates keep whatever department an existing record already had.
                    countryVat = new CountryVats(unitOfWork);
                    countryVat.FiscalPrinterDepartment = 0;
                }

                countryVat.VatId = vat;
                countryVat.Code = apiVat.Code;
                countryVat.Name = apiVat.Name;
                // The rate is stored as a `float`, so decimal rates lose precision beyond
                // single-precision range.
                countryVat.Rate = Convert.ToSingle(apiVat.Rate);
                countryVat.CountryId = defaultCountry;

            }

            await unitOfWork.CommitChangesAsync();
        }

        /// <summary>
        /// Records or updates a link between an internal key and an external key for one entity
        /// type. The link is scoped by an export type made of `Partner`, a dash and the enum name.
        /// It commits immediately.
        /// </summary>
        public async System.Threading.Tasks.Task MapKeys(ApiEntity apiEntity, string internalKey, string externalKey, bool isEntityOwnedByIPos)
        {
            string exportType = Partner + "-" + apiEntity.ToString();
            ExportData exportData = null;
            // Ownership decides which key identifies an existing mapping. External entities are
            // found by their external key, and entities owned here are found by their internal
            // key. In both cases the other key is then overwritten.
            if (!isEntityOwnedByIPos) {

                exportData = unitOfWork.Query<ExportData>().Where(x => x.ExportType == exportType && x.ExportKey == externalKey).FirstOrDefault();
            }
            else {
                exportData = unitOfWork.Query<ExportData>().Where(x => x.ExportType == exportType && x.InternalKey == internalKey).FirstOrDefault();
            }

            if (exportData == null)
            {
                // `ExportTime` is set only when the mapping is created, so later remappings keep
                // the original time.
                exportData = new ExportData(unitOfWork)
                {
                    ExportType = exportType,
                    ExportTime = DateTime.Now
                };

            }

            exportData.InternalKey = internalKey;
            exportData.ExportKey = externalKey;
            LogHelper.LogInfo("The map was created BETWEEN Internal Key :  " + internalKey + " and  Export Key " + externalKey);
            await unitOfWork.CommitChangesAsync();

        }

        /// <summary>
        /// Exports promotions of type code "VLT" that were updated strictly after `fromDate`. For
        /// each product row it gives the list price, the discounted price and a whole-number
        /// discount percentage, and it adds the stores the promotion applies to.
        /// </summary>
        public List<PromotionDto> GetPromotions(DateTime fromDate) {
            List<PromotionDto> promotionsDto = new List<PromotionDto>();


            IQueryable<Promotions> promotions = new XPQuery<Promotions>(unitOfWork).Where(x => x.LastUpdateTime > fromDate && x.PromotionTypeId.Code == "VLT");


            // List prices come from the price list with key 1, loaded once for all promotions. A
            // product missing from it gets a unit price of 0.
            XPCollection<PriceListsDetails> priceListsDetails = new XPCollection<PriceListsDetails>(unitOfWork, CriteriaOperator.Parse("PriceListId = 1"));

            foreach (var promotion in promotions) {

                PromotionDto promotionDto = new PromotionDto()
                {
                    InternalId = promotion.PromotionGuid,
                    ExternalId = promotion.Code,
                    Description = promotion.Name,
                    StartDate = promotion.StartDate,
                    EndDate = promotion.EndDate,
                    LastUpdateTime = promotion.LastUpdateTime

                };

                promotionDto.PromotionDetails =  new List<PromotionDetailDto>();

                decimal priceDifference = 0;

                foreach (PromotionDetails pDetail in promotion.PromotionDetailsCollection)
                {                    

                    // Detail rows without a product are skipped, so the exported row numbers can
                    // have gaps.
                    if (pDetail.ProductId != null)
                    {
                        PriceListsDetails priceList = priceListsDetails.FirstOrDefault(x => x.ProductId == pDetail.ProductId);
                        decimal priceFromPriceList = priceList != null ? priceList.Price : 0;

                        PromotionDetailDto promoDetailDto = new PromotionDetailDto()
                        {
                            InternalId = pDetail.PromotionDetailGuid,
                            RowNumber = pDetail.RowNumber,
                            ProductCode = pDetail.ProductId.Code,
                            UnitPrice = priceFromPriceList
                        };

                        // For fixed-price rows the percentage is derived from the price gap. For
                        // example, a unit price of 50 and a promotion price of 40 give a
                        // difference of 10 and 20 percent. `Convert.ToInt32` rounds a decimal to
                        // the nearest integer, with ties going to even, so 12.5 becomes 12.
                        if (promotion.EffectCategory == "PNP") {
                            promoDetailDto.DiscountedPrice = pDetail.Price;
                            priceDifference = (promoDetailDto.UnitPrice - promoDetailDto.DiscountedPrice);

                            if (promoDetailDto.UnitPrice != 0)
                            {
                               promoDetailDto.DiscountPercentage = Convert.ToInt32((priceDifference / promoDetailDto.UnitPrice)*100);
                            }
                            else
                            {
                                promoDetailDto.DiscountPercentage = 0;
                            }
                        }
                        else if (promotion.EffectCategory == "PD%") {
                            promoDetailDto.DiscountPercentage = pDetail.Discount * 100;
                            promoDetailDto.DiscountedPrice = Math.Round(promoDetailDto.UnitPrice * (1 - pDetail.Discount), 2);

                        }
                        else if (promotion.EffectCategory == "PDV")
                        {
                            // For value rows the discount amount is subtracted from the list
                            // price, so 5 off 50 gives 45 and 10 percent. Without rounding, the
                            // price can go negative when the discount exceeds the list price.
                            promoDetailDto.DiscountedPrice = promoDetailDto.UnitPrice - pDetail.DiscountValue ;
                            if (promoDetailDto.UnitPrice != 0)
                            {
                                promoDetailDto.DiscountPercentage = Convert.ToInt32((pDetail.DiscountValue / promoDetailDto.UnitPrice) * 100);
                            }
                            else
                            {
                                promoDetailDto.DiscountPercentage = 0;
                            }
                        }
                        else {
                            // Any other effect category aborts the whole export. No partial list
                            // is returned for the promotions already processed.
                            throw new Exception($"Promotion {promotion.PromotionId} of type Volantino has an EffectCategory '{promotion.EffectCategory}' that is not managed by export procedure. ");
                        }
                        promotionDto.PromotionDetails.Add(promoDetailDto);
                    }
                }

                promotionDto.PromotionStores =  new List<PromotionStoreDto>();

                // Each store link is exported with both the store's code and its key.
                foreach (PromotionStores promoStoreXpo in promotion.PromotionStoresCollection) {
                    PromotionStoreDto promotionStoreDto = new PromotionStoreDto()
                    {
                        InternalId = promoStoreXpo.PromotionStoreGuid,
                        StoreCode = promoStoreXpo.StoreId.Code,
                        StoreId = promoStoreXpo.StoreId.StoreId
                    };

                    promotionDto.PromotionStores.Add(promotionStoreDto);
                }
                promotionsDto.Add(promotionDto);
            }

            return promotionsDto;
        }

        #endregion Orders Services
        #endregion IIOManager Members
    }
}
