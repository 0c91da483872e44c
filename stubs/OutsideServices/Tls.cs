// The stand-in server's own TLS certificate for 127.0.0.1 and localhost, standing for the certificates of the outside
// servers: made at the first start (PEM files at the paths of the settings `Tls:Certificate` and `Tls:Key`) and read
// back at the next ones. Programs that call the stand-in over TLS trust it through SSL_CERT_FILE (README).
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace OutsideServices;

public static class Tls
{
    public static X509Certificate2 Certificate(IConfiguration configuration, string contentRoot)
    {
        string certificateFile = Path.GetFullPath(configuration["Tls:Certificate"], contentRoot), keyFile = Path.GetFullPath(configuration["Tls:Key"], contentRoot);
        if (!File.Exists(certificateFile) || !File.Exists(keyFile))
        {
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddIpAddress(IPAddress.Loopback);
            names.AddDnsName("localhost");
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            using var made = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(5));
            Directory.CreateDirectory(Path.GetDirectoryName(certificateFile));
            File.WriteAllText(keyFile, key.ExportPkcs8PrivateKeyPem());
            File.WriteAllText(certificateFile, made.ExportCertificatePem());
        }
        return X509Certificate2.CreateFromPemFile(certificateFile, keyFile);
    }
}
