// Stand-in for the SAP POSLog web service that the MivavikSAPConnector (partner MIVAVIKSAPCONNECTOR) posts receipts to:
// the SOAP 1.1 call postTransaction, whose rawPoslogString carries an IxRetail POSLog document.
using System.Collections.Concurrent;
using System.Globalization;
using System.Xml.Linq;

namespace OutsideServices;

public static class SapPosLog
{
    static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/", service = "http://v1.ws.poslog.xcenter.dtv/",
        ixRetail = "http://www.nrf-arts.org/IXRetail/namespace/";

    /// <summary>The POSLog of each transaction accepted, by store/workstation/sequence number; a repost replaces it.</summary>
    static readonly ConcurrentDictionary<string, string> transactions = new();

    public static void Map(WebApplication app)
    {
        app.MapPost("/sap/PosLogService", async (HttpRequest request) =>
        {
            XDocument posLog;
            try
            {
                var envelope = XDocument.Parse(await new StreamReader(request.Body).ReadToEndAsync());
                var raw = envelope.Root?.Element(soap + "Body")?.Element(service + "postTransaction")?.Element("rawPoslogString");
                if (raw == null) return Fault("postTransaction with a rawPoslogString is expected");
                posLog = XDocument.Parse(raw.Value.Trim());
            }
            catch (System.Xml.XmlException ex) { return Fault("Malformed XML: " + ex.Message); }

            var list = posLog.Root?.Name == ixRetail + "POSLog" ? posLog.Root.Elements(ixRetail + "Transaction").ToList() : new();
            if (list.Count == 0) return Fault("The POSLog holds no transaction");
            foreach (var t in list)
            {
                var retail = t.Element(ixRetail + "RetailTransaction");
                var lines = retail?.Elements(ixRetail + "LineItem").ToList() ?? new();
                if (!lines.Any(l => l.Element(ixRetail + "Sale") != null || l.Element(ixRetail + "Return") != null))
                    return Fault($"Transaction {Key(t)} has no sale or return line");
                decimal tendered = lines.Select(l => l.Element(ixRetail + "Tender")?.Element(ixRetail + "Amount")).Where(a => a != null).Sum(Number);
                var total = retail.Elements(ixRetail + "Total").FirstOrDefault(e => (string)e.Attribute("TotalType") == "TransactionGrandAmount");
                if (total == null || Number(total) != tendered)
                    return Fault($"Transaction {Key(t)}: tenders of {tendered} do not match the grand total {total?.Value}");
            }
            foreach (var t in list)
                transactions[Key(t)] = new XElement(posLog.Root.Name, posLog.Root.Attributes(), t).ToString();
            return Results.Text(Envelope(new XElement(service + "postTransactionResponse")), "text/xml");
        });

        // The stand-in's own call: the POSLog kept for a transaction.
        app.MapGet("/sap/PosLogService/{store}/{workstation}/{sequence}", (string store, string workstation, string sequence) =>
            transactions.TryGetValue($"{store}/{workstation}/{sequence}", out var xml) ? Results.Text(xml, "text/xml") : Results.NotFound());
    }

    static string Key(XElement transaction) =>
        string.Join("/", new[] { "RetailStoreID", "WorkstationID", "SequenceNumber" }.Select(name => transaction.Element(ixRetail + name)?.Value.Trim()));

    static decimal Number(XElement e) => decimal.Parse(e.Value.Trim(), CultureInfo.InvariantCulture);

    /// <summary>A SOAP 1.1 Client fault, with HTTP 500 as SOAP over HTTP answers a fault.</summary>
    static IResult Fault(string reason) =>
        Results.Text(Envelope(new XElement(soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", reason))), "text/xml", statusCode: 500);

    static string Envelope(XElement content) =>
        new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", content)).ToString();
}
