/*
 * Type tag for product subfamily records, fixed by a get-only property.
 */
using System;

namespace CyreFen
{
    public class ProductSubfamiliesAttributes
    {
        public String type => "SottoCategoria_Merceologica__c";
    }
}
