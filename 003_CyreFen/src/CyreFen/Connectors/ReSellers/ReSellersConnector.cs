/*
 * Pulls product families, products, price lists and delivery documents from a reseller HTTP API
 * into the local XPO unit of work, and maps local receipt movements into reseller movement DTOs.
 * The constructor reads the API base address and destination store code from store setup rows, and
 * every importer builds its request URL from them. Each importer fetches JSON, copies it into
 * service DTOs, saves them through the matching service, then records a timestamp that sets where
 * the next run's date window starts. Run chooses which importers to call by operation name, and
 * ImportAll calls all four in sequence.
 */
using DevExpress.Xpo;
using CyreFen.Connectors.ReSellers.Models;
using SydaBex.Models;
using SydaBex.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace CyreFen.Connectors.ReSellers
{
    public class ReSellersConnector : IposConnector
    {

        /// <summary>
        /// Set once by ReadDefaults. Resource names are appended directly with no separator, so the
        /// stored base address must already end with the path separator. For example, a base ending
        /// in "api/" gives "api/Products/filter".
        /// </summary>
        private string urlAddress;
        /// <summary>
        /// Store code sent unescaped as the storeCode or destinationStoreCode query value. It
        /// limits price details and delivery documents to that store.
        /// </summary>
        private string destinationStore;


        /// <summary>
        /// Configuration is read eagerly, so a connector cannot be built when either setup
        /// parameter is missing.
        /// </summary>
        public ReSellersConnector(DevExpress.Xpo.UnitOfWork unitOfWork) : base(unitOfWork, "RESALLE")
        {
            this.ReadDefaults();
        }

        /// <summary>
        /// If a parameter row is absent, FirstOrDefault returns null and reading ParameterValue
        /// throws. That error is rethrown wrapped in a configuration message, with the original
        /// kept as the inner exception. A row that exists with a null value passes through without
        /// error.
        /// </summary>
        public void ReadDefaults()
        {
            try
            {
                this.urlAddress = unitOfWork.Query<ZalleVel.MELRATRA.StoreSetup>().FirstOrDefault(o => o.ParameterName == "reSellerUrlAddress").ParameterValue;
                this.destinationStore = unitOfWork.Query<ZalleVel.MELRATRA.StoreSetup>().FirstOrDefault(o => o.ParameterName == "reSellerDestinationStore").ParameterValue;
            }
            catch (Exception ex)
            {
                throw new Exception("Check Reseller configuration, parameters are not configured", ex);
            }
        }



        /// <summary>
        /// Each importer catches and logs its own exceptions, so a failure inside one step is
        /// logged there and does not stop the following steps. This outer catch only handles errors
        /// that escape those handlers.
        /// </summary>
        public async Task ImportAll()
        {
            try
            {

                await this.ImportProductCategories();
                await this.ImportProducts();
                await this.ImportPrices();
                await this.ImportDeliveryDocuments();

            }
            catch (Exception e)
            {
                LogHelper.LogError(e.Message);
                if (e.InnerException != null)
                    LogHelper.LogError(e.InnerException.Message);
            }
        }

        /// <summary>
        /// "IMPORT-PRODUCTS" runs the first three steps of ImportAll in the same order but leaves
        /// out delivery documents. Any other value, including null, falls to the default case and
        /// throws.
        /// </summary>
        public async Task Run(string operationType)
        {

            switch (operationType)
            {
                case "IMPORT-ALL":
                    await this.ImportAll();
                    break;

                case "IMPORT-PRODUCTS":
                    await this.ImportProductCategories();
                    await this.ImportProducts();
                    await this.ImportPrices();
                    break;

                case "IMPORT-DELIVERYDOCUMENTS":
                    await this.ImportDeliveryDocuments();
                    break;

                default:
                    throw new Exception("OperationType not set - call this program with the operation type argument. Example: SydaBex.exe ExportMovements");
            }
        }

        /// <summary>
        /// Downloads the whole family tree on every call with no date filter, then replaces the
        /// stored family timestamp with the current time.
        /// </summary>
        private async Task ImportProductCategories()
        {
            using (var client = new HttpClient())
            {
                try
                {
                    LogHelper.LogInfo("Begin importing product families and subfamilies" + Environment.NewLine);
                    // These lists collect only the first occurrence of each family and subfamily
                    // id, so duplicates in the response are dropped before saving.
                    var productFamilies = new List<ProductFamilyDto>();
                    var subFamilies = new List<ProductSubfamilyDto>();
                    var productCategoryService = new ProductFamilyAndSubFamilyService(this.unitOfWork);


                    DateTime lastDate = GetTimestamp(ApiEntity.Families);

                    string uri = $@"{this.urlAddress}ProductFamiliesAndSubFamilies";
                    HttpResponseMessage response = client.GetAsync(uri).Result;
                    response.EnsureSuccessStatusCode();

                    string text = response.Content.ReadAsStringAsync().Result;
                    List<ProductFamilyDto> productFamiliesAndSubFamilies = JsonConvert.DeserializeObject<List<ProductFamilyDto>>(text);

                    foreach (ProductFamilyDto family in productFamiliesAndSubFamilies)
                    {
                        // A family id seen earlier is skipped whole, together with the subfamilies
                        // nested under its later copy.
                        if (!(productFamilies.Where(x => x.ProductFamilyId == family.ProductFamilyId).Any()))
                        {
                            ProductFamilyDto fam = new ProductFamilyDto
                            {
                                ProductFamilyId = family.ProductFamilyId,
                                Code = family.Code,
                                Name = family.Name,
                                ExternalId = family.ExternalId
                            };

                            productFamilies.Add(fam);
                            // A null ProductSubfamilies list on a family throws here. The outer
                            // catch then logs it, and nothing is saved and no timestamp is set.
                            foreach (ProductSubfamilyDto subFamily in family.ProductSubfamilies)
                            {
                                // Subfamilies are deduplicated across all families, not only
                                // within one. A subfamily id that also appears under another
                                // family stays with the first family that listed it.
                                if (!(subFamilies.Where(x => x.ProductSubfamilyId == subFamily.ProductSubfamilyId).Any()))
                                {
                                    ProductSubfamilyDto subFam = new ProductSubfamilyDto
                                    {
                                        ProductSubfamilyId = subFamily.ProductSubfamilyId,
                                        ExternalId = subFamily.ExternalId,
                                        ExternalFamilyCode = subFamily.ExternalFamilyCode,
                                        Name = subFamily.Name,
                                        Code = subFamily.Code
                                    };

                                    if (fam != null)
                                    {
                                        if (fam.ProductSubfamilies == null)
                                            fam.ProductSubfamilies = new List<ProductSubfamilyDto>();
                                        fam.ProductSubfamilies.Add(subFam);
                                    }
                                    else
                                    {
                                        LogHelper.LogInfo($"Family with code '{subFamily.ExternalId}' not found!" + Environment.NewLine);
                                    }
                                }
                            }
                        }
                    }

                    //call method that updates / creates product families and subfamilies
                    await productCategoryService.CreateOrUpdateFamiliesAndSubfamilies(productFamilies);
                    // This runs only after the save succeeds. If the save fails, the catch below
                    // logs the error and the timestamp keeps its previous value.
                    SetTimestamp(ApiEntity.Families, DateTimeOffset.Now);
                    LogHelper.LogInfo("Finished import product families and subfamilies" + Environment.NewLine);
                }
                catch (Exception e)
                {

                    LogHelper.LogError(e.Message);
                    if (e.InnerException != null)
                        LogHelper.LogError(e.InnerException.Message);
                }
            }
        }




        /// <summary>
        /// Fetches products changed between the stored products timestamp and now. It converts each
        /// product and its styles into CreateUpdateProductDto records, saves them one by one, and
        /// moves the timestamp past the newest UpdateTime seen.
        /// </summary>
        private async Task ImportProducts()
        {
            using (var client = new HttpClient())
            {
                try
                {
                    LogHelper.LogInfo("Begin importing products and categories" + Environment.NewLine);
                    var products = new List<CreateUpdateProductDto>();
                    var unitOfMeasures = new List<UnitOfMeasureDto>();


                    DateTime lastDate = GetTimestamp(ApiEntity.Products);

                    // Both window ends pass through StringToAPIString, which keeps whole seconds
                    // only. The lower bound is the value stored by the previous successful run.
                    string uri = $@"{this.urlAddress}Products/filter?fromDate={StringToAPIString(lastDate)}&toDate={StringToAPIString(DateTimeOffset.Now.DateTime)}";
                    HttpResponseMessage response = client.GetAsync(uri).Result;
                    response.EnsureSuccessStatusCode();

                    string text = response.Content.ReadAsStringAsync().Result;
                    List<ProductDto> productsFromApi = JsonConvert.DeserializeObject<List<ProductDto>>(text);

                    int productsCount = 0;
                    // MinValue means "no dated product seen yet" and is checked before the
                    // timestamp is written.
                    DateTimeOffset maxModifyTime = DateTimeOffset.MinValue;
                    // These two lists span the whole response, so a style id or barcode is added
                    // only for the first product that carries it in this run.
                    List<StyleDto> stylesToImport = new List<StyleDto>();
                    List<StyleBarcodeDto> barcodesToImport = new List<StyleBarcodeDto>();
                    foreach (ProductDto product in productsFromApi)
                    {
                        productsCount++;
                        LogHelper.LogDebug($"{product.ProductId} {product.Name}");
                        // Only a product with styles logs its first style; one with none is still
                        // imported, with no size class code.
                        if (product.Styles.Count > 0)
                            LogHelper.LogDebug($"{product.Styles[0].StyleId.ToString()}");

                        // Units of measure are built from the product's code alone, using that
                        // code as external id, code and name, with one entry per distinct code.
                        if (!(unitOfMeasures.Where(x => x.Code == product.UnitOfMeasureCode).Any()))
                        {
                            UnitOfMeasureDto unitOfMeasure = new UnitOfMeasureDto
                            {
                                ExternalId = product.UnitOfMeasureCode,
                                Code = product.UnitOfMeasureCode,
                                Name = product.UnitOfMeasureCode
                            };

                            unitOfMeasures.Add(unitOfMeasure);
                        }


                        // ExternalId takes the API's ProductId and Code takes the API's
                        // ExternalId. SizeClassCode is the size of the first style, or null when
                        // the product has no styles.
                        CreateUpdateProductDto createUpdateProduct = new CreateUpdateProductDto
                        {
                            ExternalId = product.ProductId,
                            Code = product.ExternalId,
                            Name = product.Name,
                            UnitOfMeasureCode = product.UnitOfMeasureCode,
                            SubfamilyCode = product.ProductSubfamilyCode,
                            SizeClassCode = product.Styles.FirstOrDefault()?.Size,
                            Styles = new List<StyleDto>(),

                        };

                        foreach (StylesOutDto style in product.Styles)
                        {
                            // A new list is created for every style, so each style gets a list
                            // holding at most its own barcode. After the loop, the product's
                            // Barcodes holds only the last style's list.
                            createUpdateProduct.Barcodes = new List<StyleBarcodeDto>();
                            // Empty barcodes, and barcodes already taken by an earlier style in
                            // this run, are left out.
                            if (!string.IsNullOrEmpty(style.Barcode) && barcodesToImport.Count(x => x.Barcode == style.Barcode) == 0)
                            {
                                createUpdateProduct.Barcodes.Add(new StyleBarcodeDto
                                {
                                    Barcode = style.Barcode,
                                    IsDefault = true
                                });
                                barcodesToImport.Add(new StyleBarcodeDto
                                {
                                    Barcode = style.Barcode,
                                    IsDefault = true
                                });

                            }
                            // add style if not exist
                            if (style != null && stylesToImport.Count(x => x.ExternalId == style.StyleId.ToString()) == 0)
                            {
                                // The color code is looked up in the local Colors table by name
                                // and becomes null when no local color has that name. Barcodes
                                // shares the list created above for this style.
                                createUpdateProduct.Styles.Add(new StyleDto
                                {
                                    ExternalId = style.StyleId.ToString(),
                                    ColorCode = unitOfWork.Query<ZalleVel.MELRATRA.Colors>().FirstOrDefault(c => c.Name == style.Color)?.Code,
                                    SizeCode = style.Size,
                                    Barcodes = createUpdateProduct.Barcodes
                                });

                                // This copy is used only for the duplicate check on ExternalId, so
                                // it keeps the raw color name instead of the local code.
                                stylesToImport.Add(new StyleDto
                                {
                                    ExternalId = style.StyleId.ToString(),
                                    ColorCode = style.Color,
                                    SizeCode = style.Size
                                });

                            }

                        }

                        //add product
                        products.Add(createUpdateProduct);
                        LogHelper.LogInfo($"Downloaded {productsCount} products" + Environment.NewLine);

                        // add product attributes
                        ProductAttribute0Service productAttribute0Service = new(unitOfWork);
                        // Products without UpdateTime are still saved but do not move the
                        // timestamp.
                        if (product.UpdateTime != null && product.UpdateTime > maxModifyTime)
                            maxModifyTime = (DateTimeOffset)product.UpdateTime;


                    }

                    // Saving starts only after the whole response has been converted. If one save
                    // throws, the remaining products are not saved and the timestamp stays
                    // unchanged, so the next run asks for the same window again.
                    ProductService productService = new ProductService(unitOfWork, true, false);
                    foreach (CreateUpdateProductDto product in products)
                    {
                        await productService.CreateUpdateAsync(product);
                    }

                    // With no dated products the timestamp stays unchanged. The window ends are sent
                    // to the second, so the next window starts at the second after that of the
                    // newest product seen, e.g. a newest time of 10:15:00.4 stores 10:15:01.4, sent
                    // as 10:15:01.
                    if (maxModifyTime != DateTimeOffset.MinValue)
                        SetTimestamp(ApiEntity.Products, maxModifyTime.AddSeconds(1));

                    LogHelper.LogInfo("Finished import of products and categories" + Environment.NewLine);

                }
                catch (Exception e)
                {

                    LogHelper.LogError(e.Message);
                    if (e.InnerException != null)
                        LogHelper.LogError(e.InnerException.Message);
                }
            }
        }


        private void ExportMovements()
        {
            using (var client = new HttpClient())
            {
            }
        }


        /// <summary>
        /// Returns local movements that are linked to a receipt and modified after fromDate, mapped
        /// to the reseller DTO. ExternalId, Barcode, CashRegister and CurrencyId are not set and
        /// stay at their defaults. A missing cause, store or style reference throws out of this
        /// method, because nothing here catches it.
        /// </summary>
        internal async Task<List<ResellerMovementDto>> GetMovements(DateTime fromDate)
        {
            List<ResellerMovementDto> apiMovements = new();

            var tt = await this.unitOfWork.Query<ZalleVel.MELRATRA.Movements>().ToListAsync();

            // Filtering on ReceiptId here means every returned movement carries a receipt, so the
            // sign multiplication below always applies.
            var movements = await this.unitOfWork.Query<ZalleVel.MELRATRA.Movements>().Where(x => x.ReceiptId != null && x.ModifyTime > fromDate).ToListAsync();
            foreach (var movement in movements)
            {
                // Quantity takes the receipt's TransactionSign, so a quantity of 2 with a sign of
                // -1 gives -2. VatRate is stored as a percentage and divided by 100, so 20 becomes
                // 0.2. UnitDiscountValue is filled from the movement's TotalDiscountValue.
                ResellerMovementDto dto = new()
                {
                    MovementId = movement.MovementId,
                    CauseId = movement.CauseId.CauseId,
                    CauseExternalCode = movement.CauseId.ExternalCode,
                    MovementDate = movement.MovementTime,
                    MovementNumber = movement.MovementNumber,
                    ProductCode = movement.StyleId.ProductId.Code,
                    StoreCode = movement.StoreId.Code,
                    Quantity = movement.ReceiptId != null ? movement.Quantity * (decimal)movement.ReceiptId.TransactionSign : movement.Quantity,
                    StoreId = movement.StoreId.StoreId,
                    NetUnitPriceVatExcluded = movement.NetUnitValueVatExcluded,
                    GrosUnitPriceVatIncluded = movement.GrossUnitValueVatIncluded,
                    NetUnitPriceVatIncluded = movement.NetUnitValueVatIncluded,
                    UnitDiscountValue = movement.TotalDiscountValue,
                    VatRate = (decimal)movement.VatRate / 100,
                    Notes = movement.Notes,
                    ReceivedTime = movement.ReceivedTime,
                    ReturnProductId = movement.ReturnProductMovementId

                };
                apiMovements.Add(dto);
            }

            return apiMovements;

        }

        /// <summary>
        /// Imports in two stages that share one client. First all price lists are fetched and
        /// saved, then the price list details for the destination store are fetched within the
        /// stored date window. Each stage's save loop has its own catch, so a failed list save
        /// still lets the details run.
        /// </summary>
        private async Task ImportPrices()
        {
            using var client = new HttpClient();
            try
            {
                LogHelper.LogInfo("Begin importing Prices");
                #region First call: Import all prices from API
                LogHelper.LogInfo("Begin importing Price Lists");
                DateTime lastDate = GetTimestamp(ApiEntity.PriceLists);

                // No date filter is sent, so every call downloads and saves every price list.
                string uri = $@"{this.urlAddress}PriceLists/filter";
                HttpResponseMessage response = client.GetAsync(uri).Result;
                response.EnsureSuccessStatusCode();

                string text = response.Content.ReadAsStringAsync().Result;
                List<PriceListDto> importingPriceListsFromReseller = JsonConvert.DeserializeObject<List<PriceListDto>>(text);

                List<PriceListDto> pricelists = new List<PriceListDto>();

                DateTimeOffset maxModifyTime = DateTimeOffset.MinValue;
                int pricesListCount = 0;
                foreach (PriceListDto item in importingPriceListsFromReseller)
                {

                    LogHelper.LogDebug($@"Price List {item.PriceListId} Code {item.Code} isVatIncluded {item.isVatIncluded} ");
                    pricesListCount++;

                    // The API's numeric PriceListId becomes the string ExternalId that the service
                    // stores.
                    var pricelist = new PriceListDto()
                    {
                        ExternalId = item.PriceListId.ToString(),
                        Name = item.Name,
                        PriceListType = item.PriceListType,
                        CreateTime = item.CreateTime,
                        Code = item.Code,
                        CurrencyId = item.CurrencyId,
                        isVatIncluded = item.isVatIncluded,
                    };

                    pricelists.Add(pricelist);

                }

                LogHelper.LogInfo($"Downloaded {pricesListCount} price lists");


                PriceListService priceListService = new(unitOfWork);
                // A failing save stops the remaining lists. The error is logged at info level, and
                // execution continues with the details stage.
                try
                {
                    foreach (PriceListDto pricelist in pricelists)
                    {
                        await priceListService.CreateUpdateAsync(pricelist);
                    }

                    if (maxModifyTime != DateTimeOffset.MinValue)
                        SetTimestamp(ApiEntity.PriceLists, maxModifyTime);
                }
                catch (Exception ex)
                {
                    LogHelper.LogInfo("Erorr saving price: " + ex.Message);
                }

                #endregion

                #region Second call: Import price list details from API

                // The details window runs from the stored details timestamp to now and is
                // restricted to the destination store.
                lastDate = GetTimestamp(ApiEntity.PriceListDetails);
                uri = $@"{this.urlAddress}PriceListDetails/filter?fromDate={StringToAPIString(lastDate)}&toDate={StringToAPIString(DateTimeOffset.Now.DateTime)}&storeCode={this.destinationStore}";
                response = client.GetAsync(uri).Result;
                response.EnsureSuccessStatusCode();

                text = response.Content.ReadAsStringAsync().Result;
                List<PriceListDetailDto> importingPriceListDetailsFromReseller = JsonConvert.DeserializeObject<List<PriceListDetailDto>>(text);



                List<PriceListDetailDto> pricelistdetails = new List<PriceListDetailDto>();

                // Reset so the details timestamp is based only on detail rows and not on the lists
                // stage.
                maxModifyTime = DateTimeOffset.MinValue;
                int productsCount = 0;
                foreach (PriceListDetailDto item in importingPriceListDetailsFromReseller)
                {
                    LogHelper.LogDebug($@"Price List Code {item.PriceListCode} Product Id {item.ProductId} Price {item.Price} ");
                    productsCount++;
                    var pricelistdetail = new PriceListDetailDto()
                    {
                        PriceListId = item.PriceListId,
                        ProductId = item.ProductId,
                        Price = item.Price,
                        ModifyTime = item.ModifyTime,
                    };

                    pricelistdetails.Add(pricelistdetail);
                    // A price detail without ModifyTime is saved but does not move the timestamp.
                    if (pricelistdetail.ModifyTime != null && maxModifyTime < (DateTimeOffset)pricelistdetail.ModifyTime)
                        maxModifyTime = (DateTimeOffset)pricelistdetail.ModifyTime;
                }
                LogHelper.LogInfo($"Downloaded {productsCount} price list details");

                PriceListDetailService priceListDetailService = new(unitOfWork);
                try
                {
                    foreach (PriceListDetailDto pricelistdetail in pricelistdetails)
                    {
                        // If a detail save throws, the remaining details are skipped and the
                        // timestamp is not written, so the same window is fetched again on the
                        // next run.
                        await priceListDetailService.CreateUpdateAsync(pricelistdetail);
                    }

                    if (maxModifyTime != DateTimeOffset.MinValue)
                        SetTimestamp(ApiEntity.PriceListDetails, maxModifyTime.AddSeconds(1));
                }
                catch (Exception ex)
                {
                    LogHelper.LogInfo("Erorr saving price: " + ex.Message);
                }

                #endregion
            }
            catch (Exception e)
            {

                LogHelper.LogError(e.Message);
                if (e.InnerException != null)
                    LogHelper.LogError(e.InnerException.Message);
            }

            LogHelper.LogInfo("Finished importing Prices");
        }

        /// <summary>
        /// Fetches delivery documents for the destination store created in the stored window and
        /// copies each one with its detail rows into new DTOs. It saves them all in a single list
        /// call and advances the timestamp past the newest CreateTime.
        /// </summary>
        private async Task ImportDeliveryDocuments()
        {
            using (var client = new HttpClient())
            {
                try
                {
                    LogHelper.LogInfo("Start importing DeliveryDocuments as EntranceGoods");

                    DateTime lastDate = this.GetTimestamp(ApiEntity.DeliveryDocumentsIn);

                    string uri = $@"{this.urlAddress}DeliveryDocuments/filter?fromDate={this.StringToAPIString(lastDate)}&toDate={this.StringToAPIString(DateTimeOffset.Now.DateTime)}&destinationStoreCode={this.destinationStore}";
                    var response = client.GetAsync(uri).Result;
                    response.EnsureSuccessStatusCode();

                    string text = response.Content.ReadAsStringAsync().Result;
                    List<DeliveryDocumentDto> responseDeliveryDocuments = JsonConvert.DeserializeObject<List<DeliveryDocumentDto>>(text);
                    List<DeliveryDocumentDto> deliveryDocuments = new List<DeliveryDocumentDto>();

                    var s = new DeliveryDocumentService(unitOfWork);
                    // This is the size of the whole response, so the log line inside the loop
                    // repeats the same total once per document.
                    int deliveryDocumentCount = responseDeliveryDocuments.Count;
                    DateTimeOffset maxModifyTime = DateTimeOffset.MinValue;
                    foreach (var deliveryDocument in responseDeliveryDocuments)
                    {
                        LogHelper.LogDebug($"Processing Delivery Document: {deliveryDocument.DeliveryDocumentId}");

                        DeliveryDocumentDto deliveryDocumentDTO = new DeliveryDocumentDto
                        {
                            ExternalId = deliveryDocument.DeliveryDocumentId.ToString(),
                            DocumentNumber = deliveryDocument.DocumentNumber,
                            SourceStoreCode = deliveryDocument.SourceStoreCode,
                            DestinationStoreCode = deliveryDocument.DestinationStoreCode,
                            Notes = deliveryDocument.Notes,
                            PackageCount = deliveryDocument.PackageCount,
                            CreateTime = deliveryDocument.CreateTime,
                            DocumentDate = deliveryDocument.DocumentDate,
                            DeliveryDocumentDetails = new List<DeliveryDocumentDetailDto>()
                        };


                        // A document whose DeliveryDocumentDetails is null throws here. The outer
                        // catch logs it, so nothing from this response is saved and the timestamp
                        // stays unchanged.
                        foreach (DeliveryDocumentDetailDto detail in deliveryDocument.DeliveryDocumentDetails)
                        {
                            // The detail's numeric id becomes the string ExternalId of the copy.
                            deliveryDocumentDTO.DeliveryDocumentDetails.Add(new DeliveryDocumentDetailDto
                            {
                                ExternalId = detail.DeliveryDocumentDetailId.ToString(),
                                RowNumber = detail.RowNumber,
                                ProductCode = detail.ProductCode,
                                Quantity = detail.Quantity,
                                ShipmentDate = detail.ShipmentDate
                            });
                        }

                        deliveryDocuments.Add(deliveryDocumentDTO);

                        // The window is advanced by CreateTime, not by a modify time, so changes
                        // to a document already created before the stored timestamp fall outside
                        // later windows.
                        if (deliveryDocument.CreateTime > maxModifyTime)
                            maxModifyTime = deliveryDocument.CreateTime;
                        LogHelper.LogInfo($"Downloaded {deliveryDocumentCount} delivery documents");
                    }

                    // All documents are passed in one call. If it throws, the timestamp below is
                    // not reached and the next run asks for the same window again.
                    await s.CreateUpdateListAsync(deliveryDocuments);

                    if (maxModifyTime != DateTimeOffset.MinValue)
                        SetTimestamp(ApiEntity.DeliveryDocumentsIn, maxModifyTime.AddSeconds(1));

                    LogHelper.LogInfo("Finished import of DeliveryDocuments");
                }
                catch (Exception e)
                {
                    LogHelper.LogError("Error occurred during delivery documents import: " + e.Message);
                    if (e.InnerException != null)
                        LogHelper.LogError(e.InnerException.Message);
                }
            }
        }

        /// <summary>
        /// Formats a time as month-day-year with 24-hour time to the second, dropping fractions,
        /// and percent-encodes it for the query string. For example, a time of 10:15:01 is sent as
        /// 10%3A15%3A01, and the space before it becomes %20.
        /// </summary>
        private string StringToAPIString(DateTime dateTimeStr)
        {
            // The colon in a .NET custom format is the culture's time separator, so a culture that
            // uses a dot would produce dots, which the last Replace turns into dashes.
            return dateTimeStr.ToString("MM-dd-yyyy HH:mm:ss")
                .Replace(" ", "%20")
                .Replace(":", "%3A")
                .Replace(".", "-");
        }
    }
}
