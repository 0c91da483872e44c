/*
 * Declares an API controller at api/Discounts whose only state is a DevExpress XPO UnitOfWork
 * received from dependency injection through its constructor.
 */
using SydaBex.Services;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using ZalleVel;
using DevExpress.Xpo;
using SydaBex.Models;
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using SydaBex.Models.InterfaceModels;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class DiscountsController : ControllerBase
    {
        UnitOfWork _unitOfWork;
       public DiscountsController(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }
    }
}
