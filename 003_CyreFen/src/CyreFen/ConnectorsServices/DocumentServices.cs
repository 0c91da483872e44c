using DevExpress.Xpo;
using Microsoft.Extensions.Configuration;
using ZalleVel.MELRATRA;

namespace CyreFen.ConnectorsServices
{
    /// <summary>
    /// Export marks and the export queue of the connectors, both kept in ExportData. The marks are
    /// IOManager's; a queue entry is an ExportData row of type "{queue}-{type}" whose ExportTime is
    /// still empty, with the last error in Notes and the number of failures in RetryCount.
    /// </summary>
    public class DocumentServices : IOManager
    {
        public DocumentServices(UnitOfWork unitOfWork)
            : base(Program.Config?.GetConnectionString(ConnectionHelper.ConnectionStringName), null, unitOfWork)
        {
        }

        public new Task MarkDocumentAsExported(string documentType, int storeId, string documentNumber, DateTime documentDate, string documentId, string exportKey = null)
        {
            return base.MarkDocumentAsExported(documentType, storeId, documentNumber, documentDate, documentId, exportKey);
        }

        /// <summary>
        /// The store is given by its code; a code that names no store is recorded as store 0.
        /// </summary>
        public Task MarkDocumentAsExported(string documentType, string storeCode, string documentNumber, DateTime documentDate, string documentId, string exportKey = null)
        {
            int storeId = unitOfWork.Query<Stores>().FirstOrDefault(s => s.Code == storeCode)?.StoreId ?? 0;
            return base.MarkDocumentAsExported(documentType, storeId, documentNumber, documentDate, documentId, exportKey);
        }

        public new bool IsDocumentExported(string documentType, int storeId, string documentNumber, DateTime documentDate)
        {
            return base.IsDocumentExported(documentType, storeId, documentNumber, documentDate);
        }

        /// <summary>
        /// Queues the document unless it is already waiting in that queue.
        /// </summary>
        public void QueueAdd(string type, Guid documentId, string queueName)
        {
            if (FindQueued(type, documentId.ToString(), queueName) != null)
                return;

            new ExportData(unitOfWork)
            {
                ExportType = QueueType(type, queueName),
                InternalKey = documentId.ToString()
            };
            unitOfWork.CommitChanges();
        }

        /// <summary>
        /// The documents waiting in the queue, oldest first.
        /// </summary>
        public List<ExportData> QueueGet(string type, string queueName)
        {
            string exportType = QueueType(type, queueName);
            return unitOfWork.Query<ExportData>()
                .Where(x => x.ExportType == exportType && x.ExportTime == null)
                .OrderBy(x => x.ExportDataId)
                .ToList();
        }

        /// <summary>
        /// Takes the document out of the queue. With keepAsExported the row stays as the record of
        /// the export (ExportTime set, with the given export key and notes); otherwise it is deleted.
        /// </summary>
        public void QueueRemove(string type, string documentId, string queueName, string exportKey = null, string notes = null, bool keepAsExported = false)
        {
            var entry = FindQueued(type, documentId, queueName);
            if (entry == null)
                return;

            if (keepAsExported)
            {
                entry.ExportTime = DateTime.Now;
                entry.ExportKey = exportKey;
                entry.Notes = notes;
            }
            else
            {
                entry.Delete();
            }
            unitOfWork.CommitChanges();
        }

        /// <summary>
        /// Keeps the document in the queue with the error and one more failed attempt.
        /// </summary>
        public void QueueMarkFailed(string type, string documentId, string errorMessage, string queueName)
        {
            var entry = FindQueued(type, documentId, queueName) ?? new ExportData(unitOfWork)
            {
                ExportType = QueueType(type, queueName),
                InternalKey = documentId
            };
            entry.Notes = errorMessage;
            entry.RetryCount++;
            unitOfWork.CommitChanges();
        }

        private static string QueueType(string type, string queueName) => $"{queueName}-{type}";

        private ExportData FindQueued(string type, string documentId, string queueName)
        {
            string exportType = QueueType(type, queueName);
            return unitOfWork.Query<ExportData>()
                .FirstOrDefault(x => x.ExportType == exportType && x.InternalKey == documentId && x.ExportTime == null);
        }
    }
}
