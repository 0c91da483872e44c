namespace PrineTec.Models
{
    /// <summary>
    /// Represents an AccountantRegistration object with all necessary properties to manage accounting records.
    /// </summary>
    public class AccountantRegistration
    {
        /// <summary>
        /// Gets or sets the unique identifier for the accountant registration entry.
        /// </summary>
        public int AccountantRegistrationId { get; set; }

        /// <summary>
        /// Gets or sets the internal identifier for the registration.
        /// </summary>
        public Guid InternalId { get; set; }

        /// <summary>
        /// Gets or sets the contact identifier associated with the registration.
        /// Can be null if there is no associated contact.
        /// </summary>
        public Guid? ContactId { get; set; }

        /// <summary>
        /// Gets or sets the company identifier to which this registration is associated.
        /// </summary>
        public int CompanyId { get; set; }

        /// <summary>
        /// Gets or sets the code of the company to which this registration is associated.
        /// </summary>
        public string CompanyCode { get; set; }

        /// <summary>
        /// Gets or sets the store identifier where the transaction took place.
        /// </summary>
        public int StoreId { get; set; }

        /// <summary>
        /// Gets or sets the code of the store where the transaction took place.
        /// </summary>
        public string StoreCode { get; set; }

        /// <summary>
        /// Gets or sets the registration number for the transaction.
        /// </summary>
        public int RegistrationNumber { get; set; }

        /// <summary>
        /// Gets or sets the row number within the registration.
        /// </summary>
        public int RowNumber { get; set; }

        /// <summary>
        /// Gets or sets the date of the registration entry creation.
        /// </summary>
        public DateTime RegistrationDate { get; set; }

        /// <summary>
        /// Gets or sets the description of the accounting cause for this entry.
        /// </summary>
        public string AccountantCause { get; set; }

        /// <summary>
        /// Gets or sets the accountant code associated with the registration.
        /// </summary>
        public string AccountantCode { get; set; }

        /// <summary>
        /// Gets or sets the document number associated with the registration.
        /// </summary>
        public string DocumentNumber { get; set; }

        /// <summary>
        /// Gets or sets the document date of the registration.
        /// </summary>
        public DateTime DocumentDate { get; set; }

        /// <summary>
        /// Gets or sets the debit amount for the registration.
        /// </summary>
        public decimal Debit { get; set; }

        /// <summary>
        /// Gets or sets the credit amount for the registration.
        /// </summary>
        public decimal Credit { get; set; }

        /// <summary>
        /// Gets or sets the debit or credit sign for the registration.
        /// C = credit
        /// D = debit
        /// </summary>
        public char DebitCreditSign { get; set; }

        /// <summary>
        /// Gets or sets the value excluding VAT.
        /// </summary>
        public decimal? ValueVatExcluded { get; set; }

        /// <summary>
        /// Gets or sets the VAT code applicable to this registration.
        /// </summary>
        public string VatCode { get; set; }

        /// <summary>
        /// Gets or sets the VAT rate applied to the registration.
        /// </summary>
        public decimal? VatRate { get; set; }

        /// <summary>
        /// Gets or sets the VAT value for the registration.
        /// </summary>
        public decimal VatValue { get; set; }

        /// <summary>
        /// Gets or sets the notes related to this registration.
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets the creation time of the registration entry.
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Gets or sets the type of accounting register.
        /// V = Vat registration
        /// N = Non accountable
        /// S = Service
        /// </summary>
        public char RegistrationType { get; set; }

        /// <summary>
        /// Gets or sets the total value of the document associated with the registration.
        /// </summary>
        public decimal? TotalDocumentValue { get; set; }

        /// <summary>
        /// Gets or sets the total VAT value for the document associated with the registration.
        /// </summary>
        public decimal? TotalDocumentVatValue { get; set; }

        /// <summary>
        /// Gets or sets the external store code associated with this registration.
        /// </summary>
        public string StoreExternalCode { get; set; }

        /// <summary>
        /// Gets or sets the currency identifier for the transaction.
        /// </summary>
        public string CurrencyId { get; set; }

        /// <summary>
        /// Gets or sets the country VAT code applicable to the registration.
        /// </summary>
        public string CountryVatCode { get; set; }
    }
}
