/*
 * One contact cluster with ownership, audit, code, notes and active fields, plus a fixed type tag
 * in attributes.
 */
using System;
using System.Collections.Generic;

namespace CyreFen
{
    public class ContactClusterRecord
    {
        public ContactClusterAttributes attributes { get; set; }
        public string Id { get; set; }
        public string OwnerId { get; set; }
        public bool IsDeleted { get; set; }
        public string Name { get; set; }
        public DateTime CreatedDate { get; set; }
        public string CreatedById { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public string LastModifiedById { get; set; }
        public string XCC_ContactClusterId__c { get; set; }
        public string XCC_Code__c { get; set; }
        public string XCC_Notes__c { get; set; }
        public bool XCC_isActive__c { get; set; }
        /// <summary>
        /// Nested detail rows for this cluster; the list has no initializer, so it stays null until
        /// a caller assigns one.
        /// </summary>
        public List<ContactClusterDetailRecord> ContactClusterDetails { get; set; }
    }
}
