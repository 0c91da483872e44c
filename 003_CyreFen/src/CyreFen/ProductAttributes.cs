/*
 * Type tag for product records, fixed by a get-only property.
 */
using System;

namespace CyreFen
{
    public class ProductAttributes
    {
        public String type => "Product2";
    }
}
