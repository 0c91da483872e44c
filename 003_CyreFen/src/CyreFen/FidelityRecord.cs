/*
 * One fidelity card for a contact: card id, barcode, enabled flag, activation store and time, and
 * a points balance with its update time.
 */
using System;

namespace CyreFen
{
    public class FidelityRecord
    {
        public CustomerFidelitiesAttributes attributes { get; set; }
        public string XCC_ContactId__c { get; set; }
        public string XCC_FidelityCardId__c { get; set; }
        public string XCC_CardBarcode__c { get; set; }
        public bool XCC_IsEnabled__c { get; set; }
        public int XCC_ActivationStoreId__c { get; set; }
        public DateTime XCC_ActivationTime__c { get; set; }
        public int XCC_PointsBalance__c { get; set; }
        public DateTime XCC_PointsBalanceUpdateTime__c { get; set; }
    }
}
