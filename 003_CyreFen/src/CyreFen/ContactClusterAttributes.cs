/*
 * Get-only type tag; every instance reports the same fixed string.
 */
using System;

namespace CyreFen
{
    public class ContactClusterAttributes
    {
        public String type => "XCC_Contact_Cluster__c";
    }
}
