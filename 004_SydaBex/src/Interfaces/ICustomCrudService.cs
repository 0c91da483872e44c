/*
 * Synchronous create-or-update, get-by-id and list-all contract over a generic entity type.
 */
using System.Collections.Generic;

namespace SydaBex.Interfaces
{
    public interface ICustomCrudService<TIn, TcreateOrUpdate, TId>
    {
        TcreateOrUpdate CreateOrUpdate(TIn entity);
        TIn GetById(TId id);
        List<TIn> List();
    }
}
