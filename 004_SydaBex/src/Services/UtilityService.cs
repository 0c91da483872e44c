/*
 * Builds and throws a not-found exception naming the entity and the value; the constructor ignores
 * its UnitOfWork.
 */
using DevExpress.Xpo;
using System;

namespace SydaBex.Services
{
    public class UtilityService
    {
        public UtilityService(UnitOfWork unitOfWork)
        {
            
        }


        public void RaiseEntityNotExists(string entityName, string value)
        {
            throw new Exception(entityName + " with ExternalId " + value + " does not exist in MELRATRA");
        }

    }
}
