/*
 * Exposes store–warehouse links, each pairing a store with a warehouse type, as DTOs holding the
 * two codes instead of references. Reads use the injected unit of work and map rows through
 * MapXpoToDto. Writes open their own unit of work, resolve both codes to existing records, then
 * update the matching link or create one and commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;

namespace SydaBex.Services
{
    public class StoreWarehouseService : BaseService, ICruService<StoreWarehousesDto, int, DateListFilter>
    {
        public StoreWarehouseService(UnitOfWork unitOfWork) : base(unitOfWork)
        { }

        public async Task<StoreWarehousesDto> GetAsync(int id)
        {
            // A missing id raises an exception rather than returning null.
            var xpo = await unitOfWork.Query<ZalleVel.MELRATRA.StoreWarehouses>().FirstOrDefaultAsync(x => x.StoreWarehouseId == id);
            if (xpo == null) { throw new Exception("No StoreWarehouse found with this ID"); }
            return MapXpoToDto(xpo);
        }

        public async Task<List<StoreWarehousesDto>> GetListAsync(DateListFilter filter)
        {
            // Loads every link row, then maps each one.
            var xpoList = await unitOfWork.Query<ZalleVel.MELRATRA.StoreWarehouses>().ToListAsync();
            return xpoList.Select(x => MapXpoToDto(x)).ToList();
        }

        public async Task<StoreWarehousesDto> CreateUpdateAsync(StoreWarehousesDto dto)
        {
            if (dto == null) throw new ArgumentException("DTO cannot be null");

            using UnitOfWork localUnitOfWork = new();
            // This lookup and the later commit run on a fresh unit of work, separate from the one
            // used by reads. Both codes must resolve before anything is created.
            var store = await localUnitOfWork.Query<ZalleVel.MELRATRA.Stores>().FirstOrDefaultAsync(s => s.Code == dto.StoreCode);

            if (store == null) throw new Exception("Store with code " + dto.StoreCode + " not found");

            var warehouse = await localUnitOfWork.Query<ZalleVel.MELRATRA.WarehouseTypes>().FirstOrDefaultAsync(w => w.Code == dto.WarehouseTypeCode);

            if (warehouse == null) throw new Exception("Warehouse with code " + dto.WarehouseTypeCode + " not found");

            // The link is matched on the code pair, so one link per store and warehouse type is
            // touched. If no link matches, a new row is created below.
            var xpo = await localUnitOfWork.Query<ZalleVel.MELRATRA.StoreWarehouses>()
                .FirstOrDefaultAsync(x => (x.StoreId.Code == dto.StoreCode) && (x.WarehouseTypeId.Code == dto.WarehouseTypeCode));

            xpo ??= new ZalleVel.MELRATRA.StoreWarehouses(localUnitOfWork);
            xpo.StoreId = store;
            xpo.WarehouseTypeId = warehouse;
            await localUnitOfWork.CommitChangesAsync();
            // The id is read after the commit, so a newly created row returns its saved id on the
            // same dto.
            dto.StoreWarehouseId = xpo.StoreWarehouseId;
            return dto;
        }

        private StoreWarehousesDto MapXpoToDto(ZalleVel.MELRATRA.StoreWarehouses xpo)
        {
            // A reference that is not set leaves its code null.
            return new StoreWarehousesDto
            {
                StoreWarehouseId = xpo.StoreWarehouseId,
                StoreCode = xpo.StoreId?.Code,
                WarehouseTypeCode = xpo.WarehouseTypeId?.Code
            };
        }
    }
}
