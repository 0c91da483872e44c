/*
 * Flat shape of one customer, holding names, tax codes, shipping address, contacts, consent flags,
 * store links and timestamps as plain properties with no logic.
 */
using System;

namespace CyreFen
{
    public class CustomerRecord
    {
        // addictional data for serialization purpose 
        public CustomerAttributes attributes { get; set; }
        /// <summary>
        /// Contact identifier kept as a string, separate from the integer numeric id that follows
        /// it.
        /// </summary>
        public string XCC_ContactId__c { get; set; }
        public int XCC_NumericId__c { get; set; }

        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Name { get; set; }
        public string XCC_VatCode__c { get; set; }
        public string XCC_FiscalCode__c { get; set; }
        public string ShippingStreet { get; set; }
        public string XCC_ApartmentNumber__c { get; set; }
        public string ShippingPostalCode { get; set; }
        public string ShippingCity { get; set; }
        public string ShippingState { get; set; }
        public string ShippingCountry { get; set; }
        /// <summary>
        /// Nullable flags here and on the consent fields below can be left unset, which a
        /// non-nullable bool could not express, since it defaults to false.
        /// </summary>
        public bool? XCC_RestrictedTrafficZone__c { get; set; }
        public bool? XCC_Lift__c { get; set; }
        public string Phone { get; set; }
        public string PersonMobilePhone { get; set; }
        public string PersonEmail { get; set; }
        /// <summary>
        /// Birthdate and last purchase date are typed as strings, so no date parsing or format
        /// check happens here.
        /// </summary>
        public string PersonBirthdate { get; set; }
        public string XCC_BirthCity__c { get; set; }
        public string XCC_Gender__c { get; set; }
        public string XCC_FacebookId__c { get; set; }
        public string XCC_TwitterId__c { get; set; }
        public string XCC_Notes__c { get; set; }
        public string XCC_Preferedstoreid__c { get; set; }
        public int? XCC_CreateStoreId__c { get; set; }
        public string XCC_LastPurchaseDate__c { get; set; }
        public string XCC_CountryVatId__c { get; set; }
        /// <summary>
        /// Non-nullable, so a record that never sets it reports false.
        /// </summary>
        public bool XCC_IsLegalPerson__c { get; set; }
        public bool? XCC_AuthMarketingNotifications__c { get; set; }
        public bool? XCC_AuthMarketingAnalysis__c { get; set; }
        public bool? XCC_AuthSensitiveData__c { get; set; }
        public int? XCC_BankId__c { get; set; }
        public bool? XCC_AuthThirdPartiesAnalysis__c { get; set; }
        public string XCC_CompanyEmail__c { get; set; }
        public string Fax { get; set; }
        public string XCC_EIDestinationCode__c { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// These two DateTime fields are non-nullable, so unset values stay DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime XCC_RegisteredDate__c { get; set; }
        public string XCC_PEC__c { get; set; }
        public DateTime XCC_CreateTime__c { get; set; }
    }
}
