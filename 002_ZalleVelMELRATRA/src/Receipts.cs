/*
 * Persists a sales receipt: its numbers, times, totals, fiscal data, loyalty points and references
 * to store, contacts, cashier, day close, status, document type, tablet and header. Four
 * association collections list the movements, invoices, payments and discounts linked to it.
 * Payments and discounts join by setting their ReceiptId reference, and the matching collection
 * here follows. Value-type fields never assigned keep their defaults: 0 for numbers,
 * DateTime.MinValue for dates, false for flags and '\0' for ReceiptType. Only the nullable fields
 * can tell an unset value from a real zero.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Sales receipt of a store cash register, with its movements, payments, discounts and invoices.
/// </summary>
public class Receipts : XPLiteObject {
    public Receipts(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    Guid fReceiptId;
    /// <summary>
    /// ReceiptId is the generated key; Oid further down is a separate plain Guid and does not
    /// identify the row.
    /// </summary>
    [Key(true)]
    public Guid ReceiptId {
        get { return fReceiptId; }
        set { SetPropertyValue<Guid>(nameof(ReceiptId), ref fReceiptId, value); }
    }

    int fReceiptNumber;
    /// <summary>
    /// ReceiptNumber, DocumentNumber, FiscalReceiptNr, ReceiptFiscalNumber, TransactionNumber,
    /// IdReceipt, ZReportNumber and PosId are independent ints; this class neither generates them
    /// nor checks that they are unique.
    /// </summary>
    public int ReceiptNumber {
        get { return fReceiptNumber; }
        set { SetPropertyValue<int>(nameof(ReceiptNumber), ref fReceiptNumber, value); }
    }

    DateTime fCreateTime;
    /// <summary>
    /// CreateTime, ReceivedTime, TransmissionTime, CertifyTime, ReceiptTime and MovementTime are
    /// separate non-nullable values that each stay DateTime.MinValue until assigned; no order among
    /// them is enforced here.
    /// </summary>
    public DateTime CreateTime {
        get { return fCreateTime; }
        set { SetPropertyValue<DateTime>(nameof(CreateTime), ref fCreateTime, value); }
    }

    DateTime fDay;
    /// <summary>
    /// Day is a full DateTime; nothing here removes its time part.
    /// </summary>
    public DateTime Day {
        get { return fDay; }
        set { SetPropertyValue<DateTime>(nameof(Day), ref fDay, value); }
    }

    Stores fStoreId;
    /// <summary>
    /// StoreId and StockEffectsFromStoreId are two independent references to Stores and may point
    /// to different stores; neither declares an association.
    /// </summary>
    public Stores StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<Stores>(nameof(StoreId), ref fStoreId, value); }
    }

    Contacts fContactId;
    /// <summary>
    /// ContactId and InvoiceContactId both reference Contacts, but through differently named
    /// associations, so each takes part in its own link and the two may point to the same contact
    /// or to different ones.
    /// </summary>
    [Association("ReceiptsContacts")]
    public Contacts ContactId {
        get { return fContactId; }
        set { SetPropertyValue<Contacts>(nameof(ContactId), ref fContactId, value); }
    }

    Contacts fInvoiceContactId;
    [Association("ReceiptsInvoiceContacts")]
    public Contacts InvoiceContactId {
        get { return fInvoiceContactId; }
        set { SetPropertyValue<Contacts>(nameof(InvoiceContactId), ref fInvoiceContactId, value); }
    }

    int fTransactionSign;
    /// <summary>
    /// Stored exactly as given; the setter applies no range or sign check.
    /// </summary>
    public int TransactionSign {
        get { return fTransactionSign; }
        set { SetPropertyValue<int>(nameof(TransactionSign), ref fTransactionSign, value); }
    }

    decimal fTotalAmount;
    /// <summary>
    /// TotalAmount and PaymentAmount are stored values; nothing here sums ReceiptPaymentsCollection
    /// into either one, so whoever writes a receipt keeps them consistent.
    /// </summary>
    public decimal TotalAmount {
        get { return fTotalAmount; }
        set { SetPropertyValue<decimal>(nameof(TotalAmount), ref fTotalAmount, value); }
    }

    string fInvoiceNumber;
    /// <summary>
    /// InvoiceNumber, ReceiptBarcode, FiscalPrinterSN and FiscalCode each hold at most 50
    /// characters.
    /// </summary>
    [Size(50)]
    public string InvoiceNumber {
        get { return fInvoiceNumber; }
        set { SetPropertyValue<string>(nameof(InvoiceNumber), ref fInvoiceNumber, value); }
    }

    DateTime fInvoiceDate;
    /// <summary>
    /// InvoiceDate is not nullable, so a receipt without an invoice still carries DateTime.MinValue
    /// here unless it is set.
    /// </summary>
    public DateTime InvoiceDate {
        get { return fInvoiceDate; }
        set { SetPropertyValue<DateTime>(nameof(InvoiceDate), ref fInvoiceDate, value); }
    }

    int fZReportNumber;
    public int ZReportNumber {
        get { return fZReportNumber; }
        set { SetPropertyValue<int>(nameof(ZReportNumber), ref fZReportNumber, value); }
    }

    DateTime fReceivedTime;
    public DateTime ReceivedTime {
        get { return fReceivedTime; }
        set { SetPropertyValue<DateTime>(nameof(ReceivedTime), ref fReceivedTime, value); }
    }

    string fReceiptBarcode;
    [Size(50)]
    public string ReceiptBarcode {
        get { return fReceiptBarcode; }
        set { SetPropertyValue<string>(nameof(ReceiptBarcode), ref fReceiptBarcode, value); }
    }

    byte fCashRegister;
    /// <summary>
    /// A byte, so only values 0 to 255 fit; wider integers need an explicit cast before assignment.
    /// </summary>
    public byte CashRegister {
        get { return fCashRegister; }
        set { SetPropertyValue<byte>(nameof(CashRegister), ref fCashRegister, value); }
    }

    SecuritySystemUser fCashierUserId;
    /// <summary>
    /// CashierUserId and UserEmployee are separate references, one to SecuritySystemUser and one to
    /// UserEmployees, and nothing here links them.
    /// </summary>
    public SecuritySystemUser CashierUserId {
        get { return fCashierUserId; }
        set { SetPropertyValue<SecuritySystemUser>(nameof(CashierUserId), ref fCashierUserId, value); }
    }

    StoreDayCloses fStoreDayCloseId;
    /// <summary>
    /// One-way reference to the day close; no association is declared.
    /// </summary>
    public StoreDayCloses StoreDayCloseId {
        get { return fStoreDayCloseId; }
        set { SetPropertyValue<StoreDayCloses>(nameof(StoreDayCloseId), ref fStoreDayCloseId, value); }
    }

    ReceiptStatuses fStatusId;
    public ReceiptStatuses StatusId {
        get { return fStatusId; }
        set { SetPropertyValue<ReceiptStatuses>(nameof(StatusId), ref fStatusId, value); }
    }

    int fDocumentNumber;
    public int DocumentNumber {
        get { return fDocumentNumber; }
        set { SetPropertyValue<int>(nameof(DocumentNumber), ref fDocumentNumber, value); }
    }

    DateTime fTransmissionTime;
    public DateTime TransmissionTime {
        get { return fTransmissionTime; }
        set { SetPropertyValue<DateTime>(nameof(TransmissionTime), ref fTransmissionTime, value); }
    }

    DocumentTypes fDocumentTypeId;
    public DocumentTypes DocumentTypeId {
        get { return fDocumentTypeId; }
        set { SetPropertyValue<DocumentTypes>(nameof(DocumentTypeId), ref fDocumentTypeId, value); }
    }

    Guid fOrderId;
    /// <summary>
    /// A plain Guid, not a reference, so it is Guid.Empty when unset and no order row is loaded
    /// through it.
    /// </summary>
    public Guid OrderId {
        get { return fOrderId; }
        set { SetPropertyValue<Guid>(nameof(OrderId), ref fOrderId, value); }
    }

    Guid? fFidelityCardId;
    /// <summary>
    /// A nullable raw Guid, unlike ReceiptHeaders.FidelityCardId, which is a FidelityCards
    /// reference; nothing here keeps the two in step.
    /// </summary>
    public Guid? FidelityCardId {
        get { return fFidelityCardId; }
        set { SetPropertyValue<Guid?>(nameof(FidelityCardId), ref fFidelityCardId, value); }
    }

    char fReceiptType;
    /// <summary>
    /// Holds a single char, '\0' until it is set; no set of allowed values is defined here.
    /// </summary>
    public char ReceiptType {
        get { return fReceiptType; }
        set { SetPropertyValue<char>(nameof(ReceiptType), ref fReceiptType, value); }
    }

    string fNotes;
    /// <summary>
    /// Notes, NotesField1 and Remarks carry no Size attribute, so their columns take XPO's default
    /// string length.
    /// </summary>
    public string Notes {
        get { return fNotes; }
        set { SetPropertyValue<string>(nameof(Notes), ref fNotes, value); }
    }

    bool fExportedToRdbms;
    /// <summary>
    /// False on every new receipt, since AfterConstruction sets no defaults.
    /// </summary>
    public bool ExportedToRdbms {
        get { return fExportedToRdbms; }
        set { SetPropertyValue<bool>(nameof(ExportedToRdbms), ref fExportedToRdbms, value); }
    }

    int fFiscalReceiptNr;
    public int FiscalReceiptNr {
        get { return fFiscalReceiptNr; }
        set { SetPropertyValue<int>(nameof(FiscalReceiptNr), ref fFiscalReceiptNr, value); }
    }

    int fPosId;
    public int PosId {
        get { return fPosId; }
        set { SetPropertyValue<int>(nameof(PosId), ref fPosId, value); }
    }

    Guid fOid;
    /// <summary>
    /// A plain Guid field, not the key; it stays Guid.Empty unless a caller assigns it.
    /// </summary>
    public Guid Oid {
        get { return fOid; }
        set { SetPropertyValue<Guid>(nameof(Oid), ref fOid, value); }
    }

    string fFiscalPrinterSN;
    [Size(50)]
    public string FiscalPrinterSN {
        get { return fFiscalPrinterSN; }
        set { SetPropertyValue<string>(nameof(FiscalPrinterSN), ref fFiscalPrinterSN, value); }
    }

    int? fUsedPoints;
    /// <summary>
    /// UsedPoints and GainedPoints are nullable: null means no points were recorded, which is
    /// distinct from 0 points.
    /// </summary>
    public int? UsedPoints {
        get { return fUsedPoints; }
        set { SetPropertyValue<int?>(nameof(UsedPoints), ref fUsedPoints, value); }
    }

    int? fGainedPoints;
    public int? GainedPoints {
        get { return fGainedPoints; }
        set { SetPropertyValue<int?>(nameof(GainedPoints), ref fGainedPoints, value); }
    }

    int fReceiptFiscalNumber;
    public int ReceiptFiscalNumber {
        get { return fReceiptFiscalNumber; }
        set { SetPropertyValue<int>(nameof(ReceiptFiscalNumber), ref fReceiptFiscalNumber, value); }
    }

    decimal? fDiscountValue;
    /// <summary>
    /// A stored nullable total, separate from ReceiptDiscountsCollection; nothing here derives one
    /// from the other.
    /// </summary>
    public decimal? DiscountValue {
        get { return fDiscountValue; }
        set { SetPropertyValue<decimal?>(nameof(DiscountValue), ref fDiscountValue, value); }
    }

    bool fApplyVat;
    public bool ApplyVat {
        // A flag only; no VAT is computed in this class.
        get { return fApplyVat; }
        set { SetPropertyValue<bool>(nameof(ApplyVat), ref fApplyVat, value); }
    }

    string fFiscalCode;
    [Size(50)]
    public string FiscalCode {
        get { return fFiscalCode; }
        set { SetPropertyValue<string>(nameof(FiscalCode), ref fFiscalCode, value); }
    }

    DateTime fCertifyTime;
    public DateTime CertifyTime {
        get { return fCertifyTime; }
        set { SetPropertyValue<DateTime>(nameof(CertifyTime), ref fCertifyTime, value); }
    }

    DateTime fReceiptTime;
    public DateTime ReceiptTime {
        get { return fReceiptTime; }
        set { SetPropertyValue<DateTime>(nameof(ReceiptTime), ref fReceiptTime, value); }
    }

    DateTime? fReceiptDate;
    /// <summary>
    /// Nullable, unlike ReceiptTime, so a missing date shows as null here and not as
    /// DateTime.MinValue.
    /// </summary>
    public DateTime? ReceiptDate {
        get { return fReceiptDate; }
        set { SetPropertyValue<DateTime?>(nameof(ReceiptDate), ref fReceiptDate, value); }
    }

    int? fPackageCount;
    /// <summary>
    /// Null means no package count was recorded.
    /// </summary>
    public int? PackageCount {
        get { return fPackageCount; }
        set { SetPropertyValue<int?>(nameof(PackageCount), ref fPackageCount, value); }
    }

    Tablets fTabletId;
    public Tablets TabletId {
        get { return fTabletId; }
        set { SetPropertyValue<Tablets>(nameof(TabletId), ref fTabletId, value); }
    }

    Stores fStockEffectsFromStoreId;
    public Stores StockEffectsFromStoreId {
        get { return fStockEffectsFromStoreId; }
        set { SetPropertyValue<Stores>(nameof(StockEffectsFromStoreId), ref fStockEffectsFromStoreId, value); }
    }

    int fTransactionNumber;
    public int TransactionNumber {
        get { return fTransactionNumber; }
        set { SetPropertyValue<int>(nameof(TransactionNumber), ref fTransactionNumber, value); }
    }

    string fNotesField1;
    public string NotesField1 {
        get { return fNotesField1; }
        set { SetPropertyValue<string>(nameof(NotesField1), ref fNotesField1, value); }
    }

    int fIdReceipt;
    public int IdReceipt {
        get { return fIdReceipt; }
        set { SetPropertyValue<int>(nameof(IdReceipt), ref fIdReceipt, value); }
    }

    UserEmployees fUserEmployee;
    public UserEmployees UserEmployee {
        get { return fUserEmployee; }
        set { SetPropertyValue<UserEmployees>(nameof(UserEmployee), ref fUserEmployee, value); }
    }

    decimal fPaymentAmount;
    public decimal PaymentAmount {
        get { return fPaymentAmount; }
        set { SetPropertyValue<decimal>(nameof(PaymentAmount), ref fPaymentAmount, value); }
    }

    string fRemarks;
    public string Remarks {
        get { return fRemarks; }
        set { SetPropertyValue<string>(nameof(Remarks), ref fRemarks, value); }
    }

    bool fReceiptDraft;
    /// <summary>
    /// ReceiptDraft and ReceiptFiscalized are independent flags; neither setter checks the other,
    /// so any combination of the two can be stored.
    /// </summary>
    public bool ReceiptDraft {
        get { return fReceiptDraft; }
        set { SetPropertyValue<bool>(nameof(ReceiptDraft), ref fReceiptDraft, value); }
    }

    bool fReceiptFiscalized;
    public bool ReceiptFiscalized {
        get { return fReceiptFiscalized; }
        set { SetPropertyValue<bool>(nameof(ReceiptFiscalized), ref fReceiptFiscalized, value); }
    }

    ZalleVel.Contabilita.TipiDocumento fType;
    /// <summary>
    /// Typed with ZalleVel.Contabilita.TipiDocumento and stored apart from the DocumentTypeId
    /// reference; the two are not kept in agreement here.
    /// </summary>
    public ZalleVel.Contabilita.TipiDocumento Type {
        get { return fType; }
        set { SetPropertyValue<ZalleVel.Contabilita.TipiDocumento>(nameof(Type), ref fType, value); }
    }

    ReceiptHeaders fHeader;
    /// <summary>
    /// One-way link to the header row; no association is declared, so the header holds no
    /// collection of receipts.
    /// </summary>
    public ReceiptHeaders Header {
        get { return fHeader; }
        set { SetPropertyValue<ReceiptHeaders>(nameof(Header), ref fHeader, value); }
    }

    DateTime fMovementTime;
    public DateTime MovementTime {
        get { return fMovementTime; }
        set { SetPropertyValue<DateTime>(nameof(MovementTime), ref fMovementTime, value); }
    }

    Movements fMovement;
    /// <summary>
    /// A single movement reference with no association, separate from MovementsCollection, so a
    /// movement listed there is not necessarily the one held here.
    /// </summary>
    public Movements Movement {
        get { return fMovement; }
        set { SetPropertyValue<Movements>(nameof(Movement), ref fMovement, value); }
    }

    /// <summary>
    /// Filled from movements whose receipt reference carries this association name; XPO loads it on
    /// first access and then returns the same collection instance.
    /// </summary>
    [Association("MovementsReferencesReceipts")]
    public XPCollection<Movements> MovementsCollection {
        get { return GetCollection<Movements>(nameof(MovementsCollection)); }
    }

    [Association("InvoicesReferencesReceipts")]
    public XPCollection<Invoices> InvoicesCollection {
        get { return GetCollection<Invoices>(nameof(InvoicesCollection)); }
    }

    [Association("ReceiptPaymentsReferencesReceipts")]
    public XPCollection<ReceiptPayments> ReceiptPaymentsCollection {
        get { return GetCollection<ReceiptPayments>(nameof(ReceiptPaymentsCollection)); }
    }

    [Association("ReceiptDiscountsReferencesReceipts")]
    public XPCollection<ReceiptDiscounts> ReceiptDiscountsCollection {
        get { return GetCollection<ReceiptDiscounts>(nameof(ReceiptDiscountsCollection)); }
    }
}
