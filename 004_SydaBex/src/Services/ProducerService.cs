/*
 * Lets callers read, create and update producers, together with the producer lines nested inside
 * them, through the shared XPO unit of work. Reading maps each producer and its line collection
 * into one DTO. Saving finds or creates the producer, then upserts each line the DTO lists by
 * code. Each save makes one commit. The list method saves producers one at a time.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models.InterfaceModels;
using SydaBex.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SydaBex.Services
{
    public class ProducerService : BaseService, ICruService<ProducerDto, int, DateListFilter>
    {

        public ProducerService(UnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }
        public async Task<ProducerDto> GetAsync(int id)
        {
            var producerXpo = await unitOfWork.Query<Producers>()
                .FirstOrDefaultAsync(x => x.ProducerId == id);

            if (producerXpo == null)
            {
                throw new Exception("The Producer with the specified ProducerId does not exist");
            }

            return MapXpoToDto(producerXpo);
        }

        /// <summary>
        /// Unlike GetAsync, an unknown code returns null instead of throwing.
        /// </summary>
        public async Task<ProducerDto> FindByCode(string code)
        {
            var producerXpo = await unitOfWork.Query<Producers>()
                .FirstOrDefaultAsync(x => x.Code == code);

            if (producerXpo == null)
            {
                return null;
            }

            return MapXpoToDto(producerXpo);
        }

        public async Task<List<ProducerDto>> GetListAsync(DateListFilter filter)
        {
            return (await unitOfWork.Query<Producers>().ToListAsync())
                .Select(x =>
                {
                    return MapXpoToDto(x);
                }).ToList();
        }
        private static ProducerDto MapXpoToDto(Producers producer)
        {
            var dto = new ProducerDto
            {
                ProducerId = producer.ProducerId,
                ExternalId = producer.Code,
                Name = producer.Name,
            };

            // ExternalId and Code both come from the line's Code. A null collection yields an
            // empty list, so callers always get a list.
            dto.ProducerLines = producer.ProducerLinesCollection?.Select(line => new ProducerLineDto
            {
                ProducerLineId = line.ProducerLineId,
                ExternalId = line.Code,
                Name = line.Name,
                Code = line.Code,
                ProducerId = producer.ProducerId
            }).ToList() ?? new List<ProducerLineDto>();

            return dto;
        }

        public async Task<ProducerDto> CreateUpdateAsync(ProducerDto producerDto)
        {
            if (producerDto == null)
            {
                throw new ArgumentException("ProducerDto cannot be null");
            }

            Producers producerXpo = null;

            // Lookup order: by ProducerId, which must exist or the method throws; otherwise by
            // ExternalId against Code; otherwise a new producer is created.
            if (producerDto.ProducerId != null)
            {
                producerXpo = await unitOfWork.Query<Producers>()
                    .FirstOrDefaultAsync(x => x.ProducerId == producerDto.ProducerId);

                if (producerXpo == null)
                {
                    throw new Exception("The Producer with the specified ProducerId does not exist");
                }
            }
            else if (producerDto.ExternalId != null)
            {
                producerXpo = await unitOfWork.Query<Producers>()
                    .FirstOrDefaultAsync(x => x.Code == producerDto.ExternalId);
            }

            if (producerXpo == null)
            {
                producerXpo = new Producers(unitOfWork);
            }

            // Code is always overwritten from ExternalId, even for a producer found by ProducerId.
            // A null ExternalId therefore clears the stored code.
            producerXpo.Code = producerDto.ExternalId;
            producerXpo.Name = producerDto.Name;

            // Handle ProducerLines if provided in the DTO
            if (producerDto.ProducerLines != null)
            {
                foreach (var apiProducerLine in producerDto.ProducerLines)
                {
                    // Check if the ProducerLine already exists by its Code
                    var existingProducerLine = await unitOfWork.Query<ProducerLines>()
                        .FirstOrDefaultAsync(x => x.Code == apiProducerLine.ExternalId);

                    if (existingProducerLine == null)
                    {
                       // If the ProducerLine doesn't exist, create a new one
                        existingProducerLine = new ProducerLines(unitOfWork);                        
                    }

                    // Update the properties of the existing or new ProducerLines
                    existingProducerLine.ProducerId = producerXpo; // Set the ProducerId
                    existingProducerLine.Code = apiProducerLine.ExternalId;
                    existingProducerLine.Name = apiProducerLine.Name;
                }
            }

            // Save changes to the database
            await unitOfWork.CommitChangesAsync();

            // After the commit the producer has its stored id, which is copied into the DTO, so
            // callers see the id of a new producer.
            producerDto.ProducerId = producerXpo.ProducerId;
            return producerDto;
        }
        public async Task CreateUpdateListAsync(IList<ProducerDto> producersDto)
        {
            // Each producer commits on its own. An exception stops the loop, and the producers
            // saved before it stay committed.
            foreach(var x in producersDto)
            {
                await CreateUpdateAsync(x);
            }
        }  
    }
}
