/*
 * Stores people-counter totals per store, date and entrance number through the XPO unit of work
 * from BaseService. GetListAsync narrows the visitor rows by date range and store code and returns
 * them in date order. CreateUpdateAsync upserts one row keyed on date, store and entrance and
 * commits on every call, which the list variant relies on. The XML path deserializes a Metrics
 * report, sums its time-slot counts into a single DTO and hands it to the same upsert.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using NLog;


namespace SydaBex.Services
{

    public class StoreVisitorsService : BaseService,
        ICruService<StoreVisitorDto, int, DateStoreListFilter>,
        IReadOnlyService<StoreVisitorDto, int, DateStoreListFilter>,
        ICreateUpdateService<StoreVisitorDto, StoreVisitorDto>

    {
        public StoreVisitorsService(UnitOfWork unitOfWork)
            : base(unitOfWork)
        {

        }

        public async Task<StoreVisitorDto> GetAsync(int id)
        {
            var storeVisitorXpo = await unitOfWork.Query<StoreVisitors>().FirstOrDefaultAsync(x => x.StoreVisitorId == id);
            if (storeVisitorXpo == null)
            {
                throw new Exception("The StoreVisitors with the specified StoreVisitorId does not exist");
            }

            return MapXpoToDto(storeVisitorXpo);
        }

        public async Task<List<StoreVisitorDto>> GetListAsync(DateStoreListFilter filter)
        {
            var xpoData = unitOfWork.Query<StoreVisitors>().AsQueryable();

            // Each filter is optional and they combine with AND; both date bounds are inclusive,
            // so a row exactly at FromDate or ToDate is kept.
            if (filter.FromDate.HasValue)
            {
                xpoData = xpoData.Where(x => x.Date >= filter.FromDate);
            }

            if (filter.ToDate.HasValue)
            {
                xpoData = xpoData.Where(x => x.Date <= filter.ToDate);
            }

            if (!string.IsNullOrEmpty(filter.SourceStoreCode))
            {
                xpoData = xpoData.Where(x => x.StoreId.Code == filter.SourceStoreCode);
            }

            var XpoDataList = await xpoData.OrderBy(x => x.Date).ToListAsync();
            return XpoDataList.Select(x => MapXpoToDto(x)).ToList();
        }

        private StoreVisitorDto MapXpoToDto(StoreVisitors storeVisitorXpo)
        {
            // The entrance number is copied to the DTO, so the rows of different entrances
            // can be told apart.
            var StoreVisitorDto = new StoreVisitorDto()
            {
                StoreCode = storeVisitorXpo.StoreId.Code,
                VisitorDate = storeVisitorXpo.Date,
                EntranceNumber = storeVisitorXpo.EntranceNumber,

                CountIn = storeVisitorXpo.CountIn,
                CountOut = storeVisitorXpo.CountOut,

            };

            return StoreVisitorDto;
        }

        /// <summary>
        /// The store must exist by Code before anything is read or written; an unknown code throws.
        /// </summary>
        public async Task<StoreVisitorDto> CreateUpdateAsync(StoreVisitorDto visitorsDto)
        {
            StoreVisitors? dbVisitors;

            var iposStoreXpo = await unitOfWork.Query<Stores>().FirstOrDefaultAsync(x => x.Code == visitorsDto.StoreCode);
            if (iposStoreXpo == null)
            {
                throw new Exception("StoreCode " + visitorsDto.StoreCode + " is invalid");
            }
            // The match needs an exact Date value, so the same day at a different time of day is
            // stored as a separate row.
            dbVisitors = await unitOfWork.Query<StoreVisitors>().FirstOrDefaultAsync(x =>
                                     x.Date == visitorsDto.VisitorDate &&
                                     x.StoreId == iposStoreXpo &&
                                     x.EntranceNumber == visitorsDto.EntranceNumber);
            if (dbVisitors != null)
            {
                //Update data
                if (dbVisitors.CountIn != visitorsDto.CountIn || dbVisitors.CountOut != visitorsDto.CountOut)
                {
                    dbVisitors.CountIn = visitorsDto.CountIn;
                    dbVisitors.CountOut = visitorsDto.CountOut;
                }
            }
            else
            {
                dbVisitors = new StoreVisitors(unitOfWork)
                {
                    //Set Foreign Keys, references from other xpo classes
                    StoreId = iposStoreXpo,
                    Date = visitorsDto.VisitorDate,
                    EntranceNumber = visitorsDto.EntranceNumber,
                    CountIn = visitorsDto.CountIn,
                    CountOut = visitorsDto.CountOut
                };
            }
            await unitOfWork.CommitChangesAsync();

            // The input DTO is returned unchanged; no stored id is added to it.
            return visitorsDto;
        }

        public async Task CreateUpdateListAsync(List<StoreVisitorDto> visitorsDto)
        {
            // Because each item commits on its own, a failure partway through keeps the items
            // saved before it.
            foreach (var visitorDto in visitorsDto)
            {
                //CreateUpdateAsync method already call unitOfWork.CommitChangesAsync();
                await CreateUpdateAsync(visitorDto);
            }
        }

        #region XML RECEIVED FROM CYBERTRAX COUNTS SERVICE - StoreVisitorTimeSlot

        public async Task ConvertXMLToStoreVisitorTimeSlot(string xml)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Metrics));

            StringReader stringReader = new StringReader(xml);

            Metrics metrics = (Metrics)xmlSerializer.Deserialize(stringReader);

            var iposStoreXpo = unitOfWork.Query<Stores>().FirstOrDefault(x => x.Code == metrics.SiteId);
            if (iposStoreXpo == null)
            {
                throw new Exception("SiteId " + metrics.SiteId + " is incorrectly configured on the people counter. Cannot find a store with StoreCode=" + metrics.SiteId);
            }

            // The visitor date is the report date plus the time of day of the first slot's
            // StartTime: a midnight report date and a first slot starting at 09:00 give 09:00 on
            // that date.
            var firstHour = metrics.ReportData.Report.Object.Count.FirstOrDefault().StartTime;
            var VisitorDate = metrics.ReportData.Report.Date + firstHour.TimeOfDay;

            var entranceNo = Convert.ToInt16(metrics.EntranceNumber);
            var visitor = new StoreVisitorDto()
            {
                StoreCode = iposStoreXpo.Code,
                VisitorDate = VisitorDate,
                EntranceNumber = entranceNo
            };

            // The slot counts are summed, so slots with 3 and 5 enters give a CountIn of 8.
            // Convert.ToInt16 throws OverflowException for any value above 32767.
            foreach (var count in metrics.ReportData.Report.Object.Count)
            {
                visitor.CountIn += Convert.ToInt16(count.Enters);
                visitor.CountOut += Convert.ToInt16(count.Exits);
            }

            // The summed totals replace an existing row's counts for the same date, store and
            // entrance; they are not added to it.
            await CreateUpdateAsync(visitor);
        }

        #endregion
    }
}
