/*
 * CsvHelper row layout for line discount adjustments, tied to an order item by GUID through the
 * Order_Item__r header, with a two-decimal amount.
 */
using System;
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SalesForce.Models
{
	[CultureInfo("en-US")]
	public class SalesforceOrderItemAdjustment
	{
		[Format("F2")]
		public decimal Amount__c { get; set; }
		public string Discount_code__c { get; set; }
		public string Name { get; set; }
		public Guid External_Order_ID__c { get; set; }

		[Name("Order_Item__r.External_Order_ID__c")]
		public Guid Order_Item_External_Order_ID__c { get; set; }
	}
}
