/*
 * Type tag for fidelity records, fixed by a get-only property.
 */
using System;

namespace CyreFen
{
    public class CustomerFidelitiesAttributes
    {
        public String type => "Fidelity__c";
    }
}
