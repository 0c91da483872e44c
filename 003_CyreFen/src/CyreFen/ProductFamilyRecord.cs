/*
 * One product family with id, code, name and enabled flag, tagged by its fixed attributes type.
 */
namespace CyreFen
{
    public class ProductFamilyRecord
    {
        public ProductFamilyAttributes attributes { get; set; }
        public string XCC_ProductFamilyId__c { get; set; }
        public string XCC_Code__c { get; set; }
        public string Name { get; set; }
        public bool XCC_IsEnabled__c { get; set; }
    }
}
