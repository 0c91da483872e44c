/*
 * Async create-or-update contract that returns an output DTO for the given input.
 */
using System.Threading.Tasks;

namespace SydaBex.Interfaces
{
    public interface ICreateUpdateService<TGetOutputDto, in TCreateUpdateInput>
    {
        Task<TGetOutputDto> CreateUpdateAsync(TCreateUpdateInput input);
    }
}
