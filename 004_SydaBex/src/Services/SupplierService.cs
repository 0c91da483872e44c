/*
 * Reads and writes supplier records stored as Companies entities, through the UnitOfWork inherited
 * from BaseService. Both reads turn entities into SupplierDto objects with one static mapper. The
 * list read keeps only companies whose Type code is "SUP", but the read by id has no type check.
 * CreateUpdateAsync first checks that any given VAT code and country ISO code exist. It then finds
 * a company by Code or creates one, copies the dto fields, commits, and writes the resulting
 * CompanyId back into the dto it returns.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Models.ItemsGroupDto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SydaBex.Services
{
    public class SupplierService : BaseService, ICruService<SupplierDto,int,DateListFilter>
    {
        public SupplierService(UnitOfWork unitOfWork) : base(unitOfWork) { }
        public async Task<SupplierDto> GetAsync(int id)
        {
            // A missing id raises a plain Exception rather than returning null; any company type
            // matches here.
            var entity = await unitOfWork.Query<Companies>().FirstOrDefaultAsync(x => x.CompanyId == id);
            if (entity==null)
            {
                throw new Exception("The Supplier with the specified SupplierId does not exist");
            }
            return MapXpoToDto(entity);
        }

        /// <summary>
        /// The filter argument is not used. The "SUP" condition runs in the query, and mapping
        /// happens in memory after ToListAsync.
        /// </summary>
        public async Task<List<SupplierDto>> GetListAsync(DateListFilter input)
        {
            return (await unitOfWork.Query<Companies>()
                                          .Where(x=> x.Type.Code == "SUP")
                                          .ToListAsync())
                                          .Select(x => MapXpoToDto(x))
                                          .ToList();
        }

        private static SupplierDto MapXpoToDto(Companies supplier)
        {
            // CountryISO is null when the company has no linked country.
            return new SupplierDto()
            {
                CompanyId = supplier.CompanyId,
                Code = supplier.Code,
                ExternalId = supplier.ExternalCode,
                Name = supplier.Name,
                Description = supplier.Description,
                VatCode = supplier.VatCode,
                FiscalCode = supplier.FiscalCode,
                Address = supplier.Address,
                PostalCode = supplier.PostalCode,
                City = supplier.City,
                RegionCode = supplier.RegionCode,
                CountryISO = supplier.CountryId?.Code,
                Tel = supplier.Tel,
                Fax = supplier.Fax,
                Email = supplier.Email,
                IsInConsignment = supplier.IsInConsignment,
            };
        }

        public async Task<SupplierDto> CreateUpdateAsync(SupplierDto supplierDto)
        {
            if (supplierDto == null)
            {
                throw new ArgumentException("SupplierDto cannot be null");
            }
            // A null or empty VatCode skips this check. Otherwise the code must exist in Vats,
            // although only the string is stored on the company.
            if(!String.IsNullOrEmpty(supplierDto.VatCode))
            {
                var vatX = await unitOfWork.Query<Vats>().FirstOrDefaultAsync(x => x.Code == supplierDto.VatCode);
                if (vatX == null)
                {
                    throw new Exception("The Vat with the specified VatCode does not exist");
                }
            }
            // countryXpo stays null when CountryISO is empty, so the assignment below clears any
            // country already linked.
            Countries countryXpo = null;
            if (!String.IsNullOrEmpty(supplierDto.CountryISO))
            {
                countryXpo = await unitOfWork.Query<Countries>().FirstOrDefaultAsync(x => x.Code == supplierDto.CountryISO);
                if(countryXpo==null)
                {
                    throw new Exception("The Country with the specified CountryCode does not exist");
                }
            }
            // The match uses Code alone, with no type condition, so any company with that code is
            // reused and overwritten.
            var supplierXpo = await unitOfWork.Query<Companies>().FirstOrDefaultAsync(x => x.Code == supplierDto.Code);
            if(supplierXpo==null)
            {
                // Creating the entity in the same unit of work lets the commit below insert it.
                supplierXpo = new Companies(unitOfWork);
            }
            supplierXpo.Code= supplierDto.Code;
            supplierXpo.ExternalCode = supplierDto.ExternalId;
            supplierXpo.Name = supplierDto.Name;
            supplierXpo.Description = supplierDto.Description;
            supplierXpo.VatCode = supplierDto.VatCode;
            supplierXpo.FiscalCode = supplierDto.FiscalCode;
            supplierXpo.Address = supplierDto.Address;
            supplierXpo.PostalCode = supplierDto.PostalCode;
            supplierXpo.City = supplierDto.City;
            supplierXpo.RegionCode = supplierDto.RegionCode;
            supplierXpo.CountryId = countryXpo;
            supplierXpo.Tel = supplierDto.Tel;
            supplierXpo.Fax = supplierDto.Fax;
            supplierXpo.Email = supplierDto.Email;
            // IsInConsignment is set to true whatever value the dto carries.
            supplierXpo.IsInConsignment = true;
            
            await unitOfWork.CommitChangesAsync();

            // CompanyId is copied only after the commit, so for a new row it reflects the key
            // produced by the save.
            supplierDto.CompanyId = supplierXpo.CompanyId;
            return supplierDto;
        }
    }
}
