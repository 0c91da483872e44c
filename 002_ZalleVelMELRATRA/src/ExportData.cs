/*
 * Records one export entry: a key and type for what was exported, an internal key, an optional
 * store, a document date and number, notes, the export time and a retry counter. Nullable fields
 * allow a row to exist before an export time, store or document date is known. The class only
 * stores these values; ExportTime and RetryCount change only when other code assigns them.
 */
using DevExpress.Xpo;
using System;

namespace ZalleVel.MELRATRA
{
    public class ExportData : XPLiteObject
    {
        int fExportDataId;
        [Key(true)]
        public int ExportDataId
        {
            get { return fExportDataId; }
            set { SetPropertyValue("ExportDataId", ref fExportDataId, value); }
        }
        /// <summary>
        /// ExportKey, ExportType and InternalKey carry no Size attribute, so each gets XPO's
        /// default string column length. None of them is indexed or made unique, so duplicate keys
        /// are not rejected.
        /// </summary>
        string fExportKey;
        public string ExportKey
        {
            get { return fExportKey; }
            set { SetPropertyValue("ExportKey", ref fExportKey, value); }
        }

        string fExportType;
        public string ExportType
        {
            get { return fExportType; }
            set { SetPropertyValue("ExportType", ref fExportType, value); }
        }

        /// <summary>
        /// A null ExportTime is stored as null, which keeps "not exported yet" apart from any real
        /// time.
        /// </summary>
        DateTime? fExportTime;
        public DateTime? ExportTime
        {
            get { return fExportTime; }
            set { SetPropertyValue("ExportTime", ref fExportTime, value); }
        }

        string fInternalKey;
        public string InternalKey
        {
            get { return fInternalKey; }
            set { SetPropertyValue("InternalKey", ref fInternalKey, value); }
        }

        /// <summary>
        /// StoreId is a nullable plain int rather than a Stores reference. No association links the
        /// row to a store, and null means no store is given.
        /// </summary>
        int? fStoreId;
        public int? StoreId
        {
            get { return fStoreId; }
            set { SetPropertyValue("StoreId", ref fStoreId, value); }
        }

        DateTime? fDocumentDate;
        public DateTime? DocumentDate
        {
            get { return fDocumentDate; }
            set { SetPropertyValue("DocumentDate", ref fDocumentDate, value); }
        }

        string fDocumentNumber;
        public string DocumentNumber
        {
            get { return fDocumentNumber; }
            set { SetPropertyValue("DocumentNumber", ref fDocumentNumber, value); }
        }

        /// <summary>
        /// Notes has no Size attribute either, so longer text is bounded by the default column
        /// length.
        /// </summary>
        string fNotes;
        public string Notes
        {
            get { return fNotes; }
            set { SetPropertyValue("Notes", ref fNotes, value); }
        }

        /// <summary>
        /// RetryCount starts at 0 on a new object, and nothing in this class increments it.
        /// </summary>
        int fRetryCount;
        public int RetryCount
        {
            get { return fRetryCount; }
            set { SetPropertyValue("RetryCount", ref fRetryCount, value); }
        }

        public ExportData(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }

    }

}
