// Stand-in server for the outside systems the connectors call (Salesforce, the Virgo logistics service, ...),
// which can't be reached here: one file per service, each serving the calls the code makes and answering
// from what it was sent.
using OutsideServices;

Server.Build(args).Run();

namespace OutsideServices
{
    public static class Server
    {
        /// <summary>The stand-in's web application; its settings are read from the content root's appsettings.json.</summary>
        public static WebApplication Build(string[] args, string contentRoot = null)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = contentRoot });
            var app = builder.Build();
            Salesforce.Map(app);
            Virgo.Map(app);
            Shopify.Map(app);
            return app;
        }
    }
}
