/*
 * Receives a DevExpress XPO UnitOfWork through its constructor and keeps it, but defines no
 * actions under api/Discounts.
 */
using DevExpress.Xpo;
using Microsoft.AspNetCore.Mvc;
using System.Runtime;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class DiscountsController : ControllerBase
    {
        private UnitOfWork _unitOfWork;
        public DiscountsController (UnitOfWork unitOfWork)
        {
             _unitOfWork = unitOfWork;
        }

    }
}
