using System.Collections.ObjectModel;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using IxRetail.Namespace;
using Xstore;
using ZalleVel.MELRATRA;

namespace CyreFen.Connectors.Mivavik___SAP
{
    /// <summary>
    /// The PosLog endpoint, the folders and the line numbering of the SAP export.
    /// </summary>
    public partial class MivavikSAPConnector
    {
        private readonly string URL;
        private readonly HttpClient client = new HttpClient();
        /// <summary>
        /// SequenceNumber of the last line item written into the current PosLog.
        /// </summary>
        private int sequenceNumber;

        private string exportFilePath => _exportFilePath;
        private string importFilePath => _importFilePath;

        public MivavikSAPConnector()
        {
            URL = GetOrCreateStoreSetupParameter("MivavikSAPPosLogUrl", "https://xcenter.example/poslog/PosLogService");
        }

        private string SerializeToXml(PosLogType posLog) => posLog.SerializeObject();

        /// <summary>
        /// Adds the fiscal data of the receipt (printer serial number, Z report and fiscal receipt
        /// number) when the receipt was printed on a fiscal printer.
        /// </summary>
        private void CreatePosTransactionProperties(Collection<PosTransactionPropertiesType> properties, Receipts receipt)
        {
            if (string.IsNullOrEmpty(receipt.FiscalPrinterSN))
                return;

            properties.Add(new PosTransactionPropertiesType { PosTransactionPropertyCode = "FISCAL_PRINTER_SN", PosTransactionPropertyValue = receipt.FiscalPrinterSN });
            properties.Add(new PosTransactionPropertiesType { PosTransactionPropertyCode = "Z_REPORT_NUMBER", PosTransactionPropertyValue = receipt.ZReportNumber.ToString() });
            properties.Add(new PosTransactionPropertiesType { PosTransactionPropertyCode = "FISCAL_RECEIPT_NUMBER", PosTransactionPropertyValue = receipt.FiscalReceiptNr.ToString() });
        }
    }

    public static class PosLogSerialization
    {
        /// <summary>
        /// The PosLog as UTF-8 XML, with its declaration.
        /// </summary>
        public static string SerializeObject(this PosLogType posLog)
        {
            var serializer = new XmlSerializer(typeof(PosLogType));
            using var stream = new MemoryStream();
            using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
            {
                serializer.Serialize(writer, posLog);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }

    public static class XmlCDataHelper
    {
        /// <summary>
        /// Wraps the text of every element that has no child element in CDATA. posLog is the
        /// object the XML was serialized from; the elements are taken from the XML itself.
        /// </summary>
        public static string ApplyCDataToAllTextElements(string xml, PosLogType posLog)
        {
            var document = XDocument.Parse(xml);
            foreach (var element in document.Descendants().Where(e => !e.HasElements && !string.IsNullOrEmpty(e.Value)).ToList())
            {
                element.ReplaceNodes(new XCData(element.Value));
            }

            string declaration = document.Declaration != null ? document.Declaration + Environment.NewLine : "";
            return declaration + document.ToString();
        }
    }
}
