/*
 * Generic read-only sync endpoint that returns only the TXpo rows whose ModifyTime is later than
 * the caller's lastUpdateTime, projected to TDto. The IModifyTime constraint is what makes
 * ModifyTime available to the query. Derived controllers only fix the type arguments and forward
 * the injected UnitOfWork and IMapper. Any exception raised while querying becomes a 400 response
 * carrying the exception message.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Linq.Expressions;

namespace PrineTec.Controllers.Sync
{
    [Route("api/[controller]")]
    [ApiController]

    [AllowAnonymous]

    public class SyncBaseBigController<TXpo, TDto> : Controller
        where TXpo : XPLiteObject, IModifyTime
    {
        private UnitOfWork _unitOfWork;
        private IMapper _mapper;

        /// <summary>
        /// For big tables, you can choose to get only a part of the records.
        /// </summary>
        public SyncBaseBigController(UnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Context lastUpdate ottiene dati aggiornati ad una certa data
        /// </summary>
        /// <returns>Elenco degli Elementi</returns>
        [HttpGet()]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<TDto>>> GetListAsync(DateTime lastUpdateTime)
        {
            try
            {
                // The comparison is strict. With lastUpdateTime at 10:00, a row modified at
                // exactly 10:00 is left out and one modified at 10:01 is returned. A client that
                // sends the newest ModifyTime it already holds therefore receives only later
                // changes.
                var items = await _unitOfWork.Query<TXpo>().Where(x => x.ModifyTime > lastUpdateTime)
                    .ProjectTo<TDto>(_mapper.ConfigurationProvider).ToListAsync();
                if (items == null) return NotFound();

                return Ok(items);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
