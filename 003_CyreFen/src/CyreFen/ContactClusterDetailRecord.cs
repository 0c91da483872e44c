/*
 * One cluster-detail row tying a cluster to a contact, with an enabled flag and last-modified
 * time, held as plain properties.
 */
using System;

namespace CyreFen
{
    public class ContactClusterDetailRecord
    {        
        public string Id { get; set; }
        public string XCC_ContactCluster__c { get; set; }
        public Guid XCC_Contact_Id_Ipos__c { get; set; }
        public string XCC_Contact__c { get; set; }
        public bool XCC_isEnabled__c { get; set; }
        public DateTime LastModifiedDate { get; set; }
    }
}
