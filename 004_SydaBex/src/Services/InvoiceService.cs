/*
 * Declares an invoice service that only hands its UnitOfWork to BaseService and adds no members of
 * its own.
 */
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using DevExpress.Xpo;
using Microsoft.Extensions.Configuration;
using System.Linq.Expressions;

namespace SydaBex.Services
{
    public class InvoiceService : BaseService
    {
        public InvoiceService(UnitOfWork unitOfWork) : base(unitOfWork) { }
    }
}
