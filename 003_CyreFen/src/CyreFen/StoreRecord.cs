/*
 * Store record with codes, company, warehouse flag and link, address, contacts, coordinates and
 * register count, plus a separate attributes class that fixes its type tag.
 */
using System;

namespace CyreFen
{
    public class StoreRecord
    {
        public StoreAttributes attributes { get; set; }
        public int XCC_StoreId__c { get; set; }
        public string XCC_Code__c { get; set; }
        public string Name { get; set; }
        public string XCC_Description__c { get; set; }
        public int XCC_CompanyId__c { get; set; }
        public bool XCC_IsWarehouse__c { get; set; }
        public DateTime XCC_OpenDate__c { get; set; }
        /// <summary>
        /// Nullable, so a store can lack a close date, whereas the non-nullable open date defaults
        /// to DateTime.MinValue when unset.
        /// </summary>
        public DateTime? XCC_CloseDate__c { get; set; }
        public string XCC_Notes__c { get; set; }
        public string XCC_WarehouseStoreId__c { get; set; }
        public string XCC_Address__c { get; set; }
        public string XCC_StreetNumber__c { get; set; }
        public string XCC_PostalCode__c { get; set; }
        public string XCC_City__c { get; set; }
        public string XCC_RegionCode__c { get; set; }
        public string XCC_Tel__c { get; set; }
        public string XCC_Email__c { get; set; }
        /// <summary>
        /// Coordinates are nullable decimals, so a store may have no location.
        /// </summary>
        public decimal? XCC_LocationLat__c { get; set; }
        public decimal? XCC_LocationLong__c { get; set; }
        public int XCC_CashRegisterCount__c { get; set; }
        public int? XCC_CountryId__c { get; set; }
    }

    public class StoreAttributes
    {
        public String type => "Store__c";
    }
}
