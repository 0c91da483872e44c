/*
 * Async contract that deletes an entity by its key.
 */
using System.Threading.Tasks;

namespace SydaBex.Interfaces
{
    public interface IDeleteAppService<in TKey>
    {
        Task DeleteAsync(TKey id);
    }
}
