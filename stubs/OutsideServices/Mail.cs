// Stand-in for the mail server of the connectors' alert mails: SMTP on 127.0.0.1 at the port of the settings `Mail:Port`,
// offering STARTTLS (the stand-in's certificate) and AUTH after it, for the user and password of `Mail:User` and
// `Mail:Password`. It keeps each message it accepts as an .eml file in the folder of `Mail:Folder`.
using System.Buffers;
using System.Net;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.Protocol;
using SmtpServer.Storage;

namespace OutsideServices;

public static class Mail
{
    public static void Map(WebApplication app)
    {
        var settings = app.Configuration.GetSection("Mail");
        var options = new SmtpServerOptionsBuilder().ServerName("127.0.0.1")
            .Endpoint(e => e.Endpoint(new IPEndPoint(IPAddress.Loopback, settings.GetValue<int>("Port")))
                .Certificate(Tls.Certificate(app.Configuration, app.Environment.ContentRootPath))
                .AuthenticationRequired(true).AllowUnsecureAuthentication(false))
            .Build();
        var services = new SmtpServer.ComponentModel.ServiceProvider();
        services.Add(new DelegatingUserAuthenticator((user, password) => user == settings["User"] && password == settings["Password"]));
        services.Add(new Store(Path.GetFullPath(settings["Folder"], app.Environment.ContentRootPath)));
        var server = new SmtpServer.SmtpServer(options, services);
        app.Lifetime.ApplicationStarted.Register(() => _ = server.StartAsync(app.Lifetime.ApplicationStopping));
    }

    class Store(string folder) : MessageStore
    {
        public override async Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction, ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
        {
            Directory.CreateDirectory(folder);
            await File.WriteAllBytesAsync(Path.Combine(folder, $"{DateTime.Now:yyyyMMddHHmmssfff}-{Guid.NewGuid():N}.eml"), buffer.ToArray(), cancellationToken);
            return SmtpResponse.Ok;
        }
    }
}
