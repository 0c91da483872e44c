/*
 * Accepts order notifications by POST and runs ShopifyIOManager.ImportOrder for the posted id,
 * returning an empty success only after the import finishes.
 */
using DevExpress.Xpo;
using CyreFen;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;


namespace PrineTec.Controllers;

[Route("api/[controller]")]
[ApiController]
[AllowAnonymous]
public class ShopifyOrdersController : ControllerBase
{

    private UnitOfWork uow = null;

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


        // The static lock lets only one order import run at a time across requests, and a failed
        // import surfaces from Wait as an AggregateException.
        lock (mylock)
        {
            var sio = new ShopifyIOManager(uow);
            sio.ImportOrder(shopifyOrder.id).Wait();
        }
    }

    private static object mylock = new object();
}

public class ShopifyOrder
{
    public long id { get; set; }
}
