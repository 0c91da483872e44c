namespace CyreFen.Connectors.IposSync.Models.Dto
{
    /// <summary>
    /// Customer contact record; almost every field is nullable, so a contact can be sent with only
    /// its id and the non-nullable dates and flags filled. The unset non-nullable DateTime fields
    /// go out as DateTime.MinValue rather than as empty.
    /// </summary>
    public class SyncContactDto
    {
        /// <summary>
        /// Identificativo contatto
        /// </summary>
        public Guid ContactId { get; set; }

        /// <summary>
        /// Identificativo numerico del contatto
        /// </summary>
        public int? NumericId { get; set; }

        /// <summary>
        /// Codice del contatto nel sistema esterno
        /// </summary>
        public string? ExternalCode { get; set; }

        /// <summary>
        /// Nome 
        /// </summary>
        public string? FirstName { get; set; }

        /// <summary>
        /// Cognome 
        /// </summary>
        public string? LastName { get; set; }

        /// <summary>
        /// Nome completo del contatto
        /// </summary>
        public string? FullName { get; set; }

        /// <summary>
        /// Indirizzo completo del contatto
        /// </summary>
        public string? FullAddress { get; set; }

        /// <summary>
        /// Partita IVA
        /// </summary>
        public string? VatCode { get; set; }

        /// <summary>
        /// Codice Fiscale
        /// </summary>
        public string? FiscalCode { get; set; }

        /// <summary>
        /// Nome della via
        /// </summary>
        public string? StreetName { get; set; }

        /// <summary>
        /// Civico
        /// </summary>
        public string? StreetNumber { get; set; }

        /// <summary>
        /// Nome della via + civico
        /// </summary>
        public string? StreetNamePlusNumber { get; set; }

        /// <summary>
        /// Numero interno
        /// </summary>
        public string? ApartmentNumber { get; set; }

        /// <summary>
        /// CAP
        /// </summary>
        public string? PostalCode { get; set; }

        /// <summary>
        /// Città
        /// </summary>
        public string? City { get; set; }

        /// <summary>
        /// Zona
        /// </summary>
        public string? RegionCode { get; set; }

        /// <summary>
        /// Identificativo nazione
        /// </summary>
        public int? CountryId { get; set; }

        /// <summary>
        /// Zona a traffico limitato
        /// </summary>
        public bool? RestrictedTrafficZone { get; set; }

        /// <summary>
        /// Ascensore
        /// </summary>
        public bool? Lift { get; set; }

        /// <summary>
        /// Fisso
        /// </summary>
        public string? Tel { get; set; }

        /// <summary>
        /// Cellulare
        /// </summary>
        public string? Mobile { get; set; }

        /// <summary>
        /// Fax
        /// </summary>
        public string? Fax { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public string? Email { get; set; }

        /// <summary>
        /// Data di nascita
        /// </summary>
        public DateTime? BirthDate { get; set; }

        /// <summary>
        /// Data di nascita del primo figlio
        /// </summary>
        public DateTime? BirthDateChild1 { get; set; }

        /// <summary>
        /// Data di nascita del secondo figlio
        /// </summary>
        public DateTime? BirthDateChild2 { get; set; }

        /// <summary>
        /// Data di nascita del terzo figlio
        /// </summary>
        public DateTime? BirthDateChild3 { get; set; }

        /// <summary>
        /// Città di nascita
        /// </summary>
        public string? BirthCity { get; set; }

        /// <summary>
        /// (M)aschile/ (F)emminile
        /// </summary>
        public string? Gender { get; set; }

        /// <summary>
        /// Data ora creazione
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Data ora ultima modifica
        /// </summary>
        public DateTime LastUpdateTime { get; set; }

        /// <summary>
        /// Id Facebook
        /// </summary>
        public string? FacebookId { get; set; }

        /// <summary>
        /// Id Twitter
        /// </summary>
        public string? TwitterId { get; set; }

        /// <summary>
        /// Data ora trasferimento
        /// </summary>
        public DateTime? TransferTime { get; set; }

        /// <summary>
        /// Note
        /// </summary>
        public string? Notes { get; set; }

        /// <summary>
        /// Tipologia contatto
        /// </summary>
        public int? ContactTypeId { get; set; }

        /// <summary>
        /// Identificativo puno vendita creazione
        /// </summary>
        public int? CreateStoreId { get; set; }

        /// <summary>
        /// Data ultimo acquisto
        /// </summary>
        public DateTime? LastPurchaseDate { get; set; }

        /// <summary>
        /// Indirizzo alternativo predefinito per la consegna
        /// </summary>
        public int? DefaultDeliveryAlternativeAddressId { get; set; }

        /// <summary>
        /// Codice pec o codice univoco per la fatturazione elettronica verso la pubblica amministrazione
        /// </summary>
        public string? PublicAdministrationCode { get; set; }

        /// <summary>
        /// Data attivazione codice pec o codice univoco per la fatturazione elettronica verso la amministrazione
        /// </summary>
        public DateTime? PublicAdministrationActivationDate { get; set; }

        /// <summary>
        /// Identificativo nazione vat
        /// </summary>
        public int CountryVatId { get; set; }

        /// <summary>
        /// UE
        /// </summary>
        public bool IsUE { get; set; }

        /// <summary>
        /// Persona giuridica
        /// </summary>
        public bool IsLegalPerson { get; set; }

        /// <summary>
        /// Data ora ricezione
        /// </summary>
        public DateTime ReceiveTime { get; set; }

        /// <summary>
        /// Acconsente a ricevere notifiche di marketing
        /// </summary>
        public bool? AuthMarketingNotifications { get; set; }

        /// <summary>
        /// Acconsente a che i dati possano essere trasmessi a terze parti per analisi e indagini di mercato
        /// </summary>
        public bool? AuthThirdPartiesAnalysis { get; set; }

        /// <summary>
        /// Acconsente a che i dati possano essere utilizzati per l'analisi di mercato e scopi statistici
        /// </summary>
        public bool? AuthMarketingAnalysis { get; set; }

        /// <summary>
        /// Acconsente al trattamento dei dati sensibili
        /// </summary>
        public bool? AuthSensitiveData { get; set; }

        /// <summary>
        /// Identificativo utente olap
        /// </summary>
        public string? OlapUserId { get; set; }

        /// <summary>
        /// Data di scadenza della fidelity card del contatto
        /// </summary>
        public DateTime ExpiryDateFrom { get; set; }

        /// <summary>
        /// Data termine di scadenza della fidelity card del contatto
        /// </summary>
        public DateTime ExpiryDateTo { get; set; }

        /// <summary>
        /// Età
        /// </summary>
        public int? Age { get; set; }

        /// <summary>
        /// Barcode fidelity card
        /// </summary>
        public string? CardBarcode { get; set; }

        /// <summary>
        /// Identificativo banca principale utilizzata dal contatto
        /// </summary>
        public int? BankId { get; set; }

        /// <summary>
        /// Metodo di pagamento utilizzato abitualmente dal contatto
        /// </summary>
        public int? PaymentTypeId { get; set; }

        /// <summary>
        /// Codice IVA predefinito per il contatto,utilizzato in fatturazione o in scheda cliente
        /// </summary>
        public int? VatId { get; set; }

        /// <summary>
        /// Codice destinatario utilizzato per la fatturazione elettronica verso la pubblica amministrazione
        /// </summary>
        public string? EIDestinationCode { get; set; }

        /// <summary>
        /// Data ora di firma dell'informativa sulla privacy
        /// </summary>
        public DateTime? PrivacySignTime { get; set; }

        /// <summary>
        /// Codice cliente fidelity da riferire all'eventuale anagrafica fidelity esterna a Productive
        /// </summary>
        public string? FidelityCustomerId { get; set; }
    }
}
