/*
 * Persistent XPO record for one accounting registration line: a numbered entry for a company and
 * store, with debit and credit amounts, VAT figures, document details and timestamps. It links
 * twice to Companies, and also to Stores, StoreDayCloses and Contacts, through named associations,
 * so each of those objects can list the registrations that point to it. The class sets no defaults
 * and checks nothing. Values such as the Guid and the create time come from whoever fills the
 * object before the session commits it.
 */
using DevExpress.Xpo;
using System;

namespace ZalleVel.MELRATRA {
    public class AccountantRegistrations : XPLiteObject {
        int fAccountantRegistrationId;   [Key(true)]
        public int AccountantRegistrationId {
            get => fAccountantRegistrationId;
            set => SetPropertyValue<int>("AccountantRegistrationId", ref fAccountantRegistrationId, value);
        }

        /// <summary>
        /// This Guid is separate from the integer key, and nothing in this class assigns it, so the
        /// code that creates the record has to supply it.
        /// </summary>
        Guid fAccountantRegistrationGuid;
        public Guid AccountantRegistrationGuid {
            get => fAccountantRegistrationGuid;
            set => SetPropertyValue<Guid>("AccountantRegistrationGuid", ref fAccountantRegistrationGuid, value);
        }
        Companies fCompanyId;
        [Association(@"AccountantRegistrationsReferencesCompanies")]
        public Companies CompanyId {
            get => fCompanyId;
            set => SetPropertyValue<Companies>("CompanyId", ref fCompanyId, value);
        }
        Stores fStoreId;
        [Association(@"AccountantRegistrationsReferencesStores")]
        public Stores StoreId {
            get => fStoreId;
            set => SetPropertyValue<Stores>("StoreId", ref fStoreId, value);
        }
        /// <summary>
        /// StoreCode is stored next to the StoreId reference. Nothing here keeps the two in step,
        /// so changing the store means updating both.
        /// </summary>
        string fStoreCode;
        [Size(50)]
        public string StoreCode {
            get => fStoreCode;
            set => SetPropertyValue<string>("StoreCode", ref fStoreCode, value);
        }
        /// <summary>
        /// A second Companies reference needs its own association name (the one ending in 1) so XPO
        /// can tell it apart from CompanyId when it builds the collections on Companies.
        /// </summary>
        Companies fDestinationCompanyId;
        [Association(@"AccountantRegistrationsReferencesCompanies1")]
        public Companies DestinationCompanyId {
            get => fDestinationCompanyId;
            set => SetPropertyValue<Companies>("DestinationCompanyId", ref fDestinationCompanyId, value);
        }
        int fRegistrationNumber;
        public int RegistrationNumber {
            get => fRegistrationNumber;
            set => SetPropertyValue<int>("RegistrationNumber", ref fRegistrationNumber, value);
        }
        /// <summary>
        /// RowNumber is a short, limited to -32768 through 32767, unlike the int RegistrationNumber
        /// above.
        /// </summary>
        short fRowNumber;
        public short RowNumber {
            get => fRowNumber;
            set => SetPropertyValue<short>("RowNumber", ref fRowNumber, value);
        }
        DateTime fDate;
        public DateTime Date {
            get => fDate;
            set => SetPropertyValue<DateTime>("Date", ref fDate, value);
        }
        string fAccountantCause;
        [Size(50)]
        public string AccountantCause {
            get => fAccountantCause;
            set => SetPropertyValue<string>("AccountantCause", ref fAccountantCause, value);
        }
        string fAccountantCode;
        [Size(50)]
        public string AccountantCode {
            get => fAccountantCode;
            set => SetPropertyValue<string>("AccountantCode", ref fAccountantCode, value);
        }
        string fDocumentNumber;
        [Size(50)]
        public string DocumentNumber {
            get => fDocumentNumber;
            set => SetPropertyValue<string>("DocumentNumber", ref fDocumentNumber, value);
        }
        DateTime fDocumentDate;
        public DateTime DocumentDate {
            get => fDocumentDate;
            set => SetPropertyValue<DateTime>("DocumentDate", ref fDocumentDate, value);
        }
        /// <summary>
        /// Debit and Credit are non-nullable decimals, so a line with only one side filled stores 0
        /// on the other. DebitCreditSign is a separate char and is not derived from them here.
        /// </summary>
        decimal fDebit;
        public decimal Debit {
            get => fDebit;
            set => SetPropertyValue<decimal>("Debit", ref fDebit, value);
        }
        decimal fCredit;
        public decimal Credit {
            get => fCredit;
            set => SetPropertyValue<decimal>("Credit", ref fCredit, value);
        }
        char fDebitCreditSign;
        public char DebitCreditSign {
            get => fDebitCreditSign;
            set => SetPropertyValue<char>("DebitCreditSign", ref fDebitCreditSign, value);
        }
        /// <summary>
        /// The VAT base and rate are nullable, so null marks them as absent, while VatValue below
        /// is a plain decimal that defaults to 0.
        /// </summary>
        decimal? fValueVatExcluded;
        public decimal? ValueVatExcluded {
            get => fValueVatExcluded;
            set => SetPropertyValue<decimal?>("ValueVatExcluded", ref fValueVatExcluded, value);
        }
        string fVatCode;
        [Size(50)]
        public string VatCode {
            get => fVatCode;
            set => SetPropertyValue<string>("VatCode", ref fVatCode, value);
        }
        decimal? fVatRate;
        public decimal? VatRate {
            get => fVatRate;
            set => SetPropertyValue<decimal?>("VatRate", ref fVatRate, value);
        }
        decimal fVatValue;
        public decimal VatValue {
            get => fVatValue;
            set => SetPropertyValue<decimal>("VatValue", ref fVatValue, value);
        }
        string fNotes;
        [Size(500)]
        public string Notes {
            get => fNotes;
            set => SetPropertyValue<string>("Notes", ref fNotes, value);
        }
        DateTime fCreateTime;
        public DateTime CreateTime {
            get => fCreateTime;
            set => SetPropertyValue<DateTime>("CreateTime", ref fCreateTime, value);
        }
        /// <summary>
        /// TransferTime is nullable and stays null until some code sets it. CreateTime above is a
        /// plain DateTime and must be filled explicitly.
        /// </summary>
        DateTime? fTransferTime;
        public DateTime? TransferTime {
            get => fTransferTime;
            set => SetPropertyValue<DateTime?>("TransferTime", ref fTransferTime, value);
        }
        StoreDayCloses fStoreDayCloseId;
        [Association(@"AccountantRegistrationsReferencesStoreDayCloses")]
        public StoreDayCloses StoreDayCloseId {
            get => fStoreDayCloseId;
            set => SetPropertyValue<StoreDayCloses>("StoreDayCloseId", ref fStoreDayCloseId, value);
        }
        /// <summary>
        /// Size(1) gives this char code a one-character column.
        /// </summary>
        char fRegistrationType;
        [Size(1)]
        public char RegistrationType {
            get => fRegistrationType;
            set => SetPropertyValue<char>("RegistrationType", ref fRegistrationType, value);
        }
        /// <summary>
        /// The document totals are nullable and are stored as given; they are not summed from the
        /// line amounts here.
        /// </summary>
        decimal? fTotalDocumentValue;
        public decimal? TotalDocumentValue {
            get => fTotalDocumentValue;
            set => SetPropertyValue<decimal?>("TotalDocumentValue", ref fTotalDocumentValue, value);
        }
        decimal? fTotalDocumentVatValue;
        public decimal? TotalDocumentVatValue {
            get => fTotalDocumentVatValue;
            set => SetPropertyValue<decimal?>("TotalDocumentVatValue", ref fTotalDocumentVatValue, value);
        }
        Contacts fContactId;
        [Association(@"AccountantRegistrationsReferencesContacts")]
        public Contacts ContactId {
            get => fContactId;
            set => SetPropertyValue<Contacts>("ContactId", ref fContactId, value);
        }

        public AccountantRegistrations(Session session) : base(session) { }
        public override void AfterConstruction() {
            base.AfterConstruction();
        }
    }
}
