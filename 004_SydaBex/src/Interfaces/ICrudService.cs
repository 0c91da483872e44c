namespace SydaBex.Interfaces
{
    /// <summary>
    /// Read, upsert with the same DTO, and delete by key.
    /// </summary>
    public interface ICrudService<TDto, TKey, TFilter> : ICruService<TDto, TKey, TFilter>, IDeleteAppService<TKey>
    {
    }

    /// <summary>
    /// Read, upsert from a separate input DTO, and delete by key.
    /// </summary>
    public interface ICrudService<TDto, TKey, TFilter, TCreateUpdate> : IReadOnlyService<TDto, TKey, TFilter>, ICreateUpdateService<TDto, TCreateUpdate>, IDeleteAppService<TKey>
    {
    }
}
