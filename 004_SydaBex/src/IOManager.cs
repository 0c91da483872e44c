/*
 * Moves catalogue and price data between DTOs and the database through one XPO unit of work for a
 * named partner. The constructor sets up logging from the partner's configuration section, then
 * picks or builds the unit of work, then loads default lookup records and registry collections, in
 * that order, before any other method can run. Save methods look up existing rows by code, update
 * or create them in that unit of work and commit. Get methods read rows and map them into DTOs.
 * All methods share the instance's unit of work, so changes made by one call are seen by later
 * calls on the same instance.
 */
using System;
using System.Threading.Tasks;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using Microsoft.Extensions.Configuration;
using NLog;
using DevExpress.Xpo.DB;
using NLog.Extensions.Logging;
using System.IO;
using System.Net.Mail;
using System.Linq;
using System.Collections.Generic;
using SydaBex.Models;
using DevExpress.Data.Filtering;
using NLog.LayoutRenderers;
using ZalleVel.Intermediate;
using DevExpress.Data.Browsing;
using DevExpress.Xpo.Metadata;
using MailKit.Net.Smtp;
using DevExpress.Data.Async.Helpers;

namespace SydaBex
{
    public partial class IOManager
    {
        /// <summary>
        /// Read from the connection-strings section of the configuration under the name
        /// voucherGeneratorId; null when that entry is absent.
        /// </summary>
        public string voucherGeneratorId;
        /// <summary>
        /// The single session used by every query and save in this class; nothing is written to the
        /// database until a Save method calls CommitChangesAsync.
        /// </summary>
        protected UnitOfWork unitOfWork;
        protected string Partner;
        protected string ConnectionString;
        /// <summary>
        /// The default lookup records are filled by ReadDefaults; each stays null when no row
        /// matches its code.
        /// </summary>
        protected ProductSubfamilies? defaultProductSubfamily;
        protected Vats? defaultVat;
        protected SizeClasses? defaultSizeClass;
        protected Seasons? defaultSeason;
        protected Sizes? defaultSize;
        protected Colors? defaultColor;
        protected BarcodeTypes? defaultBarcodeType;
        protected Countries? defaultCountry;
        protected Stores? defaultStore;
        protected PriceLists? defaultB2CPriceList;
        protected PriceLists? defaultACQPriceList;

        /// <summary>
        /// Registry collections bound to the shared unit of work, created once by
        /// LoadRegistryCollections after the defaults are read.
        /// </summary>
        XPCollection<ProductFamilies> productFamilies;
        XPCollection<ProductSubfamilies> productSubfamilies;
        XPCollection<Vats> vats;
        XPCollection<ProducerLines> producerLines;
        XPCollection<UnitsOfMeasure> unitsOfMeasures;
        XPCollection<ProductGroups> productGroups;
        XPCollection<ProductTypes> productTypes;
        XPCollection<SizeClasses> sizeClasses;
        XPCollection<Seasons> seasons;
        XPCollection<ProductAttributes1> productAttributes1;
        XPCollection<ProductAttributes2> productAttributes2;
        XPCollection<ProductAttributes3> productAttributes3;
        XPCollection<ProductAttributes4> productAttributes4;
        XPCollection<ProductAttributes5> productAttributes5;
        XPCollection<ProductAttributes6> productAttributes6;
        XPCollection<ProductAttributes7> productAttributes7;
        XPCollection<ProductAttributes8> productAttributes8;
        XPCollection<ProductAttributes9> productAttributes9;
        

        /// <summary>
        /// Pass a unitOfWork to reuse an existing session; otherwise a new data layer is built from
        /// connectionString.
        /// </summary>
        public IOManager(string connectionString, string partner, UnitOfWork unitOfWork = null)
        {
            // Runs first so that the log lines below already use the partner-specific logger
            // configuration.
            InitLogger(partner);
            LogHelper.LogInfo("");
            LogHelper.LogInfo($"[{partner}] STARTING PROCESS v22.11.22");

            if (unitOfWork == null)
            {
                // SchemaAlreadyExists makes XPO use the existing tables and never create or alter
                // schema.
                IDataLayer objectLayer = XpoDefault.GetDataLayer(connectionString, AutoCreateOption.SchemaAlreadyExists);
                // Sets the process-wide default data layer, which the parameterless UnitOfWork
                // below binds to; it also affects any other code that uses XpoDefault.
                XpoDefault.DataLayer = objectLayer;
                this.unitOfWork = new UnitOfWork();
            }
            else
            {
                this.unitOfWork = unitOfWork;
            }

            this.Partner = partner;
            this.ConnectionString = connectionString;
            this.voucherGeneratorId = Program.Config.GetConnectionString("voucherGeneratorId");

            // Blocks until every default lookup has finished, so later methods can rely on the
            // default fields being set (or null).
            ReadDefaults().Wait();
            LoadRegistryCollections();
        }

        /// <summary>
        /// Static because it runs before any instance state is set and only touches Program.Config
        /// and the global NLog configuration.
        /// </summary>
        private static void InitLogger(string partner)
        {
            try
            {
                // The configuration is built only once per process; later instances reuse it even
                // if they name a different partner.
                if (Program.Config == null)
                {
                    Program.Config = new ConfigurationBuilder()
                        .SetBasePath(Directory.GetCurrentDirectory())
                        .AddJsonFile("appsettings.json", optional: true, reloadOnChange: true)
                        .AddEnvironmentVariables()
                        .Build();
                }
                // The NLog section name is "logger" followed by the partner, so partner "ABC"
                // reads the section "loggerABC".
                LogManager.Configuration = new NLogLoggingConfiguration(Program.Config.GetSection("logger" + partner));
            }
            catch (Exception exc)
            {
                // Configuration errors are logged and swallowed, so construction carries on with
                // whatever logging setup NLog already has.
                LogHelper.LogError($"Error reading logger configuration", exc);
            }
        }

        private void LoadRegistryCollections()
        {
            this.productFamilies = new XPCollection<ProductFamilies>(unitOfWork);
            this.productSubfamilies = new XPCollection<ProductSubfamilies>(unitOfWork);
            this.producerLines = new XPCollection<ProducerLines>(unitOfWork);
            this.unitsOfMeasures = new XPCollection<UnitsOfMeasure>(unitOfWork);
            this.productGroups = new XPCollection<ProductGroups>(unitOfWork);
            this.productTypes = new XPCollection<ProductTypes>(unitOfWork);
            this.vats = new XPCollection<Vats>(unitOfWork);
            this.sizeClasses = new XPCollection<SizeClasses>(unitOfWork);
            this.seasons = new XPCollection<Seasons>(unitOfWork);
            this.productAttributes1 = new XPCollection<ProductAttributes1>(unitOfWork);
            this.productAttributes2 = new XPCollection<ProductAttributes2>(unitOfWork);
            this.productAttributes3 = new XPCollection<ProductAttributes3>(unitOfWork);
            this.productAttributes4 = new XPCollection<ProductAttributes4>(unitOfWork);
            this.productAttributes5 = new XPCollection<ProductAttributes5>(unitOfWork);
            this.productAttributes6 = new XPCollection<ProductAttributes6>(unitOfWork);
            this.productAttributes7 = new XPCollection<ProductAttributes7>(unitOfWork);
            this.productAttributes8 = new XPCollection<ProductAttributes8>(unitOfWork);
            this.productAttributes9 = new XPCollection<ProductAttributes9>(unitOfWork);
        }

        /// <summary>
        /// Each lookup is awaited in turn on the shared unit of work. Protected virtual so a
        /// derived class can choose different defaults.
        /// </summary>
        protected virtual async Task ReadDefaults()
        {
            // Stores the B2C price list currently valid for store 1 in a static property, so it is
            // shared by every IOManager in the process.
            Products.B2CPriceList = await GetB2CPriceList(this.unitOfWork, 1);
            defaultProductSubfamily = unitOfWork.FindObject<ProductSubfamilies>(CriteriaOperator.Parse("Code='-'"));

            // The LINQ lookup for code "-" runs after the criteria lookup above, and its result is
            // the value the field keeps.
            ProductSubfamilies productSubfamilies = await unitOfWork.Query<ProductSubfamilies>().FirstOrDefaultAsync(x => x.Code == "-");
            defaultProductSubfamily = productSubfamilies;

            Vats vat = await unitOfWork.Query<Vats>().FirstOrDefaultAsync(x => x.Code == "22");
            defaultVat=vat;

            SizeClasses sizeClass = await unitOfWork.Query<SizeClasses>().FirstOrDefaultAsync(x => x.Code == "-");
            defaultSizeClass=sizeClass;

            Seasons season = await unitOfWork.Query<Seasons>().FirstOrDefaultAsync(x => x.Code == "-");
            defaultSeason=season;

            Sizes size = await unitOfWork.Query<Sizes>().FirstOrDefaultAsync(x => x.Code == "-");
             defaultSize=size;

            Colors color = await unitOfWork.Query<Colors>().FirstOrDefaultAsync(x => x.Code == "-");
            defaultColor=color;

            BarcodeTypes barCode = await unitOfWork.Query<BarcodeTypes>().FirstOrDefaultAsync(x => x.Code == "E13");
           defaultBarcodeType=barCode;

            Countries country = await unitOfWork.Query<Countries>().FirstOrDefaultAsync(x => x.CodeISO2 == "IT");
             defaultCountry=country;
            // Fetched by primary key 1 rather than by code; null if no store has that key.
            Stores store = await unitOfWork.GetObjectByKeyAsync<Stores>(1);
             defaultStore=store;
            PriceLists priceLists = await unitOfWork.Query<PriceLists>().FirstOrDefaultAsync(x => x.Code == "B2C");
             defaultB2CPriceList=priceLists;

            priceLists = await unitOfWork.Query<PriceLists>().FirstOrDefaultAsync(x => x.Code == "ACQ");
            defaultACQPriceList=priceLists;
        }
        /// <summary>
        /// Returns the first B2C price list of the given store whose StartDate is before now and
        /// EndDate after now, both strict, or null when none matches.
        /// </summary>
        public static async Task<B2CPriceLists> GetB2CPriceList(UnitOfWork unitOfWork, int storeId)
        {
            return await unitOfWork.Query<B2CPriceLists>().FirstOrDefaultAsync(x => x.StoreId.StoreId == storeId && x.StartDate < DateTime.Now && x.EndDate > DateTime.Now);
        }

        public List<PriceDto> GetPrices(string storeCode, DateTime updatedBefore, DateTime updatedAfter)
        {

            // The WHERE clause compares the store code with the storeCode argument bound as @p0; a
            // null storeCode drops the store filter and returns prices for every store. Rows are
            // kept only when ModifyTime lies between @p1 (updatedAfter) and @p2 (updatedBefore).
            string exec = @"
                    select s.Code,P.Code,pld.Price,pld.ModifyTime
                    from B2CPriceLists b2cp
                        join Stores S 
                    on b2cp.StoreId = s.StoreId
                        join PriceLists pl
                    on pl.PriceListId = b2cp.PriceListId
                        join PriceListsDetails pld
                    join Products P
                        on P.ProductId = PLD.ProductId
                    on pl.PriceListId = pld.PriceListId
                        where
                            ((s.Code = @p0 AND @p0 is not null) OR @p0 is null)
                            and PLD.ModifyTime between @p1 and @p2";
            // Arguments bind in order to @p0, @p1 and @p2. SQL BETWEEN includes both end times.
            // Each PricesOut row maps one to one to a PriceDto, with the product code going into
            // ProductId.
            return unitOfWork.GetObjectsFromQuery<PricesOut>(exec, storeCode, updatedAfter, updatedBefore)
                .Select(x => new PriceDto
                {
                    StoreCode = x.StoreCode,
                    ProductId=x.ProductCode,
                    Price = x.Price,
                    ModifyTime=x.ModifyTime
                })
                .ToList();
        }
        /// <summary>
        /// Upserts families by Code and their subfamilies by ExternalId, linking each subfamily to
        /// the family it came with.
        /// </summary>
        public async Task SaveProductFamiliesAndSubfamiliesInDb(IList<ProductFamilyDto> apiProductFamilies)
        {
             // Fresh collections are loaded here, so this method sees the current database rows
             // rather than the registry fields.
             XPCollection<ProductFamilies> productFamilies = new XPCollection<ProductFamilies>(unitOfWork);
             XPCollection<ProductSubfamilies> productSubfamilies = new XPCollection<ProductSubfamilies>(unitOfWork);

             foreach (ProductFamilyDto apiProductFamily in apiProductFamilies)
             {
                 // An existing family with the same Code is updated in place; otherwise a new one
                 // is created in the unit of work.
                 ProductFamilies productFamily = productFamilies.FirstOrDefault(x => x.Code == apiProductFamily.Code);
                 if (productFamily == null)
                     productFamily = new ProductFamilies(unitOfWork);

                 productFamily.Code = apiProductFamily.Code;
                 productFamily.Name = apiProductFamily.Name;
                 productFamily.IsEnabled = true;
                 productFamily.IsInventoriable = true;

                 if(apiProductFamily.ProductSubfamilies !=null)
                 {
                     foreach (Models.ProductSubfamilyDto apiProductSubfamily in apiProductFamily.ProductSubfamilies)
                     {
                         // The subfamily is matched by Code against the DTO's ExternalId, so an
                         // existing subfamily listed under another family is moved to this one.
                         ProductSubfamilies productSubfamily = productSubfamilies.FirstOrDefault(x => x.Code == apiProductSubfamily.ExternalId);
                         if (productSubfamily == null)
                             productSubfamily = new ProductSubfamilies(unitOfWork);

                         productSubfamily.Code = apiProductSubfamily.ExternalId;
                         productSubfamily.Name = apiProductSubfamily.Name;
                         productSubfamily.IsEnabled = true;
                         productSubfamily.ProductFamilyId = productFamily;
                     }
                 }
                // The commit runs once per family, so families handled before a failure stay saved
                // when a later one throws.
                await unitOfWork.CommitChangesAsync();
             }

         }
        /// <summary>
        /// Upserts subfamilies against the registry collection loaded at construction. New rows are
        /// added to it, so a repeated ExternalId later in the same list updates that row instead of
        /// creating a second one.
        /// </summary>
        public async Task SaveProductSubfamiliesInDb(IList<ProductSubfamilyDto> apiProductSubfamilies)
        {
            foreach (ProductSubfamilyDto apiProductSubfamily in apiProductSubfamilies)
            {
                ProductSubfamilies productSubfamily = productSubfamilies.FirstOrDefault(x => x.Code == apiProductSubfamily.ExternalId);
                if (productSubfamily == null)
                {
                    productSubfamily = new ProductSubfamilies(unitOfWork);
                    productSubfamily.Code = apiProductSubfamily.ExternalId;
                    productSubfamily.IsEnabled = true;
                    productSubfamilies.Add(productSubfamily);
                }

                productSubfamily.Name = apiProductSubfamily.Name;

                // The parent family is found by the DTO's ExternalFamilyCode through a fresh
                // query, so families saved earlier on this instance are found too.
                productSubfamily.ProductFamilyId = unitOfWork.Query<ProductFamilies>().FirstOrDefault(x => x.Code == apiProductSubfamily.ExternalFamilyCode);
                // A missing family throws before the commit below, so nothing from this batch is
                // committed.
                if (productSubfamily.ProductFamilyId == null)
                    RaiseEntityNotExists("ProductFamily", apiProductSubfamily.ExternalFamilyCode);
            }
            await unitOfWork.CommitChangesAsync();
        }

        /// <summary>
        /// Upserts producers by ExternalId and their lines by Code, then commits the whole batch
        /// once at the end.
        /// </summary>
        public async Task SaveProducerAndProducerLinesInDb(IList<ProducerDto> apiProducers)
        {
            XPCollection<Producers> producers = new XPCollection<Producers>(unitOfWork);
            XPCollection<ProducerLines> producerLines = new XPCollection<ProducerLines>(unitOfWork);

            foreach (ProducerDto apiProducer in apiProducers)
            {
                Producers producer = producers.FirstOrDefault(x => x.Code == apiProducer.ExternalId);
                if (producer == null)
                {
                    producer = new Producers(unitOfWork);
                    // Adding the new producer to the local collection lets a later DTO with the
                    // same ExternalId find and update it in this batch.
                    producers.Add(producer);
                }
                producer.Code = apiProducer.ExternalId;
                producer.Name = apiProducer.Name;

                if (apiProducer.ProducerLines != null)
                {
                    foreach (ProducerLineDto apiProducerLine in apiProducer.ProducerLines)
                    {
                        // Lines are matched by Code alone across all producers, so a code seen
                        // again under a different producer reassigns that line to it.
                        ProducerLines producerLine = producerLines.FirstOrDefault(x => x.Code == apiProducerLine.Code);
                        if (producerLine == null)
                        {
                            producerLine = new ProducerLines(unitOfWork);
                            producerLines.Add(producerLine);
                        }
                        producerLine.ProducerId = producer;
                        producerLine.Code = apiProducerLine.Code;
                        producerLine.Name = apiProducerLine.Name;
                    }

                }
            }

            await unitOfWork.CommitChangesAsync();
        }
        /// <summary>
        /// Loads all companies and filters them in memory to those whose type code is "SUP",
        /// mapping each to a SupplierDto.
        /// </summary>
        public List<SupplierDto> GetSuppliersFromDB()
        {
            List<SupplierDto> suppliers = new List<SupplierDto>();
            XPCollection<Companies> companies = new XPCollection<Companies>(unitOfWork);

            foreach (Companies company in companies.Where(x => x.Type.Code == "SUP"))
            {
                SupplierDto supplier = new SupplierDto()
                {
                    CompanyId = company.CompanyId,
                    Code = company.Code,
                    ExternalId = company.ExternalCode,
                    Name = company.Name,
                    Description = company.Description,
                    VatCode = company.VatCode,
                    FiscalCode = company.FiscalCode,
                    Address = company.Address,
                    PostalCode = company.PostalCode,
                    City = company.City,
                    RegionCode = company.RegionCode,
                    CountryISO = company.CountryId.Code,
                    Tel = company.Tel,
                    Fax = company.Fax,
                    Email = company.Email
                };

                suppliers.Add(supplier);
            }

            return suppliers;
        }

        /// <summary>
        /// Builds one ProducerDto per producer with its lines nested inside. ExternalId takes the
        /// Code value for both producers and lines.
        /// </summary>
        public List<ProducerDto> GetProducersFromDb()
        {
            XPCollection<Producers> producers = new XPCollection<Producers>(unitOfWork);
            XPCollection<ProducerLines> producerLines = new XPCollection<ProducerLines>(unitOfWork);

            List<ProducerDto> apiProducers = new List<ProducerDto>();
            foreach (Producers producer in producers)
            {
                ProducerDto apiProducer = new ProducerDto()
                {
                    ProducerId = producer.ProducerId,
                    ExternalId = producer.Code,
                    Name = producer.Name,
                    ProducerLines = new List<ProducerLineDto>()
                };
                foreach (ProducerLines producerLine in producer.ProducerLinesCollection)
                {
                    apiProducer.ProducerLines.Add(new ProducerLineDto()
                    {
                        ProducerLineId = producerLine.ProducerLineId,
                        Code = producerLine.Code,
                        ExternalId = producerLine.Code,
                        Name = producerLine.Name,
                        ProducerId = producerLine.ProducerId.ProducerId
                    });
                }
                apiProducers.Add(apiProducer);
            }
            return apiProducers;
        }
        /// <summary>
        /// Returns containers modified strictly between fromDate and toDate whose type code is
        /// "PIL" or "PAL" in any letter case, each with its detail rows.
        /// </summary>
        public List<ProductContainerDto> GetPickingListsFromDB(DateTime fromDate, DateTime toDate)
        {
            List<ProductContainerDto> productContainerDtos = new List<ProductContainerDto>();
            XPQuery<ProductContainers> productContainers = new XPQuery<ProductContainers>(unitOfWork);
            XPQuery<ProductContainerDetails> productContainerDetails = new XPQuery<ProductContainerDetails>(unitOfWork);

            foreach (ProductContainers productContainer in productContainers.Where(x => x.ModifyTime > fromDate && x.ModifyTime < toDate &&
                                                                                            (x.ProductContainerTypeId.Code.ToUpper() == "PIL" || 
                                                                                             x.ProductContainerTypeId.Code.ToUpper() == "PAL")))
            {
                ProductContainerDto productContainerDto = new ProductContainerDto()
                {
                    ProductContainerId = productContainer.ProductContainerId,
                    ProductContainerName = productContainer.ProductContainerName,
                    StoreCode = productContainer.StoreId.Code,
                    DeliveryStoreCode = productContainer.DeliveryStoreId?.Code,
                    CreateTime = productContainer.CreateTime,
                    ModifyTime = productContainer.ModifyTime,
                    ProductContainerDetails = new List<ProductContainerDetailDto>()
                };

                foreach (ProductContainerDetails productContainerDetail in productContainer.ProductContainerDetailsCollection)
                {
                   
                    // One barcode lookup is made per detail row, matched on its style; a style
                    // with no barcode leaves Barcode unset on the DTO.
                    StyleBarcodes styleBarcode = unitOfWork.FindObject<StyleBarcodes>(CriteriaOperator.Parse("StyleId=?", productContainerDetail.StyleId));

                    ProductContainerDetailDto productContainerDetailDto = new ProductContainerDetailDto()
                    {
                        ProductCode = productContainerDetail.StyleId.ProductId.Code,
                        Quantity = productContainerDetail.Quantity,
                        RowNumber = productContainerDetail.RowId
                    };
                    if (styleBarcode != null)
                    {
                        productContainerDetailDto.Barcode = styleBarcode.Barcode;
                    }
                    productContainerDto.ProductContainerDetails.Add(productContainerDetailDto);

                }
                productContainerDtos.Add(productContainerDto);

            }
            return productContainerDtos;

        }

        /// <summary>
        /// Always throws, so a caller stops at the first reference it cannot resolve.
        /// </summary>
        private void RaiseEntityNotExists(string entityName, string value)
        {
            throw new Exception($"{entityName} with ExternalId {value} does not exist in MELRATRA");
        }

        /// <summary>
        /// Creates or updates every product in the shared unit of work, then commits them all in
        /// one call at the end.
        /// </summary>
        public async Task SaveProductsInDb(IList<CreateUpdateProductDto> apiProducts)
        {
            int processed = 0;
            foreach (CreateUpdateProductDto apiProduct in apiProducts)
            {
                CreateOrUpdateProduct(apiProduct);
                processed++;
                // Progress is printed every 100 items and after the last one; for 250 products it
                // prints at 100, 200 and 250.
                if (processed % 100 == 0 || processed == apiProducts.Count)
                {
                    Console.WriteLine($"Processed {processed} / {apiProducts.Count}");
                }
            }
            // One commit for the whole list: if a product throws earlier, this commit is never
            // reached.
            await unitOfWork.CommitChangesAsync();
        }
    }
}
