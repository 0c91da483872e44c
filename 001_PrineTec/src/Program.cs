/*
 * Configures and starts the web host: one XPO UnitOfWork per request over a data layer that
 * expects the tables to exist already, every concrete class in SydaBex.Services whose name ends in
 * "Service" as a scoped service, AutoMapper, controllers and two middlewares.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using PrineTec;

var builder = WebApplication.CreateBuilder(args);
ConfigurationHelper.Initialize(builder.Configuration);
builder.Services.AddScoped(_ => new UnitOfWork(ZalleVel.MELRATRA.ConnectionHelper.GetDataLayer(builder.Configuration, AutoCreateOption.SchemaAlreadyExists)));
foreach (var service in typeof(BaseService).Assembly.GetTypes().Where(t => t.Namespace == "SydaBex.Services" && t.IsClass && !t.IsAbstract && t.Name.EndsWith("Service")))
    builder.Services.AddScoped(service);
builder.Services.AddAutoMapper(_ => { }, typeof(BaseService).Assembly);
builder.Services.AddControllers(o => o.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true);

var app = builder.Build();
// Order matters: this middleware wraps the one registered after it, which in turn wraps the
// controllers.
app.UseMiddleware<RequestResponseLoggingMiddleware>();
app.UseMiddleware<ExceptionHandlingMiddleware>();
app.MapControllers();
app.Run();
