// Stand-in server for the outside systems the connectors call (Salesforce, the Virgo logistics service, ...),
// which can't be reached here: one file per service, each serving the calls the code makes and answering
// from what it was sent.
using OutsideServices;

var app = WebApplication.CreateBuilder(args).Build();
Salesforce.Map(app);
Virgo.Map(app);
app.Run();
