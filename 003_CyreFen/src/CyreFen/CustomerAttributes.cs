/*
 * Type tag for customer records, fixed by a get-only property.
 */
using System;

namespace CyreFen
{
    public class CustomerAttributes
    {
        public String type => "Account";
    }
}
