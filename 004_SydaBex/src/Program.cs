/*
 * Command-line entry point that runs one partner integration. It needs two arguments, a partner
 * name and an operation. It loads configuration from JSON files and environment variables,
 * connects the data layer and opens a single UnitOfWork. It then hands that UnitOfWork and the
 * operation to the connector chosen by the partner. The async connectors are waited on
 * synchronously, and every exception is caught, printed and logged rather than rethrown.
 */
using System;
using Microsoft.Extensions.Configuration;
using SydaBex;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;

namespace SydaBex
{
    class Program
    {
        public static IConfigurationRoot Config;

        static void Main(string[] args)
        {
            try
            {
                Console.WriteLine("Starting process");

                // Only the first two arguments are read; any extra arguments are ignored.
                if (args.Length < 2)
                {
                    throw new Exception("Missing OperationType argument. Call this program with in the following format: IposCoreApi.exe <Partner> <Operation>. Example: IposCoreApi.exe JALMEMEX EXPORT-MOVEMENTS");
                }
                // The environment name picks an optional override file. When NETCORE_ENVIRONMENT
                // is unset, the name becomes "appsettings..json", and because that file is
                // optional the build does not fail.
                var environmentName = Environment.GetEnvironmentVariable("NETCORE_ENVIRONMENT");

                // Later sources win: the environment file overrides appsettings.json, and
                // environment variables override both.
                Config = new ConfigurationBuilder()
                    .SetBasePath(System.IO.Directory.GetCurrentDirectory())
                    .AddJsonFile("appsettings.json", true, true)
                    .AddJsonFile($"appsettings.{environmentName}.json", true)
                    .AddEnvironmentVariables()
                    .Build();

                LogHelper.LogInfo("");
                LogHelper.LogInfo("STARTING PROCESS v23.03.31.0");

                var connectionString = Config.GetConnectionString("MELRATRAConnectionString");
                // With SchemaAlreadyExists, XPO does not create missing tables or columns, so the
                // database schema must already exist.
                ConnectionHelper.Connect(Config, DevExpress.Xpo.DB.AutoCreateOption.SchemaAlreadyExists);
                using var unitOfWork = new UnitOfWork();

                // The partner picks the connector; the operation goes to the connector's own switch.
                string partner = args[0].ToUpperInvariant(), operation = args[1];
                switch (partner)
                {
                    case "PBLSF": new CyreFen.SalesforceIOManager(unitOfWork).Run(operation); break;
                    case "SHPAP": new CyreFen.ShopifyIOManager(unitOfWork, partner).Run(operation); break;
                    case "ENG": new CyreFen.EngineMilano(unitOfWork, partner).Run(operation); break;
                    // GetAwaiter().GetResult() blocks until the connector finishes and surfaces
                    // its exception unwrapped, so the catch below logs the real message and not an
                    // AggregateException.
                    case "SAPFILEMANAGER": new CyreFen.SAPFileManager(unitOfWork, partner).Run(operation).GetAwaiter().GetResult(); break;
                    case "CLICKANDCOLLECTIOMANAGER": new CyreFen.ClickAndCollectIOManager(unitOfWork, partner).Run(operation).GetAwaiter().GetResult(); break;
                    case "WEB": new CyreFen.Connectors.Dalmevia_WebNetCRM.WebNetCRMConnector(unitOfWork).Run(operation).GetAwaiter().GetResult(); break;
                    case "RESALLE": new CyreFen.Connectors.ReSellers.ReSellersConnector(unitOfWork).Run(operation).GetAwaiter().GetResult(); break;
                    case "MIVAVIKSALESFORCECONNECTOR": new CyreFen.Connectors.Mivavik___SalesForce.MivavikSalesForceConnector(unitOfWork, partner).Run(operation).GetAwaiter().GetResult(); break;
                    // These two connectors take neither the unit of work nor the operation
                    // argument.
                    case "MIVAVIKSAPCONNECTOR": new CyreFen.Connectors.Mivavik___SAP.MivavikSAPConnector().Run().GetAwaiter().GetResult(); break;
                    case "DRADARENFILEMANAGER": new CyreFen.Connectors.Dradaren.DRADARENFileManager().Run().GetAwaiter().GetResult(); break;
                    default: throw new Exception($"Unknown Partner {args[0]}. Call this program with in the following format: IposCoreApi.exe <Partner> <Operation>. Partners: PBLSF, SHPAP, ENG, SAPFILEMANAGER, CLICKANDCOLLECTIOMANAGER, WEB, RESALLE, MIVAVIKSALESFORCECONNECTOR, MIVAVIKSAPCONNECTOR, DRADARENFILEMANAGER");
                }
            }
            catch (Exception ex)
            {
                // Only the top exception and one level of InnerException are logged. Nothing is
                // rethrown, so Main returns normally after a failure.
                Console.WriteLine(ex.Message);
                LogHelper.LogError(ex.Message);
                if (ex.InnerException != null)
                {
                    LogHelper.LogError(ex.InnerException.Message);
                }
            }
            finally
            {
                // This runs after success and failure alike, so every run ends with the finish
                // marker in the console and the log.
                Console.WriteLine("FINISHED PROCESS");
                LogHelper.LogInfo("FINISHED PROCESS");
                LogHelper.LogInfo("");
            }
        }
    }
}
