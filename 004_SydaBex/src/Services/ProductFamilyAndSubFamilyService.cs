/*
 * Reads product families with their subfamilies nested and writes them keyed by code through the
 * shared UnitOfWork. CreateUpdateAsync and its batch wrapper match subfamilies by code across all
 * families and move any match to the current family. CreateUpdateFamilyAsync matches subfamilies
 * only within the family and does not set IsEnabled. CreateUpdateSubfamilyAsync and
 * CreateOrUpdateProductSubfamilies attach subfamilies to the family named by ExternalFamilyCode.
 * Each write path commits the whole unit of work.
 */
using DevExpress.Xpo;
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
    public class ProductFamilyAndSubFamilyService : BaseService, ICruService<ProductFamilyDto, string, DateListFilter>, ICreateUpdateService<ProductFamilyDto, ProductFamilyDto>
    {
        public ProductFamilyAndSubFamilyService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// Looks the family up by exact Code and throws, rather than returning null, when none
        /// matches.
        /// </summary>
        public async Task<ProductFamilyDto> GetAsync(string code)
        {
            var productFamilyXpo = await unitOfWork.Query<ProductFamilies>()
                .FirstOrDefaultAsync(x => x.Code == code);

            if (productFamilyXpo == null)
            {
                throw new Exception("The ProductFamily with specified Code does not exist");
            }

            return MapXpoToDto(productFamilyXpo);
        }

        /// <summary>
        /// Loads every family, then maps them in memory; each mapping walks that family's subfamily
        /// collection.
        /// </summary>
        public async Task<List<ProductFamilyDto>> GetListAsync(DateListFilter filter)
        {
            return (await unitOfWork.Query<ProductFamilies>()
                .ToListAsync())
                .Select(x => MapXpoToDto(x))
                .ToList();
        }

        /// <summary>
        /// ExternalId is the id's string form, while CreateUpdateAsync matches on the DTO's Code
        /// field. Each nested subfamily gets the parent's Code as its ExternalFamilyCode.
        /// </summary>
        private ProductFamilyDto MapXpoToDto(ProductFamilies productFamilyXpo)
        {
            var productFamilyDto = new ProductFamilyDto
            {
                Code = productFamilyXpo.Code,
                Name = productFamilyXpo.Name,
                ExternalId = productFamilyXpo.ProductFamilyId.ToString(),
                ProductFamilyId = productFamilyXpo.ProductFamilyId,
                IsEnabled = productFamilyXpo.IsEnabled,
                ProductSubfamilies = productFamilyXpo.ProductSubfamiliesCollection.Select(productSubfamilyXpo => new ProductSubfamilyDto
                {
                    Code = productSubfamilyXpo.Code,
                    ProductSubfamilyId = productSubfamilyXpo.ProductSubfamilyId,
                    ExternalId = productSubfamilyXpo.ProductSubfamilyId.ToString(),
                    ExternalFamilyCode = productFamilyXpo.Code,
                    IsEnabled = productSubfamilyXpo.IsEnabled,
                    Name = productSubfamilyXpo.Name
                }).ToList()
            };
            return productFamilyDto;
        }

        /// <summary>
        /// Upserts by family Code and forces IsEnabled and IsInventoriable to true on every call. A
        /// null subfamily list leaves existing subfamilies untouched, and subfamilies missing from
        /// the list are neither removed nor disabled.
        /// </summary>
        public async Task<ProductFamilyDto> CreateUpdateAsync(ProductFamilyDto productFamilyDto)
        {
            if (productFamilyDto == null)
            {
                throw new ArgumentException("ProductFamilyDto cannot be null");
            }

            var productFamilyXpo = await unitOfWork.Query<ProductFamilies>().FirstOrDefaultAsync(x => x.Code == productFamilyDto.Code);
            if (productFamilyXpo == null)
            {
                productFamilyXpo = new ProductFamilies(unitOfWork);
            }

            productFamilyXpo.Code = productFamilyDto.Code;
            productFamilyXpo.Name = productFamilyDto.Name;
            productFamilyXpo.IsEnabled = true;
            productFamilyXpo.IsInventoriable = true;

            if (productFamilyDto.ProductSubfamilies != null)
            {
                foreach (var productSubfamilyDto in productFamilyDto.ProductSubfamilies)
                {
                    // Matches by Code across all families, so a subfamily that already exists
                    // under another family is moved to this one by the assignment below.
                    var productSubfamilyXpo = await unitOfWork.Query<ProductSubfamilies>().FirstOrDefaultAsync(x => x.Code == productSubfamilyDto.Code);

                    if (productSubfamilyXpo == null)
                    {
                        productSubfamilyXpo = new ProductSubfamilies(unitOfWork);
                    }
                    productSubfamilyXpo.Code = productSubfamilyDto.Code;
                    productSubfamilyXpo.Name = productSubfamilyDto.Name;
                    productSubfamilyXpo.IsEnabled = true;
                    // Setting this reference is the only step here that links the subfamily to the
                    // family; no collection Add is made.
                    productSubfamilyXpo.ProductFamilyId = productFamilyXpo;
                }
            }

            // A single commit saves the family together with all of its subfamilies.
            await unitOfWork.CommitChangesAsync();

            return productFamilyDto;
        }

        /// <summary>
        /// Commits each family separately, so if a later family fails, the earlier ones stay saved.
        /// A null list throws as soon as the loop starts.
        /// </summary>
        public async Task CreateOrUpdateFamiliesAndSubfamilies(List<ProductFamilyDto> productFamiliesDto)
        {
            foreach (ProductFamilyDto productFamilyDto in productFamiliesDto)
            {
                await CreateUpdateAsync(productFamilyDto);
            }
        }

        /// <summary>
        /// Neither new families nor new subfamilies get IsEnabled set on this path, unlike in
        /// CreateUpdateAsync.
        /// </summary>
        public async Task<ProductFamilyDto> CreateUpdateFamilyAsync(ProductFamilyDto productFamilyDto)
        {
            var productFamily = await unitOfWork.Query<ProductFamilies>().FirstOrDefaultAsync(f => f.Code == productFamilyDto.Code);

            if (productFamily == null)
            {
                productFamily = new ProductFamilies(unitOfWork)
                {
                    Code = productFamilyDto.Code,
                    Name = productFamilyDto.Name             
                };


            }
            else
            {               
                productFamily.Name = productFamilyDto.Name;
            }

            // This snapshot is taken before any new subfamilies are added. Duplicate codes in the
            // incoming list therefore each create a row: two entries with code A, for a family
            // that has no A, give two A subfamilies.
            var subfamilies = productFamily.ProductSubfamiliesCollection.ToList();

            if(productFamilyDto.ProductSubfamilies != null)
            {
                foreach (var subfamilyDto in productFamilyDto.ProductSubfamilies)
                {
                    // Subfamilies here are matched only among this family's own subfamilies.
                    var existingSubfamily = subfamilies.FirstOrDefault(sf => sf.Code == subfamilyDto.Code);

                    if (existingSubfamily == null)
                    {
                        var newSubfamily = new ProductSubfamilies(unitOfWork)
                        {
                            Code = subfamilyDto.Code,
                            Name = subfamilyDto.Name,
                            ProductFamilyId = productFamily
                        };
                        // The returned DTO is built from this collection, so the new subfamily is
                        // added to it as well as given ProductFamilyId.
                        productFamily.ProductSubfamiliesCollection.Add(newSubfamily);
                    }
                    else
                    {
                        existingSubfamily.Name = subfamilyDto.Name;
                    }
                }
            }
            

            await unitOfWork.CommitChangesAsync();

            // Builds the result from the tracked objects without querying again, and leaves
            // ExternalId and IsEnabled unset.
            return new ProductFamilyDto
            {
                Code = productFamily.Code,
                Name = productFamily.Name,
                ProductFamilyId = productFamily.ProductFamilyId,
                ProductSubfamilies = productFamily.ProductSubfamiliesCollection.Select(sf => new ProductSubfamilyDto
                {
                    ProductSubfamilyId = sf.ProductSubfamilyId,
                    Code = sf.Code,
                    Name = sf.Name
                }).ToList()
            };
        }

        /// <summary>
        /// The family must exist under ExternalFamilyCode. The subfamily is matched by Code only
        /// within that family, so the same code under another family gives a new row here.
        /// </summary>
        public async Task<ProductSubfamilyDto> CreateUpdateSubfamilyAsync(ProductSubfamilyDto productSubfamilyDto)
        {
            var productFamily = await unitOfWork.Query<ProductFamilies>().FirstOrDefaultAsync(f => f.Code == productSubfamilyDto.ExternalFamilyCode);
            if (productFamily == null)
            {
                throw new Exception("The ProductFamily with the specified ProductFamilyCode does not exist");
            }

            var productSubfamily = productFamily.ProductSubfamiliesCollection.FirstOrDefault(sf => sf.Code == productSubfamilyDto.Code);
            if(productSubfamily == null)
            {
                productSubfamily = new ProductSubfamilies(unitOfWork);                
            }

            productSubfamily.Code = productSubfamilyDto.Code;
            productSubfamily.ProductFamilyId = productFamily;
            productSubfamily.IsEnabled = true;
            productSubfamily.Name = productSubfamilyDto.Name;

            productFamily.ProductSubfamiliesCollection.Add(productSubfamily);

            await unitOfWork.CommitChangesAsync();

            // The result does not carry the subfamily's Code or IsEnabled.
            return new ProductSubfamilyDto
            {
                ProductSubfamilyId = productSubfamily.ProductSubfamilyId,
                ExternalFamilyCode = productFamily.Code,
                Name = productSubfamily.Name
            };
        }

        /// <summary>
        /// Unlike the single-subfamily method, this matches each subfamily across all families by
        /// ExternalId and moves it to the named family. It commits once after the loop, so a
        /// missing family anywhere in the list throws before this method commits any of the batch.
        /// </summary>
        public async Task CreateOrUpdateProductSubfamilies(List<ProductSubfamilyDto> productSubfamiliesDto)
        {
            foreach (ProductSubfamilyDto productSubfamilyDto in productSubfamiliesDto)
            {
                ProductFamilies productFamilyXpo = unitOfWork.Query<ProductFamilies>()
                    .FirstOrDefault(x=>x.Code == productSubfamilyDto.ExternalFamilyCode);
                if (productFamilyXpo == null)
                {
                    throw new Exception("The ProductFamily with the specified ProductFamilyCode does not exist");
                }

                // The external id is the subfamily's code, as for the other product attributes.
                ProductSubfamilies productSubfamilyXpo = await unitOfWork.Query<ProductSubfamilies>().FirstOrDefaultAsync(x=>x.Code== productSubfamilyDto.ExternalId);

                if(productSubfamilyXpo == null)
                {
                    productSubfamilyXpo = new ProductSubfamilies(unitOfWork);
                }

                productSubfamilyXpo.Code = productSubfamilyDto.ExternalId;
                productSubfamilyXpo.IsEnabled = true;
                productSubfamilyXpo.Name = productSubfamilyDto.Name;
                productSubfamilyXpo.ProductFamilyId = productFamilyXpo;
                productFamilyXpo.ProductSubfamiliesCollection.Add(productSubfamilyXpo);

            }

            await unitOfWork.CommitChangesAsync();

        }
    }
}
