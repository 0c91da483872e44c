/*
 * Receives a POST carrying a Shopify customer id and imports that customer through
 * ShopifyIOManager, which is built per call on the request's UnitOfWork.
 */
using DevExpress.Xpo;
using CyreFen;
using ZalleVel;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class ShopifyContactsController : ControllerBase
    {
        /// <summary>
        /// Static, so one lock covers every request to this controller and customer imports run one
        /// at a time. Order imports use a separate lock and can overlap with these.
        /// </summary>
        private static object mylock = new object();

        private UnitOfWork uow;

        public ShopifyContactsController(UnitOfWork uow)
        {
            this.uow = uow;
        }


        [HttpPost]
        public void Post(ShopifyCustomerDto shopifyCustomer)
        {
            if (shopifyCustomer == null)
            {
                throw new Exception("Did not receive a valid Customer object");
            }

            lock (mylock)
            {
                var shopifyIOManager = new ShopifyIOManager(this.uow, "SHPAP");
                shopifyIOManager.ImportCustomer(shopifyCustomer.id).Wait();
            }
        }

        public class ShopifyCustomerDto
        {
            public long id { get; set; }
        }
    }




}
