/*
 * Get-only type tag whose fixed string no instance can change.
 */
using System;

namespace CyreFen
{
    public class ContactClusterDetailAttributes
    {
        public String type => "XCC_Contact_Cluster_Detail__c";
    }
}
