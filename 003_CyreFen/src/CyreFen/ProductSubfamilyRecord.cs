/*
 * One product subfamily with integer id, code, name, parent family id and enabled flag.
 */
namespace CyreFen
{
    public class ProductSubfamilyRecord
    {
        public ProductSubfamiliesAttributes attributes { get; set; }
        public int XCC_ProductSubfamilyId__c { get; set; }
        public string XCC_SubFamCode__c { get; set; }
        public string Name { get; set; }
        public int XCC_ProductFamilyId__c { get; set; }
        public bool XCC_IsEnabled__c { get; set; }
    }
}
