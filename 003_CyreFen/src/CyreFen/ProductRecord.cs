/*
 * One product with codes, name, family and subfamily ids, VAT code, physical measures, flags,
 * standard cost and an optional disable time.
 */
using System;

namespace CyreFen
{
    public class ProductRecord
    {
        public ProductAttributes attributes { get; set; }
        public string XCC_ProductId__c { get; set; }
        public string XCC_ProdCode__c { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int XCC_ProductFamilyId__c { get; set; }       
        public int XCC_ProductSubfamilyId__c { get; set; }
        public string XCC_VatCode__c { get; set; }
        public int XCC_WeightInGrams__c { get; set; }
        public int XCC_VolumeInCm3__c { get; set; }
        public bool XCC_IsNickelFree__c { get; set; }
        /// <summary>
        /// Nullable, so a product with no disable time carries null; the other numeric and bool
        /// fields default to zero or false.
        /// </summary>
        public DateTime? XCC_DisableTime__c { get; set; }
        public string XCC_Attribute6Name__c { get; set; }
        public decimal XCC_StandardCost__c { get; set; }
        public bool XCC_MedicalDevice__c { get; set; }
        public bool XCC_IsPosSaleEnabled__c { get; set; }
    }
}
