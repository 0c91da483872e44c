using System.Collections.Generic;
using System.Threading.Tasks;

namespace SydaBex.Interfaces
{
    /// <summary>
    /// Read access by id or by filter.
    /// </summary>
    public interface IReadOnlyService<TGetOutputDto, in TKey, in TGetListFilter>
    {
        /// <summary>
        /// Gets an entity given by id.
        /// </summary>
        /// <param name="id">Id of the entity.</param>
        Task<TGetOutputDto> GetAsync(TKey id);

        /// <summary>
        /// Gets a list of entities.
        /// </summary>
        /// <returns>List of entities.</returns>
        Task<List<TGetOutputDto>> GetListAsync(TGetListFilter input);
    }
}
