/*
 * Imports master data, prices and delivery documents received as DTOs into the local database
 * through the class's shared unitOfWork. Each master-data method loads the whole table into an
 * XPCollection, matches every DTO by code, creates any missing row, overwrites Code and Name, and
 * commits once at the end. Prices are matched by product code against defaultB2CPriceList and
 * committed one at a time, so a failure loses only that price. Each delivery document is validated
 * and given a header, then its lines are created, committed and certified by stored procedures
 * inside one explicit transaction. A failure rolls that transaction back and reloads changed
 * objects before the next document is processed.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using ZalleVel.Common.Webservice;
using ZalleVel.MELRATRA;
using SydaBex;
using SydaBex.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SydaBex
{
    public partial class IOManager
    {
        #region Import_Master_Data_From_PB

        public async Task SaveUnitsOfMeasureInDb(IList<UnitOfMeasureDto> apiUnitsOfMeasures)
        {
            // The collection holds every existing unit of measure, and each DTO is matched by a
            // linear in-memory search, so the work grows with input size times table size. A
            // repeated code in the input finds the object added earlier in the same loop, so that
            // row is updated again and the last Name wins.
            var iposUnitsOfMeasures = new XPCollection<UnitsOfMeasure>(unitOfWork);
            foreach (var apiUnitOfMeasure in apiUnitsOfMeasures)
            {
                // Lookup is by the DTO's Code field, which is also the value stored in Code. A new
                // unit of measure is added to iposUnitsOfMeasures.
                var uom = iposUnitsOfMeasures.FirstOrDefault(x => x.Code == apiUnitOfMeasure.Code);
                if (uom == null)
                {
                    uom = new UnitsOfMeasure(unitOfWork);
                    iposUnitsOfMeasures.Add(uom);
                }

                uom.Code = apiUnitOfMeasure.Code;
                uom.Name = apiUnitOfMeasure.Name;
            }

            // One commit covers the whole list, so either the batch is written together or the
            // commit throws to the caller. An empty list adds nothing.
            await unitOfWork.CommitChangesAsync();
        }

        public async Task SaveSeasonsInDb(IList<SeasonDto> apiSeasons)
        {
            var iposSeasons = new XPCollection<Seasons>(unitOfWork);
            foreach (var apiSeason in apiSeasons)
            {
                // Seasons are keyed on the DTO's ExternalId, which is stored in Code, so a later
                // import with the same ExternalId updates the same row.
                var iposSeason = iposSeasons.FirstOrDefault(x => x.Code == apiSeason.ExternalId);
                if (iposSeason == null)
                {
                    // IsEnabled is set only when a season is created. An existing season keeps
                    // whatever IsEnabled value it already has.
                    iposSeason = new Seasons(unitOfWork) { IsEnabled = true };
                    iposSeasons.Add(iposSeason);
                }

                iposSeason.Code = apiSeason.ExternalId;
                iposSeason.Name = apiSeason.Name;
            }

            await unitOfWork.CommitChangesAsync();
        }

        public async Task SaveProductGroupsInDb(IList<ProductGroupDto> apiProductGroups)
        {
            var iposProductsGroups = new XPCollection<ProductGroups>(unitOfWork);
            foreach (var apiProductGroup in apiProductGroups)
            {
                // Product groups follow the same match-or-create-by-ExternalId rule, with Code and
                // Name overwritten on every import.
                var iposProductGroup = iposProductsGroups.FirstOrDefault(x => x.Code == apiProductGroup.ExternalId);
                if (iposProductGroup == null)
                {
                    iposProductGroup = new ProductGroups(unitOfWork);
                    iposProductsGroups.Add(iposProductGroup);
                }

                iposProductGroup.Code = apiProductGroup.ExternalId;
                iposProductGroup.Name = apiProductGroup.Name;
            }

            await unitOfWork.CommitChangesAsync();
        }

        public async Task SaveProductTypesInDb(IList<ProductTypeDto> apiProductTypes)
        {
            var iposProductTypes = new XPCollection<ProductTypes>(unitOfWork);
            foreach (var apiProductType in apiProductTypes)
            {
                // Product types use the same ExternalId-to-Code matching, so the input's
                // ExternalId values must stay stable between imports.
                var iposProductType = iposProductTypes.FirstOrDefault(x => x.Code == apiProductType.ExternalId);
                if (iposProductType == null)
                {
                    iposProductType = new ProductTypes(unitOfWork);
                    iposProductTypes.Add(iposProductType);
                }

                iposProductType.Code = apiProductType.ExternalId;
                iposProductType.Name = apiProductType.Name;
            }

            await unitOfWork.CommitChangesAsync();
        }

        public async Task SaveProductAttributes0InDb(IList<ProductAttribute0Dto> apiProductAttributes0)
        {
            var iposProductAttributes0 = new XPCollection<ProductAttributes0>(unitOfWork);
            foreach (var apiPa in apiProductAttributes0)
            {
                // The seven attribute tables (0 to 6) share this ExternalId-to-Code matching.
                var iposProductAttributes = iposProductAttributes0.FirstOrDefault(x => x.Code == apiPa.ExternalId);
                if (iposProductAttributes == null)
                {
                    iposProductAttributes = new ProductAttributes0(unitOfWork);
                    iposProductAttributes0.Add(iposProductAttributes);
                }

                iposProductAttributes.Code = apiPa.ExternalId;
                iposProductAttributes.Name = apiPa.Name;
                // Unlike seasons, attributes are re-enabled on every import, so an attribute
                // disabled locally becomes enabled again once it appears in the input.
                iposProductAttributes.IsEnabled = true;
            }

            await unitOfWork.CommitChangesAsync();
        }

        public async Task SaveProductAttributes1InDb(IList<ProductAttribute1Dto> apiProductAttributes1)
        {
            var iposProductAttributes1 = new XPCollection<ProductAttributes1>(unitOfWork);
            foreach (var apiPa in apiProductAttributes1)
            {
                var iposProductAttributes = iposProductAttributes1.FirstOrDefault(x => x.Code == apiPa.ExternalId);
                if (iposProductAttributes == null)
                {
                    iposProductAttributes = new ProductAttributes1(unitOfWork);
                    iposProductAttributes1.Add(iposProductAttributes);
                }

                iposProductAttributes.Code = apiPa.ExternalId;
                iposProductAttributes.Name = apiPa.Name;
                iposProductAttributes.IsEnabled = true;
            }

            await unitOfWork.CommitChangesAsync();
        }

        public async Task SaveProductAttributes2InDb(IList<ProductAttribute2Dto> apiProductAttributes2)
        {
            var iposProductAttributes2 = new XPCollection<ProductAttributes2>(unitOfWork);
            foreach (var apiPa in apiProductAttributes2)
            {
                var iposProductAttributes = iposProductAttributes2.FirstOrDefault(x => x.Code == apiPa.ExternalId);
                if (iposProductAttributes == null)
                {
                    iposProductAttributes = new ProductAttributes2(unitOfWork);
                    iposProductAttributes2.Add(iposProductAttributes);
                }

                iposProductAttributes.Code = apiPa.ExternalId;
                iposProductAttributes.Name = apiPa.Name;
                iposProductAttributes.IsEnabled = true;
            }

            await unitOfWork.CommitChangesAsync();
        }

        public async Task SaveProductAttributes3InDb(IList<ProductAttribute3Dto> apiProductAttributes3)
        {
            var iposProductAttributes3 = new XPCollection<ProductAttributes3>(unitOfWork);
            foreach (var apiPa in apiProductAttributes3)
            {
                var iposProductAttributes = iposProductAttributes3.FirstOrDefault(x => x.Code == apiPa.ExternalId);
                if (iposProductAttributes == null)
                {
                    iposProductAttributes = new ProductAttributes3(unitOfWork);
                    iposProductAttributes3.Add(iposProductAttributes);
                }

                iposProductAttributes.Code = apiPa.ExternalId;
                iposProductAttributes.Name = apiPa.Name;
                iposProductAttributes.IsEnabled = true;
            }

            await unitOfWork.CommitChangesAsync();
        }

        public async Task SaveProductAttributes4InDb(IList<ProductAttribute4Dto> apiProductAttributes4)
        {
            var iposProductAttributes4 = new XPCollection<ProductAttributes4>(unitOfWork);
            foreach (var apiPa in apiProductAttributes4)
            {
                var iposProductAttributes = iposProductAttributes4.FirstOrDefault(x => x.Code == apiPa.ExternalId);
                if (iposProductAttributes == null)
                {
                    iposProductAttributes = new ProductAttributes4(unitOfWork);
                    iposProductAttributes4.Add(iposProductAttributes);
                }

                iposProductAttributes.Code = apiPa.ExternalId;
                iposProductAttributes.Name = apiPa.Name;
                iposProductAttributes.IsEnabled = true;
            }

            await unitOfWork.CommitChangesAsync();
        }

        public async Task SaveProductAttributes5(IList<ProductAttribute5Dto> apiProductAttributes5)
        {
            var iposProductAttributes5 = new XPCollection<ProductAttributes5>(unitOfWork);
            foreach (var apiPa in apiProductAttributes5)
            {
                // This method behaves exactly like the attribute methods above.
                var iposProductAttributes = iposProductAttributes5.FirstOrDefault(x => x.Code == apiPa.ExternalId);
                if (iposProductAttributes == null)
                {
                    iposProductAttributes = new ProductAttributes5(unitOfWork);
                    iposProductAttributes5.Add(iposProductAttributes);
                }

                iposProductAttributes.Code = apiPa.ExternalId;
                iposProductAttributes.Name = apiPa.Name;
                iposProductAttributes.IsEnabled = true;
            }

            await unitOfWork.CommitChangesAsync();
        }

        public async Task SaveProductAttributes6(IList<ProductAttribute6Dto> apiProductAttributes6)
        {
            var iposProductAttributes6 = new XPCollection<ProductAttributes6>(unitOfWork);
            foreach (var apiPa in apiProductAttributes6)
            {
                var iposProductAttributes = iposProductAttributes6.FirstOrDefault(x => x.Code == apiPa.ExternalId);
                if (iposProductAttributes == null)
                {
                    iposProductAttributes = new ProductAttributes6(unitOfWork);
                    iposProductAttributes6.Add(iposProductAttributes);
                }

                iposProductAttributes.Code = apiPa.ExternalId;
                iposProductAttributes.Name = apiPa.Name;
                iposProductAttributes.IsEnabled = true;
            }

            await unitOfWork.CommitChangesAsync();
        }

        #endregion

        #region Import_Prices_From_PB

        public async Task SavePricesInDb(List<CreateOrUpdatePriceDto> apiPrices)
        {
            // The counter only drives progress output. With 250 prices, lines are printed at 100,
            // 200 and 250, because the last item always prints.
            int count = 0;
            LogHelper.LogInfo($"Starting saving {apiPrices.Count} prices in db");

            foreach (var apiPrice in apiPrices)
            {
                try
                {
                    count++;
                    if (count % 100 == 0 || count == apiPrices.Count)
                        Console.WriteLine($"Processed {count} / {apiPrices.Count}");

                    // Products are looked up by Code. A price whose product code is unknown is
                    // logged, reported through RaiseEntityNotExists and skipped, and the loop
                    // carries on.
                    var productIpos = unitOfWork.FindObject<Products>(CriteriaOperator.Parse("Code=?", apiPrice.ProductCode));

                    if(productIpos == null)
                    {
                        LogHelper.LogError("ProductCode not found: " + apiPrice.ProductCode);
                        RaiseEntityNotExists("Product", apiPrice.ProductCode);
                        continue;
                    }

                    // Each product has at most one detail row in the default B2C price list, found
                    // by the pair (price list, product). A new row is created when none exists.
                    var priceDetail = unitOfWork.FindObject<PriceListsDetails>(CriteriaOperator.Parse("PriceListId.PriceListId=? AND ProductId = ?",
                        defaultB2CPriceList.PriceListId, productIpos.ProductId));
                    if (priceDetail == null)
                        priceDetail = new PriceListsDetails(unitOfWork) { PriceListId = defaultB2CPriceList, ProductId = productIpos };

                    if (apiPrice.UnitPrice != null)
                    {
                        priceDetail.Price = apiPrice.UnitPrice.Value;
                    }
                    else
                    {
                        // A missing UnitPrice writes 1 rather than keeping the existing price, so
                        // an update without a price overwrites the stored value.
                        priceDetail.Price = 1;
                    }

                    // Committing inside the loop keeps every earlier price saved even if a later
                    // one fails.
                    await unitOfWork.CommitChangesAsync();
                } catch (Exception ex)
                {
                    LogHelper.LogError("Erorr saving price: " + ex.Message);
                    // Reloading changed objects restores them from the database, so the failed
                    // price's pending edits are not carried into the next commit.
                    unitOfWork.ReloadChangedObjects();
                }
            }   

            LogHelper.LogInfo($"Finished saving {apiPrices.Count} prices in db");
        }

        #endregion

        #region Import_DeliveryDocuments_From_PB

        public async Task SaveDeliveryDocumentsInDb(List<DeliveryDocumentDto> deliveryDocumentsDTO)
        {
            foreach (var ddt in deliveryDocumentsDTO)
            {
                LogHelper.LogInfo($"Saving Delivery Document: {ddt.DocumentNumber} Date: {ddt.CreateTime.Date.ToString("dd/MM/yyyy")}. Source: {ddt.SourceStoreCode} Destination: {ddt.DestinationStoreCode}");
                // Validation runs before any object is created. An invalid document is only logged
                // and skipped, and nothing is written for it.
                DeliveryDocumentValidationResult validationResult = ValidateDeliveryDocument(ddt);

                if (!validationResult.IsDocumentValid)
                {
                    LogHelper.LogError(validationResult.ValidationMessage);
                    continue;
                }

                // This call sits outside the try block below, so an exception from it is not
                // caught per document and ends the whole loop.
                var deliveryDocument = CreateDocumentHeader(ddt, validationResult.SourceStore, validationResult.DestinationStore);

                try
                {
                    // With an explicit transaction open, the commit below writes into a database
                    // transaction that stays open. The rollback in the catch block can therefore
                    // still undo the header and lines.
                    unitOfWork.ExplicitBeginTransaction();
                    CreateDeliveryDocumentDetails(ddt, validationResult.SourceStore, deliveryDocument);
                    await unitOfWork.CommitChangesAsync();
                    // Certification runs after the commit, in the same explicit transaction. If it
                    // throws, the document and its lines are rolled back with it.
                    CertifyDeliveryDocument(deliveryDocument);
                    unitOfWork.ExplicitCommitTransaction();
                }
                catch (Exception ex)
                {
                    LogHelper.LogError("Skipping document number: " + ddt.DocumentNumber + "." + ex.Message);
                    // The rollback must come before the reload, so the reloaded objects match the
                    // database state after the undo.
                    unitOfWork.ExplicitRollbackTransaction();
                    unitOfWork.ReloadChangedObjects();
                }
            }
        }

        private void CertifyDeliveryDocument(DeliveryDocuments deliveryDocument)
        {
            // The same document-id parameter object is passed to both stored procedures. The
            // number and date are taken from the header rather than generated by the procedure.
            var pDeliveryDocumentsCertify = new SprocParameter()
            {
                DbType = DBColumnType.Guid,
                Direction = SprocParameterDirection.Input,
                ParameterName = "@DeliveryDocumentId",
                Value = deliveryDocument.DeliveryDocumentId
            };

            var pDocumentNumber = new SprocParameter()
            {
                DbType = DBColumnType.String,
                Direction = SprocParameterDirection.Input,
                ParameterName = "@ExplicitDocumentNumber",
                Value = deliveryDocument.DocumentNumber
            };

            var pDocumentDate = new SprocParameter()
            {
                DbType = DBColumnType.DateTime,
                Direction = SprocParameterDirection.Input,
                ParameterName = "@ExplicitDocumentDate",
                Value = deliveryDocument.CreateTime
            };

            unitOfWork.ExecuteSprocParametrized("DeliveryDocumentsCertify_1_13", pDeliveryDocumentsCertify, pDocumentNumber, pDocumentDate);
            
            // The second procedure runs only when the destination store's company has a CompanyId
            // other than 1. It runs inside the caller's open transaction, so a failure here also
            // rolls back the document.
            if(deliveryDocument.DestinationStoreId.CompanyId.CompanyId != 1)
            {
                unitOfWork.ExecuteSprocParametrized("DeliveryDocumentsCreateFictiveSupplierPurchaseMovements", pDeliveryDocumentsCertify);
            }
        }

        private void CreateDeliveryDocumentDetails(DeliveryDocumentDto ddt, Stores sourceStore, DeliveryDocuments deliveryDocument)
        {
            // Lines are created in the order they appear in the DTO. A failure in any line throws
            // to the caller, which rolls back the whole document.
            foreach (var pbDDTDetail in ddt.DeliveryDocumentDetails)
            {
                var style = GetStyle(pbDDTDetail.Barcode, pbDDTDetail.ProductCode, pbDDTDetail.ColorCode, pbDDTDetail.SizeCode);
                // When the product has a price in defaultACQPriceList, that price overwrites both
                // the net and gross unit values on the DTO itself. Otherwise the received values
                // are kept. A null style would throw here and cancel the document.
                var priceDetail = unitOfWork.FindObject<PriceListsDetails>(CriteriaOperator.Parse("PriceListId = ? AND ProductId.Code = ?", defaultACQPriceList, style.ProductId.Code));
                if (priceDetail != null)
                {
                    pbDDTDetail.NetUnitValueVatExcluded = priceDetail.Price;
                    pbDDTDetail.GrossUnitValueVatExcluded = priceDetail.Price;
                }

                CreateDeliveryDocumentDetail(sourceStore, deliveryDocument, pbDDTDetail, style);
            }
        }

        /// <summary>
        /// The checks run in order, and the first failing check sets ValidationMessage and stops
        /// the rest. The source store must exist and be a warehouse, and the destination store must
        /// exist. The document id must also be new, so a document imported earlier is skipped on a
        /// second import.
        /// </summary>
        protected DeliveryDocumentValidationResult ValidateDeliveryDocument(DeliveryDocumentDto ddt)
        {
            var result = new DeliveryDocumentValidationResult();
            try
            {
                var ipSourceStore = unitOfWork.FindObject<Stores>(CriteriaOperator.Parse("Code=?", ddt.SourceStoreCode));
                if (ipSourceStore == null)
                {
                    throw new Exception("IMPORT DDT: SourceStore: " + ddt.SourceStoreCode + " non present in IPOS");
                }

                if (!ipSourceStore.IsWarehouse)
                {
                    throw new Exception($"IMPORT DDT: Source Store: {ipSourceStore} is not a Warehouse. Skip this document");
                }

                var ipDestinationStore = unitOfWork.FindObject<Stores>(CriteriaOperator.Parse("Code=?", ddt.DestinationStoreCode));
                if (ipDestinationStore == null)
                {
                    throw new Exception("IMPORT DDT: DestinationStore: " + ddt.DestinationStoreCode + " non present in IPOS");
                }

                var ipDeliveryDocument = unitOfWork.FindObject<DeliveryDocuments>(CriteriaOperator.Parse("DeliveryDocumentId = ?",
                    ddt.DeliveryDocumentId));
                if (ipDeliveryDocument != null)
                {
                    throw new Exception($"Skipping document number: {ipDeliveryDocument.ExternalCode}. Document number: {ipDeliveryDocument.ExternalCode}, Id: {ipDeliveryDocument.DeliveryDocumentId} already exists in IPOS!");
                }

                result.SourceStore = ipSourceStore;
                result.DestinationStore = ipDestinationStore;
                result.IsDocumentValid = true;
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by a FindObject query, becomes an invalid
                // result instead of propagating. The caller then logs it and moves on.
                result.IsDocumentValid = false;
                result.ValidationMessage = ex.Message;
            }
            return result;
        }

        private void CreateDeliveryDocumentDetail(Stores sourceStore, DeliveryDocuments deliveryDocument, DeliveryDocumentDetailDto pbDDTDetail, Styles style)
        {
            // All CountryVats rows are loaded for every line, before the null check below.
            var iposCountryVats = new XPCollection<CountryVats>(unitOfWork);

            // A null header returns without creating a line.
            if (deliveryDocument == null)
            {
                return;
            }

            // The line keeps the detail id sent in the DTO, so local and source line ids match.
            var documentDetail = new DeliveryDocumentDetails(unitOfWork)
            {
                DeliveryDocumentId = deliveryDocument,
                DeliveryDocumentDetailsId = pbDDTDetail.DeliveryDocumentDetailId,
                StyleId = style
            };

            // A missing quantity becomes 0 for both Quantity and WorkRevealedQuantity.
            if (pbDDTDetail.Quantity != null)
            {
                documentDetail.Quantity = pbDDTDetail.Quantity.Value;
                documentDetail.WorkRevealedQuantity = pbDDTDetail.Quantity.Value;
            }
            else
            {
                documentDetail.Quantity = 0;
                documentDetail.WorkRevealedQuantity = 0;
            }

            // RowId keeps its default when no row number is sent.
            if (pbDDTDetail.RowNumber != null)
                documentDetail.RowId = pbDDTDetail.RowNumber.Value;

            if (pbDDTDetail.LotCode != null)
            {
                // LotCode is matched against season codes. An unknown lot leaves SeasonId null
                // instead of failing the line.
                var season = unitOfWork.FindObject<Seasons>(CriteriaOperator.Parse("Code=?", pbDDTDetail.LotCode));
                documentDetail.SeasonId = season?.SeasonId;
            }


            var product = unitOfWork.FindObject<Products>(CriteriaOperator.Parse("Code=?", style.ProductId.Code));

            // The VAT rate is chosen by the product's VatId together with the country of the
            // source store's company, not the destination's.
            var countryVat = iposCountryVats.FirstOrDefault(x => x.VatId == style.ProductId.VatId && x.CountryId == sourceStore.CompanyId.CountryId);
            if (countryVat == null)
            {
                // This exception reaches the caller's catch block, so one line with no matching
                // VAT rate cancels the entire document.
                throw new Exception("Cannot find country vat for country " + sourceStore.CompanyId.CountryId.Name + " and VatId " + style.ProductId.VatId.Name);
            }

            // Rate is stored as a percentage. For example, 22 becomes 0.22.
            var vatRate = Convert.ToDecimal(countryVat.Rate) / 100;

            // Gross value and price are set only when the destination company's CompanyId is not
            // 1. Otherwise both keep their defaults.
            if (documentDetail.DeliveryDocumentId.DestinationStoreId.CompanyId.CompanyId != 1)
            {
                documentDetail.GrossUnitValueVatExcluded = (decimal)pbDDTDetail.GrossUnitValueVatExcluded;
                // Net value times (1 + rate), rounded to 2 decimals: 10.00 at 22% gives 12.20.
                // Math.Round uses midpoint-to-even by default, so 10.125 gives 10.12. A null gross
                // or net value throws here and cancels the document.
                documentDetail.Price = Math.Round(pbDDTDetail.NetUnitValueVatExcluded.Value * (1 + vatRate), 2);
            }
        }

        #endregion
    }
}
