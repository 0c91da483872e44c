// Stand-in server for the outside systems the connectors call (Salesforce, the Virgo logistics service, the mail server, ...),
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
            var certificate = Tls.Certificate(builder.Configuration, builder.Environment.ContentRootPath);
            builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https => https.ServerCertificate = certificate));
            var app = builder.Build();
            Mail.Map(app);
            Salesforce.Map(app);
            Virgo.Map(app);
            Selnovan.Map(app);
            SapPosLog.Map(app);
            WebNetCrm.Map(app);
            Shopify.Map(app);
            return app;
        }
    }
}
