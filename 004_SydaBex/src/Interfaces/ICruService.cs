namespace SydaBex.Interfaces
{
    /// <summary>
    /// Read by id or filter, and upsert with the same DTO.
    /// </summary>
    public interface ICruService<TDto, TKey, TFilter> : IReadOnlyService<TDto, TKey, TFilter>, ICreateUpdateService<TDto, TDto>
    {
    }
}
