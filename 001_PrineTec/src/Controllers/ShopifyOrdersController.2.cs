/*
 * Receives a POST with a Shopify order id and imports that order through ShopifyIOManager while
 * holding a static lock.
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
    public class ShopifyOrdersController : ControllerBase
    {
        private static object mylock = new object();

        private UnitOfWork uow;

        public ShopifyOrdersController(UnitOfWork uow)
        {
            this.uow = uow;
        }


        [HttpPost]
        public void Post(ShopifyOrder shopifyOrder)
        {
            if (shopifyOrder == null)
            {
                throw new Exception("Did not receive a valid order object");
            }

            lock (mylock)
            {
                var shopifyIOManager = new ShopifyIOManager(this.uow, "SHPAP");
                // Wait blocks the request thread inside the lock until the import finishes, so
                // concurrent posts queue here. A failure surfaces from Wait as an
                // AggregateException.
                shopifyIOManager.ImportOrder(shopifyOrder.id).Wait();
            }
        }
    }

    public class ShopifyOrder
    {
        public long id { get; set; }

    }


}
