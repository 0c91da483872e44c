/*
 * Lets callers read, create and update producer lines, each linked to a producer, through the
 * shared XPO unit of work. Reads map stored rows to DTOs. Writes check that the linked producer
 * exists before they create or change a line, and then commit.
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
    public class ProducerLineService : BaseService, ICruService<ProducerLineDto, string, DateListFilter>
    {

        public ProducerLineService(UnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public async Task<ProducerLineDto> GetAsync(string id)
        {
            // The id arrives as a string and is compared with the stored id's text form, so "42"
            // matches the line whose id is 42.
            var producerLineXpo = await unitOfWork.Query<ProducerLines>()
                .FirstOrDefaultAsync(x => x.ProducerLineId.ToString() == id);

            if (producerLineXpo == null)
            {
                throw new Exception("The ProducerLine with the specified ProducerLineId does not exist");
            }

            return MapXpoToDto(producerLineXpo);
        }

        public async Task<List<ProducerLineDto>> GetListAsync(DateListFilter filter)
        {
            // Loads every producer line and maps each one in memory.
            return (await unitOfWork.Query<ProducerLines>().ToListAsync())
                .Select(x =>
                {
                    return MapXpoToDto(x);
                }).ToList();
        }
        private ProducerLineDto MapXpoToDto(ProducerLines producerLineXpo)
        {
            return new ProducerLineDto
            {
                ProducerLineId = producerLineXpo.ProducerLineId,
                Name = producerLineXpo.Name,
                Code = producerLineXpo.Code,
                ProducerId = producerLineXpo.ProducerId.ProducerId
            };
        }

        public async Task<ProducerLineDto> CreateUpdateAsync(ProducerLineDto producerLineDto)
        {
            if (producerLineDto == null)
            {
                throw new ArgumentException("ProducerLineDto cannot be null");
            }

            if (producerLineDto.ProducerId == null)
            {
                throw new ArgumentException("ProducerId cannot be null.");
            }

            // The producer is checked first, so a bad ProducerId throws before any line is created
            // or loaded.
            var producerXpo = await unitOfWork.Query<Producers>()
                .FirstOrDefaultAsync(x => x.ProducerId == producerLineDto.ProducerId);

            if (producerXpo == null)
            {
                throw new Exception("Producer with the specified ID does not exist.");
            }

            ProducerLines producerLineXpo = null;
            // A given ProducerLineId must already exist; this method never creates a line under a
            // chosen id. A null id always creates a new line.
            if (producerLineDto.ProducerLineId != null)
            {
                producerLineXpo = await unitOfWork.Query<ProducerLines>()
                    .FirstOrDefaultAsync(x => x.ProducerLineId == producerLineDto.ProducerLineId);

                if (producerLineXpo == null)
                {
                    throw new Exception("The ProducerLine with the specified ProducerLineId does not exist");
                }
            }
            else
            {
                producerLineXpo = new ProducerLines(unitOfWork);
            }

            producerLineXpo.Code = producerLineDto.Code;
            producerLineXpo.Name = producerLineDto.Name;
            producerLineXpo.ProducerId = producerXpo;

            await unitOfWork.CommitChangesAsync();

            // The DTO is returned unchanged, so a new line's generated id is not reported back.
            return producerLineDto;
        }
    }
}
