/*
 * Reads and upserts link records between stores and producer lines, and exposes each one as a
 * StoreProducerLineDto holding only the two codes. GetAsync parses a string key as an integer and
 * loads by primary key. GetListAsync returns every link. CreateUpdateAsync finds or creates the
 * link for a pair of store code and producer line code, resolves both ends by code and commits.
 * Reads use the inherited unitOfWork, while the upsert runs in a UnitOfWork it creates itself.
 */
using ZalleVel.MELRATRA;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Xpo;
using SydaBex.Controllers;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Utils;

namespace SydaBex.Services;

public class StoreProducerLineService : BaseService, ICruService<StoreProducerLineDto, string, object>
{
    public StoreProducerLineService(UnitOfWork unitOfWork) : base(unitOfWork)
    {
    }


    public async Task<StoreProducerLineDto> GetAsync(string id)
    {
        if (string.IsNullOrWhiteSpace(id))
            throw new ArgumentException("Id cannot be null or empty.");

        // The key must parse as an integer: "42" is accepted, while "abc" or "4.2" throws.
        if (!int.TryParse(id, out var intId))
            throw new ArgumentException("Invalid Id: must be an integer.");

        // A null result for an unknown key is turned into an Exception.
        var srxpo = await unitOfWork.GetObjectByKeyAsync<StoreProducerLines>(intId);
        if (srxpo == null)
            throw new Exception("No StoreProducerLine found with this Id.");

        return MapXpoToDto(srxpo);
    }

    /// <summary>
    /// The filter argument is not read, so every link is returned.
    /// </summary>
    public async Task<List<StoreProducerLineDto>> GetListAsync(object filter)
    {
        var query = unitOfWork.Query<StoreProducerLines>();
        var list = await query.ToListAsync();

        return list.Select(MapXpoToDto).ToList();
    }

    /// <summary>
    /// Upserts by the code pair. The codes are checked only for null, and a matching link is reused
    /// instead of being duplicated.
    /// </summary>
    public async Task<StoreProducerLineDto> CreateUpdateAsync(StoreProducerLineDto dto)
    {
        if (dto == null)
            throw new ArgumentException("Dto cannot be null.");

        if (dto.StoreCode == null)
            throw new ArgumentException("StoreCode is required and must be greater than 0.");

        if (dto.ProducerLineCode == null)
            throw new ArgumentException("ProducerLineCode is required and must be greater than 0.");

        // This UnitOfWork hides the inherited one. Changes are committed in it, and it is disposed
        // when the block ends.
        using (var unitOfWork = new UnitOfWork())
        {

            // Both references are null-checked before their codes are compared. When no link
            // matches, a new, unsaved object is created in this session.
            var storeProducerLineXpo = await unitOfWork.Query<StoreProducerLines>()
                .FirstOrDefaultAsync(x => x.StoreId != null && x.StoreId.Code == dto.StoreCode
                    && x.ProducerLineId != null && x.ProducerLineId.Code == dto.ProducerLineCode);

            if (storeProducerLineXpo == null)
            {
                storeProducerLineXpo = new StoreProducerLines(unitOfWork);
            }

            // If the store or the producer line is missing, the method throws before the commit,
            // so a newly created link is never saved.
            var storeXpo = unitOfWork.Query<Stores>().FirstOrDefault(x => x.Code == dto.StoreCode);
            if (storeXpo == null)
                throw new Exception($"Store not found with StoreId={dto.StoreCode}.");

            var producerLineXpo = unitOfWork.Query<ProducerLines>().FirstOrDefault(x => x.Code == dto.ProducerLineCode);
            if (producerLineXpo == null)
                throw new Exception($"ProducerLine not found with ProducerLineId={dto.ProducerLineCode}.");

            storeProducerLineXpo.StoreId = storeXpo;
            storeProducerLineXpo.ProducerLineId = producerLineXpo;

            await unitOfWork.CommitChangesAsync();

            // Mapping reads the codes from the store and producer line objects just assigned in
            // this session.
            return MapXpoToDto(storeProducerLineXpo);
        }
    }

    /// <summary>
    /// Maps a StoreProducerLines XPO object to its corresponding StoreProducerLineDto.
    /// </summary>
    private static StoreProducerLineDto MapXpoToDto(StoreProducerLines x) => new StoreProducerLineDto
    {
        StoreCode = x.StoreId.Code,
        ProducerLineCode = x.ProducerLineId.Code,
    };
}
