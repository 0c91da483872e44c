/*
 * Generic read-only sync endpoint that returns every TXpo row, projected to TDto, on GET api/
 * followed by the controller name without its Controller suffix. The many Sync subclasses only fix
 * the two type arguments and forward the injected UnitOfWork and IMapper. There is no filter, so
 * each call returns the whole table.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using DevExpress.Xpo;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers.Sync
{
    [Route("api/[controller]")]
    [ApiController]

    [AllowAnonymous]

    public class SyncBaseController<TXpo, TDto> : Controller
        where TXpo : XPLiteObject
    {
        private UnitOfWork _unitOfWork;
        private IMapper _mapper;


        public SyncBaseController(UnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Ottiene tutti i dati della tabella
        /// </summary>
        /// <returns>Elenco degli Elementi</returns>
        [HttpGet()]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<TDto>>> GetListAsync()
        {
            try
            {
                // ProjectTo builds the select from the mapper's configuration, so a TXpo-to-TDto
                // map must be registered. Otherwise the call throws, and the catch below turns the
                // exception into a 400 with its message.
                var items = await _unitOfWork.Query<TXpo>().ProjectTo<TDto>(_mapper.ConfigurationProvider).ToListAsync();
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
