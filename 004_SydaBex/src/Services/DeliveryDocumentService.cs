/*
 * Imports delivery documents that move goods from a warehouse store to a different destination
 * store, and reads them back as DTOs. CreateUpdateAsync drives the write path:
 * ValidateDeliveryDocument resolves and checks both stores and rejects live duplicates,
 * CreateDocumentHeader builds the header, and CreateDeliveryDocumentDetails resolves each line's
 * style, price and lot and then fills in row numbers. The unit of work is then committed and
 * certified inside one explicit transaction. GetAsync and GetListAsync read entities and map them
 * through MapXpoToDto. All methods share the unit of work given to the constructor, and country
 * VAT rates turn a net value into the stored VAT-inclusive Price and back.
 */
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using ZalleVel.MELRATRA;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SydaBex.Services
{
    /// <summary>
    /// Implements the create, read and list contract for delivery documents keyed by Guid and
    /// filtered by date and store. Every query, new object and transaction goes through the unit of
    /// work passed to the constructor, together with the collections and default price list read
    /// from it.
    /// </summary>
    public class DeliveryDocumentService : BaseService, ICruService<DeliveryDocumentDto, Guid, DateStoreListFilter>
    {
        /// <summary>
        /// Country VAT rows, searched in memory by VAT id and country whenever a line price is
        /// converted in either direction.
        /// </summary>
        private XPCollection<CountryVats> countryVatsXpo;
        /// <summary>
        /// Stores, searched in memory by Code during validation only.
        /// </summary>
        private XPCollection<Stores> storesXpo;

        // Default Price List
        private PriceLists _defaultACQPriceList;


        /// <summary>
        /// Both collections are bound to the given unit of work. The default price list is read
        /// once here, and every later call on this instance uses that same object.
        /// </summary>
        public DeliveryDocumentService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
            countryVatsXpo = new XPCollection<CountryVats>(unitOfWork);
            storesXpo = new XPCollection<Stores>(unitOfWork);
            ReadDefaults();
        }

        private void ReadDefaults()
        {
            // FindObject yields null when no price list has Code ACQ.
            _defaultACQPriceList = unitOfWork.FindObject<PriceLists>(CriteriaOperator.Parse("Code='ACQ'"));
        }


        public async Task<DeliveryDocumentDto> GetAsync(Guid id)
        {
            DeliveryDocuments deliveryDocument = await unitOfWork.Query<DeliveryDocuments>().FirstOrDefaultAsync(x => x.DeliveryDocumentId == id);

            if (deliveryDocument == null)
            {
                // A missing id is raised as an error rather than returned as null.
                throw new Exception($"Delivery Document with id {id} not found");
            }

            return await MapXpoToDto(deliveryDocument);
        }

        public async Task<List<DeliveryDocumentDto>> GetListAsync(DateStoreListFilter filter)
        {
            var query = unitOfWork.Query<DeliveryDocuments>().AsQueryable();

            if (filter.FromDate.HasValue)
            {
                // Both date bounds are exclusive and compare against CreateTime, which holds the
                // import time. A document created exactly at FromDate or ToDate is therefore left
                // out.
                query = query.Where(x => x.CreateTime > filter.FromDate.Value);
            }

            if (filter.ToDate.HasValue)
            {
                query = query.Where(x => x.CreateTime < filter.ToDate.Value);
            }

            if (!String.IsNullOrEmpty(filter.DestinationStoreCode))
            {
                // An unknown store code throws instead of giving an empty list, so a misspelled
                // code shows up as an error.
                if (!await unitOfWork.Query<Stores>().AnyAsync(x => x.Code == filter.DestinationStoreCode))
                {
                    throw new Exception("Destination Store Code does not exist");
                }
    
                query = query.Where(x => x.DestinationStoreId.Code == filter.DestinationStoreCode);
            }
    
            if (!String.IsNullOrEmpty(filter.SourceStoreCode))
            {
                if (!await unitOfWork.Query<Stores>().AnyAsync(x => x.Code == filter.SourceStoreCode))
                {
                    throw new Exception("Source Store does not exist");
                }

                // StoreId on the header is the source store.
                query = query.Where(x => x.StoreId.Code == filter.SourceStoreCode);
            }

            // Results are sorted by LastUpdateTime, not by the CreateTime used for filtering.
            var deliveryDocuments = await query.OrderBy(x => x.LastUpdateTime).ToListAsync();

            List<DeliveryDocumentDto> deliveryDocumentsDto = new List<DeliveryDocumentDto>();
            // Documents are mapped one after another. Each line costs two further queries, so the
            // time grows with the total number of lines.
            foreach (var deliveryDocument in deliveryDocuments)
            {
                var deliveryDocumentDto = await MapXpoToDto(deliveryDocument);

                deliveryDocumentsDto.Add(deliveryDocumentDto);
            }

            return deliveryDocumentsDto;
        }

        /// <summary>
        /// Copies header fields into a DTO, then adds one detail DTO per line, with the barcode and
        /// lot looked up separately and the net value rebuilt from the stored Price.
        /// </summary>
        private async Task<DeliveryDocumentDto> MapXpoToDto(DeliveryDocuments deliveryDocumentXpo)
        {
            DeliveryDocumentDto deliveryDocumentDto = new DeliveryDocumentDto
            {
                DeliveryDocumentId = deliveryDocumentXpo.DeliveryDocumentId,
                ExternalId = deliveryDocumentXpo.ExternalCode,
                DocumentNumber = deliveryDocumentXpo.DocumentNumber.ToString(),
                SourceStoreCode = deliveryDocumentXpo.StoreId.Code,
                DestinationStoreCode = deliveryDocumentXpo.DestinationStoreId.Code,
                DocumentDate = deliveryDocumentXpo.DepartDate,
                PackageCount = deliveryDocumentXpo.PackageCount,
                Discount = deliveryDocumentXpo.Discount,
                Notes = deliveryDocumentXpo.Notes,
                CarrierCode = deliveryDocumentXpo.CarrierId?.Code,
                CreateTime = deliveryDocumentXpo.CreateTime,
                DeliveryDocumentDetails = new List<DeliveryDocumentDetailDto>()
            };

            foreach (DeliveryDocumentDetails deliveryDetailXpo in deliveryDocumentXpo.DeliveryDocumentDetailsCollection)
            {
                // Only the first barcode found for the style is reported. A style with no barcode
                // gives a null Barcode.
                StyleBarcodes barcode = await unitOfWork.Query<StyleBarcodes>().FirstOrDefaultAsync(x => x.StyleId == deliveryDetailXpo.StyleId);
                // LotCode is the season's Code, while CreateDeliveryDocumentDetail matches lots to
                // seasons by Name.
                Seasons season = await unitOfWork.Query<Seasons>().FirstOrDefaultAsync(x => x.SeasonId == deliveryDetailXpo.SeasonId);

                // Example: a stored Price of 12.20 at a rate of 22 gives 12.20 / 1.22 = 10.00 for
                // NetUnitValueVatExcluded.
                DeliveryDocumentDetailDto deliveryDocumentDetail = new DeliveryDocumentDetailDto
                {
                    DeliveryDocumentDetailId = deliveryDetailXpo.DeliveryDocumentDetailsId,
                    ExternalId = deliveryDetailXpo.ExternalCode,
                    Barcode = barcode?.Barcode,
                    ProductCode = deliveryDetailXpo.StyleId.ProductId.Code,
                    ColorCode = deliveryDetailXpo.StyleId.ColorId.Code,
                    SizeCode = deliveryDetailXpo.StyleId.SizeId.Code,
                    Quantity = deliveryDetailXpo.Quantity,
                    RowNumber = deliveryDetailXpo.RowId,
                    UnitOfMeasure = deliveryDetailXpo.StyleId.ProductId.UnitOfMeasureId?.Code,
                    LotCode = season?.Code,
                    GrossUnitValueVatExcluded = deliveryDetailXpo.GrossUnitValueVatExcluded,
                    // Price is stored with VAT, so it is taken back by the rate of the same country VAT the
                    // writer used; with no such row it is read as it is.
                    NetUnitValueVatExcluded = Math.Round(deliveryDetailXpo.Price / (1 + Convert.ToDecimal(countryVatsXpo.FirstOrDefault(x => x.VatId == deliveryDetailXpo.StyleId.ProductId.VatId && x.CountryId == deliveryDocumentXpo.StoreId.CompanyId.CountryId)?.Rate ?? 0) / 100M), 2),
                };

                deliveryDocumentDto.DeliveryDocumentDetails.Add(deliveryDocumentDetail);
            }
            return deliveryDocumentDto;
        }

        /// <summary>
        /// Validates the DTO, builds the header and lines in the unit of work, and then commits and
        /// certifies them together. A failure in validation or in building throws before any
        /// transaction is opened.
        /// </summary>
        public async Task<DeliveryDocumentDto> CreateUpdateAsync(DeliveryDocumentDto deliveryDocumentDto)
        {
            if (deliveryDocumentDto == null)
            {
                throw new ArgumentException("DeliveryDocumentDto cannot be null");
            }

            LogHelper.LogInfo($"Saving Delivery Document: {deliveryDocumentDto.DocumentNumber} Date: {deliveryDocumentDto.CreateTime.Date.ToString("dd/MM/yyyy")}. Source: {deliveryDocumentDto.SourceStoreCode} Destination: {deliveryDocumentDto.DestinationStoreCode}");
            // Validations
            DeliveryDocumentValidationResult validationResult = await ValidateDeliveryDocument(deliveryDocumentDto);

            // Save document
            DeliveryDocuments deliveryDocumentXpo = CreateDocumentHeader(deliveryDocumentDto, validationResult.SourceStore, validationResult.DestinationStore);

            // CreateDocumentHeader always assigns a new Guid. Copying it here lets the
            // certification call and the caller use the saved id, and it replaces any id the
            // caller sent.
            deliveryDocumentDto.DeliveryDocumentId = deliveryDocumentXpo.DeliveryDocumentId;            
            // Lines need the header object and the source store, whose company country selects the
            // VAT rate.
            await CreateDeliveryDocumentDetails(deliveryDocumentDto, validationResult.SourceStore, deliveryDocumentXpo);

            // Commit changes to get default values
            await unitOfWork.ExplicitBeginTransactionAsync();
            try
            {
                // Committing first writes the header and lines, so the stored procedure can find
                // them by id within the same transaction.
                await unitOfWork.CommitChangesAsync();

                // Certification runs after the commit, in the same explicit transaction. If it
                // throws, the document is rolled back too, so a later retry can save it again.
                CertifyDeliveryDocument(deliveryDocumentDto);
                await unitOfWork.ExplicitCommitTransactionAsync();
            }
            catch
            {
                // The rollback undoes the written rows and any certification, and the original
                // exception is rethrown unchanged.
                await unitOfWork.ExplicitRollbackTransactionAsync();
                throw;
            }

            return deliveryDocumentDto;
        }

        /// <summary>
        /// Saves documents in list order, each in its own transaction. An exception from any
        /// document ends the loop and propagates: documents before it stay saved, and later ones
        /// are not tried.
        /// </summary>
        public async Task<List<DeliveryDocumentDto>> CreateUpdateListAsync(List<DeliveryDocumentDto> deliveryDocumentsDto)
        {
            List<DeliveryDocumentDto> deliveryDocumentList = new List<DeliveryDocumentDto>();

            foreach (DeliveryDocumentDto deliveryDocumentDto in deliveryDocumentsDto)
            {
                DeliveryDocumentDto createdDdt = await CreateUpdateAsync(deliveryDocumentDto);
                if (createdDdt != null)
                {
                    deliveryDocumentList.Add(createdDdt);
                    LogHelper.LogInfo("Delivery Document saved successfully: " + createdDdt.DocumentNumber);
                }
            }

            return deliveryDocumentList;
        }

        /// <summary>
        /// Checks the source and destination stores and looks for an existing document. It returns
        /// the two stores for reuse, or throws with a message naming the problem.
        /// </summary>
        private async Task<DeliveryDocumentValidationResult> ValidateDeliveryDocument(DeliveryDocumentDto deliveryDocumentDto)
        {
            DeliveryDocumentValidationResult deliveryDocumentValidationResult = new DeliveryDocumentValidationResult();


            // Is the SourceStore present?
            Stores sourceStore = storesXpo.FirstOrDefault(x => x.Code == deliveryDocumentDto.SourceStoreCode);

            if (sourceStore == null)
            {
                throw new Exception($"IMPORT DDT: SourceStore: {deliveryDocumentDto.SourceStoreCode} non present in IPOS");
            }

            // Only a warehouse store is accepted as the source.
            if (!sourceStore.IsWarehouse)
            {
                throw new Exception($"IMPORT DDT: Source Store: {sourceStore} is not a Warehouse. Skip this document");
            }

            // Is the DestinationStore present
            Stores destStore = storesXpo.FirstOrDefault(x => x.Code == deliveryDocumentDto.DestinationStoreCode);
            if (destStore == null)
            {
                throw new Exception($"IMPORT DDT: DestinationStore: {deliveryDocumentDto.DestinationStoreCode} non present in IPOS");
            }

            // Source and destination are compared by StoreId, so the same store given twice is
            // rejected.
            if (sourceStore.StoreId == destStore.StoreId)
            {
                throw new Exception($"IMPORT DDT: DestinationStore must be different than SourceStore. Store: {deliveryDocumentDto.DestinationStoreCode}");
            }


            // check if this document is already present and not deleted
            DeliveryDocuments deliveryDocument;
            // Duplicate lookup order: by DeliveryDocumentId if one is set, otherwise by
            // ExternalId, otherwise by source store, destination store and DocumentNumber. The last
            // two skip deleted documents. Each lookup returns only the first match.
            if (deliveryDocumentDto.DeliveryDocumentId != System.Guid.Empty)
            {
                // Search by DeliveryDocumentId
                deliveryDocument = await unitOfWork.Query<DeliveryDocuments>().FirstOrDefaultAsync(x => x.DeliveryDocumentId == deliveryDocumentDto.DeliveryDocumentId);

                // An id that matches nothing is an error. An id that matches a live document is
                // rejected below as a duplicate, so only the id of a deleted document gets
                // through.
                if (deliveryDocument == null)
                {
                    throw new Exception("The DeliveryDocument with the specified DeliveryDocumentId does not exist");
                }
            }
            else if (deliveryDocumentDto.ExternalId != null)
            {
                deliveryDocument = await unitOfWork.Query<DeliveryDocuments>().FirstOrDefaultAsync(x => x.ExternalCode == deliveryDocumentDto.ExternalId && !x.DeleteTime.HasValue);
                // Search by ExternalCode of the header
            }
            else
            {
                // Search by Store, Destination and DocumentNumber
                deliveryDocument = await unitOfWork.Query<DeliveryDocuments>().FirstOrDefaultAsync(x => x.StoreId.StoreId == sourceStore.StoreId
     && x.DestinationStoreId.StoreId == destStore.StoreId
     && x.DocumentNumber == deliveryDocumentDto.DocumentNumber && !x.DeleteTime.HasValue);
            }

            if (deliveryDocument != null)
            {
                // Only the lookup by id can return a deleted document, because the other two
                // already exclude deleted ones.
                if (!deliveryDocument.DeleteTime.HasValue)
                {
                    throw new Exception($"Skipping document number: {deliveryDocument.ExternalCode}. Document number: {deliveryDocument.ExternalCode}, Id: {deliveryDocument.DeliveryDocumentId} already exists in IPOS!");
                }
            }

            // The stores found here are handed back so the header and lines can use them without
            // another lookup.
            deliveryDocumentValidationResult.DestinationStore = destStore;
            deliveryDocumentValidationResult.SourceStore = sourceStore;

            return deliveryDocumentValidationResult;

        }

        /// <summary>
        /// Adds one line to the header in the unit of work. It can also fill the header's
        /// DepartDate, link or create a season for the lot, and set the VAT-inclusive Price.
        /// </summary>
        public async Task CreateDeliveryDocumentDetail(Stores sourceStoreXpo, DeliveryDocuments deliveryDocumentXpo, DeliveryDocumentDetailDto deliveryDocumentDetailsDto, Styles styleXpo)
        {
            // for each row check header
            if (deliveryDocumentXpo == null)
            {
                // Without a header, no line is created and nothing is thrown.
                return;
            }

            DeliveryDocumentDetails deliveryDocumentDetailXpo = new DeliveryDocumentDetails(unitOfWork);
            deliveryDocumentDetailXpo.DeliveryDocumentDetailsId = Guid.NewGuid();
            deliveryDocumentDetailXpo.DeliveryDocumentId = deliveryDocumentXpo;
            deliveryDocumentDetailXpo.ExternalCode = deliveryDocumentDetailsDto.ExternalId;
            deliveryDocumentDetailXpo.StyleId = styleXpo;

            // When the header has no date (DateTime.MinValue, the DateTime default), the first
            // line with a ShipmentDate supplies it, and later lines leave it alone.
            if (deliveryDocumentXpo.DepartDate == DateTime.MinValue && deliveryDocumentDetailsDto.ShipmentDate != null)
            {
                deliveryDocumentXpo.DepartDate = deliveryDocumentDetailsDto.ShipmentDate.Value;
            }

            // A missing quantity becomes 0. WorkRevealedQuantity always starts equal to Quantity.
            if (deliveryDocumentDetailsDto.Quantity.HasValue)
            {
                deliveryDocumentDetailXpo.Quantity = deliveryDocumentDetailsDto.Quantity.Value;
                deliveryDocumentDetailXpo.WorkRevealedQuantity = deliveryDocumentDetailsDto.Quantity.Value;
            }
            else
            {
                deliveryDocumentDetailXpo.Quantity = 0;
                deliveryDocumentDetailXpo.WorkRevealedQuantity = 0;
            }

            // Without a RowNumber, RowId keeps the value the new object starts with.
            // SetRowNumbersIfMissing treats 0 as missing.
            if (deliveryDocumentDetailsDto.RowNumber != null)
            {
                deliveryDocumentDetailXpo.RowId = deliveryDocumentDetailsDto.RowNumber.Value;
            }

            if (!string.IsNullOrWhiteSpace(deliveryDocumentDetailsDto.LotCode))
            {
                try
                {
                    // The lot is matched to a season by Name. When no season exists, one is
                    // created through LotService and then linked to this line. Any failure here is
                    // only logged, and the line is still created.
                    Seasons? seasonXpo = unitOfWork.FindObject<Seasons>(CriteriaOperator.Parse("Name=?", deliveryDocumentDetailsDto.LotCode));
                    // The search is by Name and takes the first match.
                    if (seasonXpo == null)
                    {
                        LotService lotService = new LotService(unitOfWork);
                        LotDto lotDto = new LotDto
                        {
                            ExternalId = deliveryDocumentDetailsDto.LotCode,
                            Name = deliveryDocumentDetailsDto.LotCode,
                            ProductBarcode = styleXpo.StyleBarcodesCollection.FirstOrDefault().Barcode,
                            StartDate = deliveryDocumentDetailsDto.LotStartDate,
                            EndDate = null
                        };
                        await lotService.CreateUpdateAsync(lotDto);
                        // After LotService saves the lot, the season is found again by Name to
                        // read its id.
                        deliveryDocumentDetailXpo.SeasonId = unitOfWork.FindObject<Seasons>(CriteriaOperator.Parse("Name=?", deliveryDocumentDetailsDto.LotCode)).SeasonId;
                    }
                    else
                    {
                        deliveryDocumentDetailXpo.SeasonId = seasonXpo.SeasonId;
                    }
                }
                catch (Exception ex)
                {
                    // The line is kept without a season, and saving the document continues.
                    LogError($"Failed to create season for DeliveryDocumentDetailID: {deliveryDocumentDetailsDto.DeliveryDocumentDetailId}", ex);
                }
            }

            // The rate comes from the product's VAT id in the country of the source store's
            // company. Unlike the read mapping, a missing row throws here, which fails the whole
            // document before anything is committed.
            CountryVats countryVat = countryVatsXpo.FirstOrDefault(x => x.VatId == styleXpo.ProductId.VatId && x.CountryId == sourceStoreXpo.CompanyId.CountryId);

            if (countryVat == null)
            {
                throw new Exception("Cannot find country vat for country " + sourceStoreXpo.CompanyId.CountryId.Name + " and VatId " + styleXpo.ProductId.VatId.Name);
            }

            // Example: a Rate of 22 gives 0.22.
            decimal vatPercentage = Convert.ToDecimal(countryVat.Rate) / 100M;

            deliveryDocumentDetailXpo.GrossUnitValueVatExcluded = deliveryDocumentDetailsDto.GrossUnitValueVatExcluded;

            // Price holds the net value with VAT added, rounded to two places: a net of 10.00 at
            // 0.22 gives 12.20. With no net value, Price is left unset.
            if (deliveryDocumentDetailsDto.NetUnitValueVatExcluded != null)
                deliveryDocumentDetailXpo.Price = Math.Round(deliveryDocumentDetailsDto.NetUnitValueVatExcluded.Value * (1 + vatPercentage), 2);

        }

        /// <summary>
        /// Creates the header in the unit of work from the DTO and the already checked stores.
        /// Nothing is written until CreateUpdateAsync commits.
        /// </summary>
        public DeliveryDocuments CreateDocumentHeader(DeliveryDocumentDto deliveryDocumentDto, Stores sourceStoreXpo, Stores destStoreXpo)
        {
            // The default cause is key 8 when the destination store's company has id 1, and key 4
            // otherwise. A cause whose ExternalCode equals CauseExternalId overrides it.
            Causes defaultCause = destStoreXpo.CompanyId.CompanyId == 1 ? unitOfWork.GetObjectByKey<Causes>(8) : unitOfWork.GetObjectByKey<Causes>(4);
            Causes cause = unitOfWork.FindObject<Causes>(CriteriaOperator.Parse("ExternalCode = ?", deliveryDocumentDto.CauseExternalId)) ?? defaultCause;


            DeliveryDocuments deliveryDocumentXpo = new DeliveryDocuments(unitOfWork);
            deliveryDocumentXpo.DeliveryDocumentId = System.Guid.NewGuid();
            deliveryDocumentXpo.ExternalCode = deliveryDocumentDto.ExternalId;
            // CertifyTime starts empty. The stored procedure runs only after the commit.
            deliveryDocumentXpo.CertifyTime = null;
            deliveryDocumentXpo.StoreId = sourceStoreXpo;
            deliveryDocumentXpo.DestinationStoreId = destStoreXpo;
            deliveryDocumentXpo.CauseId = cause;
            deliveryDocumentXpo.DocumentTypeId = 1;
            deliveryDocumentXpo.DepartDate = deliveryDocumentDto.DocumentDate;
            deliveryDocumentXpo.PackageCount = deliveryDocumentDto.PackageCount;
            // CreateTime is the import time and not the document date. GetListAsync filters on
            // this value.
            deliveryDocumentXpo.CreateTime = DateTime.Now;
            deliveryDocumentXpo.Discount = deliveryDocumentDto.Discount;
            deliveryDocumentXpo.Notes = deliveryDocumentDto.Notes;

            // Set Carrier if present            
            deliveryDocumentXpo.CarrierId = unitOfWork.FindObject<Carriers>(CriteriaOperator.Parse("Code=?", deliveryDocumentDto.CarrierCode));
            deliveryDocumentXpo.PackageCount = deliveryDocumentDto.PackageCount;

            // With no DocumentNumber, the header keeps the number it starts with.
            if (!String.IsNullOrEmpty(deliveryDocumentDto.DocumentNumber))
            {
                deliveryDocumentXpo.DocumentNumber = deliveryDocumentDto.DocumentNumber;
            }
            return deliveryDocumentXpo;
        }

        /// <summary>
        /// Resolves the style for each line, fills in missing prices from the ACQ price list, adds
        /// the line, and then numbers any unnumbered rows. An exception on one line stops the rest.
        /// </summary>
        public async Task CreateDeliveryDocumentDetails(DeliveryDocumentDto deliveryDocumentDto, Stores sourceStoreXpo, DeliveryDocuments deliveryDocumentXpo)
        {
            ProductService productService = new ProductService(unitOfWork, true);

            foreach (DeliveryDocumentDetailDto ddtDetailDto in deliveryDocumentDto.DeliveryDocumentDetails)
            {
                // ProductService resolves the style from the line's barcode and its product, color
                // and size codes.
                Styles styleXpo =  await productService.GetStyleAsync(ddtDetailDto.Barcode, ddtDetailDto.ProductCode, ddtDetailDto.ColorCode, ddtDetailDto.SizeCode);

                // When no gross value was sent, the ACQ price list entry for the product fills
                // both gross and net with the same price. With no matching entry, both stay as
                // sent.
                if(ddtDetailDto.GrossUnitValueVatExcluded == null)
                {
                    PriceListsDetails priceListDetail = await unitOfWork.Query<PriceListsDetails>().FirstOrDefaultAsync(x => x.PriceListId == _defaultACQPriceList && x.ProductId.Code == styleXpo.ProductId.Code);
                    if (priceListDetail != null)
                    {
                        // These writes change the caller's DTO, which CreateUpdateAsync also
                        // returns.
                        ddtDetailDto.NetUnitValueVatExcluded = priceListDetail.Price;
                        ddtDetailDto.GrossUnitValueVatExcluded = priceListDetail.Price;
                    }
                }
                // The header and source store come from validation, so every line is priced with
                // the same country.
                await CreateDeliveryDocumentDetail(sourceStoreXpo, deliveryDocumentXpo, ddtDetailDto, styleXpo);

            }
            // Set all rows, that have no RowId, incremental RowId per Product, code.
            SetRowNumbersIfMissing(deliveryDocumentXpo);
        }

        /// <summary>
        /// If any line has RowId 0, every line is renumbered, including lines that already had a
        /// number. Lines that share product and ExternalCode get the same RowId, and groups are
        /// numbered from 1 in the order they first appear. Example: lines (P1,a), (P2,b), (P1,a)
        /// get 1, 2, 1. When no line has RowId 0, nothing changes.
        /// </summary>
        public static void SetRowNumbersIfMissing(DeliveryDocuments deliveryDocumentXpo)
        {
            var details = deliveryDocumentXpo.DeliveryDocumentDetailsCollection;

            // Se ci sono righe con RowId == 0, le ricalcoliamo
            if (details.Any(x => x.RowId == 0))
            {
                var grouped = details.GroupBy(x => (x.StyleId.ProductId, x.ExternalCode)).ToList();

                for (int i = 0; i < grouped.Count(); i++)
                {
                    foreach (var detail in grouped[i])
                    {
                        detail.RowId = i+1;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the certification stored procedure with the document id and the DTO's number and
        /// date passed as explicit values. The call is synchronous and runs in the transaction
        /// opened by CreateUpdateAsync, after CommitChangesAsync, so the rows it reads already
        /// exist.
        /// </summary>
        private void CertifyDeliveryDocument(DeliveryDocumentDto deliveryDocumentDto)
        {
            unitOfWork.ExecuteSprocParametrized("DeliveryDocumentsCertify_1_13",
                new DevExpress.Xpo.DB.SprocParameter { ParameterName = "@DeliveryDocumentId", Direction = DevExpress.Xpo.DB.SprocParameterDirection.Input, DbType = DevExpress.Xpo.DB.DBColumnType.Guid, Value = deliveryDocumentDto.DeliveryDocumentId },
                new DevExpress.Xpo.DB.SprocParameter { ParameterName = "@ExplicitDocumentNumber", Direction = DevExpress.Xpo.DB.SprocParameterDirection.Input, DbType = DevExpress.Xpo.DB.DBColumnType.String, Value = deliveryDocumentDto.DocumentNumber },
                new DevExpress.Xpo.DB.SprocParameter { ParameterName = "@ExplicitDocumentDate", Direction = DevExpress.Xpo.DB.SprocParameterDirection.Input, DbType = DevExpress.Xpo.DB.DBColumnType.DateTime, Value = deliveryDocumentDto.DocumentDate }
            );
        }

        /// <summary>
        /// Carries the two stores found during validation to the header and line builders.
        /// </summary>
        public class DeliveryDocumentValidationResult
        {
            public Stores SourceStore;
            public Stores DestinationStore;
        }
    }
}
