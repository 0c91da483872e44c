/*
 * CsvHelper row layout for order payments in en-US culture, linked to the order by GUID through
 * the Order__r header; Amount__c is written with two decimals.
 */
using System;
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SalesForce.Models
{
	[CultureInfo("en-US")]
	public class SalesforcePayment
	{
		public string Description__c { get; set; }
		public string Payment_code__c { get; set; }
		public string External_Id__c { get; set; }
		[Format("F2")]
		public decimal Amount__c { get; set; }

		[Name("Order__r.External_Order_ID__c")]
		public Guid Order_External_Id__c { get; set; }
		public string Voucher_code__c { get; set; }
	}
}
