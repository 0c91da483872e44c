/*
 * Receives customer notifications by POST and passes the customer id to
 * ShopifyIOManager.ImportCustomer, waiting synchronously for it before the request completes.
 */
using DevExpress.Xpo;
using CyreFen;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers;

[Route("api/[controller]")]
[ApiController]
[AllowAnonymous]
public class ShopifyContactsController : ControllerBase
{

    private UnitOfWork uow = null;

    public ShopifyContactsController(UnitOfWork uow)
    {
        this.uow = uow;
    }

    public class ShopifyCustomerDto
    {
        public long id { get; set; }
    }

    [HttpPost]
    public void Post(ShopifyCustomerDto shopifyCustomer)
    {

        if (shopifyCustomer == null)
        {
            throw new Exception("Did not receive a valid Customer object");
        }


        // Because mylock is static, imports from concurrent requests to this controller run one at
        // a time, and order imports use a separate lock.
        lock (mylock)
        {
            var sio= new ShopifyIOManager(uow);
            sio.ImportCustomer(shopifyCustomer.id).Wait();
        }
    }

    private static object mylock = new object();
}
