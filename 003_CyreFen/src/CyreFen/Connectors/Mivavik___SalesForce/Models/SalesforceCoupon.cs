/*
 * CsvHelper row layout for coupon records in en-US culture; renamed relationship-style headers
 * link each coupon to its order and order item by GUID, and the amount is written with two
 * decimals.
 */
using System;
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SalesForce.Models
{
	[CultureInfo("en-US")]
	public class SalesforceCoupon
	{
		public string CouponCode__c { get; set; }

		[Name("Order__r.External_Order_ID__c")]
		public Guid Order_External_Id__c { get; set; }
		public string Description__c { get; set; }
		public string Type__c { get; set; }

		[Name("Order_item__r.External_Order_ID__c")]
		public Guid Order_item_External_Id__c { get; set; }

		[Format("F2")]
		public decimal Amount__c { get; set; }
	}
}
