/*
 * Carries contact data between the API and the persistence layer. The parameterless constructor
 * only sets Email; the other constructor copies fields from a Contacts entity, routing name and
 * personal fields by whether the contact is a legal person. It also resolves a preferred store
 * from OlapUserId, checking that the store exists in the entity's session, and takes the barcode
 * of the first fidelity card. Several properties, such as StoreCode, FidelityCard, ContactClusters
 * and CountryCodeISO, are set by neither constructor and keep their defaults unless the caller
 * assigns them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;


namespace SydaBex.Models
{
    public class ContactDto
    {
        public string StoreCode { get; set; }
        public string EInvoiceCertifiedEmail { get; set; }
        public Guid? ContactId { get; set; }

        /// <summary>
        /// These StringLength limits are checked only when data-annotation validation runs on the
        /// object; assigning a longer value does not shorten it.
        /// </summary>
        [StringLength(500)]
        public string Email { get; set; }
        public bool IsLegalPerson { get; set; }

        [StringLength(400)]
        public string CompanyName { get; set; }

        [StringLength(400)]
        public string FirstName { get; set; }

        [StringLength(400)]
        public string LastName { get; set; }

        [StringLength(50)]
        public string VatCode { get; set; }

        [StringLength(50)]
        public string FiscalCode { get; set; }

        [StringLength(500)]
        public string StreetName { get; set; }

        [StringLength(50)]
        public string StreetNumber { get; set; }

        [StringLength(50)]
        public string ApartmentNumber { get; set; }

        [StringLength(50)]
        public string PostalCode { get; set; }

        [StringLength(400)]
        public string City { get; set; }

        /// <summary>
        /// RegionCode is limited to two characters.
        /// </summary>
        [StringLength(2)]
        public string RegionCode { get; set; }

        [StringLength(500)]
        public string Phone { get; set; }

        [StringLength(500)]
        public string Mobile { get; set; }

        [StringLength(500)]
        public string Fax { get; set; }

        public DateTime? BirthDate { get; set; }

        [StringLength(100)]
        public string BirthCity { get; set; }

        /// <summary>
        /// Gender is limited to a single character.
        /// </summary>
        [StringLength(1)]
        public string Gender { get; set; }

        [StringLength(256)]
        public string EIDestinationCode { get; set; }

        public int? CustomerNumber { get; set; }

        public int? CreateStoreId { get; set; }

        public int? PreferredStoreId { get; set; }

        [StringLength(50)]
        public string FacebookId { get; set; }

        [StringLength(50)]
        public string TwitterId { get; set; }

        [StringLength(1000)]
        public string Notes { get; set; }

        public bool? AuthMarketingNotifications { get; set; }
        public bool? AuthMarketingAnalysis { get; set; }
        public bool? AuthSensitiveData { get; set; }
        public bool? AuthThirdPartiesAnalysis { get; set; }

        public DateTime? CreateTime { get; set; }

        public DateTime? LastUpdateTime { get; set; }

        public DateTime? LastPurchaseDate { get; set; }

        public string FidelityCardBarcode { get; set; }
        public string CountryCodeISO { get; set; }
        public string LegalPersonName { get; set; }
        public string ExternalId { get; set; }
        public DateTime? PrivacySignTime { get; set; }
        public string LandlinePhoneNumber { get; set; }
        public string MobilePhoneNumber { get; set; }
        public string PublicAdministrationCode { get; set; }
        public DateTime? PublicAdministrationActivationDate { get; set; }
        public string EInvoiceDestinationCode { get; set; }
        public DateTime? AuthSignTime { get; set; }
        public DateTime? BirthdayChild1 { get; set; }
        public DateTime? BirthdayChild2 { get; set; }
        public DateTime? BirthdayChild3 { get; set; }
        public FidelityCardDto FidelityCard { get; set; }
        /// <summary>
        /// ModifyTime is non-nullable and neither constructor sets it, so it stays
        /// DateTime.MinValue unless assigned.
        /// </summary>
        public DateTime ModifyTime { get; set; } 
        public List<ContactClustersDto> ContactClusters { get; set; }
        public bool? IsEnabled { get; set; }
        public string StoreBrandCode { get; set; }
        public ContactDto()
        {
            // A new empty DTO starts with Email as an empty string, while every other reference
            // property stays null.
            Email = "";
        }

        public ContactDto(Contacts model)
        {
            this.ContactId = model.ContactId;
            this.CustomerNumber = model.NumericId;
            this.Email = model.Email;
            this.IsLegalPerson = model.IsLegalPerson;
            // The name fields are split by IsLegalPerson: a legal person whose entity FirstName is
            // "X" gives CompanyName "X" with FirstName and LastName null; a natural person gets
            // FirstName and LastName with CompanyName null.
            this.CompanyName = model.IsLegalPerson ? model.FirstName : null; // Company name formerly loaded in "FirstName"
            this.FirstName = !model.IsLegalPerson ? model.FirstName : null;
            this.LastName = !model.IsLegalPerson ? model.LastName : null;
            this.FiscalCode = model.FiscalCode;
            this.StreetName = model.StreetName;
            this.StreetNumber = model.StreetNumber;
            this.ApartmentNumber = model.ApartmentNumber;
            this.PostalCode = model.PostalCode;
            this.City = model.City;
            this.RegionCode = model.RegionCode;
            this.Phone = model.Tel;
            this.Mobile = model.Mobile;
            this.Fax = model.Fax;
            // VatCode is kept only for legal persons, while BirthDate, BirthCity and Gender are
            // kept only for natural persons; the other case gets null.
            this.VatCode = model.IsLegalPerson ? model.VatCode : null;
            this.BirthDate = model.IsLegalPerson ? (DateTime?)null : model.BirthDate;
            this.BirthCity = !model.IsLegalPerson ? model.BirthCity : null;
            this.Gender = !model.IsLegalPerson ? model.Gender : null;
            this.EIDestinationCode = model.EIDestinationCode;
            // When the entity has no create store linked, the null-conditional leaves
            // CreateStoreId null instead of throwing.
            this.CreateStoreId = model.CreateStoreId?.StoreId;
            this.FacebookId = model.FacebookId;
            this.TwitterId = model.TwitterId;
            this.Notes = model.Notes;
            this.AuthMarketingNotifications = model.AuthMarketingNotifications;
            this.AuthMarketingAnalysis = model.AuthMarketingAnalysis;
            this.AuthSensitiveData = model.AuthSensitiveData;
            this.AuthThirdPartiesAnalysis = model.AuthThirdPartiesAnalysis;
            this.CreateTime = model.CreateTime;
            this.LastUpdateTime = model.LastUpdateTime;

            // OlapUserId is parsed as an integer store key. PreferredStoreId is set only when
            // parsing succeeds and a Stores object with that key exists in the model's session;
            // "12" with store 12 present gives 12, while "abc" or a missing store leaves it null.
            if (model.OlapUserId != null)
            {
                int intOlapUserId;
                if (int.TryParse(model.OlapUserId, out intOlapUserId))
                {
                    if (model.Session.GetObjectByKey<Stores>(intOlapUserId) != null)
                    {
                        this.PreferredStoreId = intOlapUserId;
                    }
                }
            }

            // Only the first card in the collection is read. With no cards FidelityCardBarcode
            // stays null, and the FidelityCard property is never filled here.
            if (model.FidelityCardsCollection.Count > 0)
            {
                var fidelityCard = model.FidelityCardsCollection[0];
                this.FidelityCardBarcode = fidelityCard.CardBarcode;
            }
        }
    }
}
