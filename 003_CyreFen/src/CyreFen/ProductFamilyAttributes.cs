/*
 * Type tag for product family records, fixed by a get-only property.
 */
using System;

namespace CyreFen
{
    public class ProductFamilyAttributes
    {
        public String type => "Categoria_Merceologica__c";
    }
}
