/*
 * CsvHelper row layout for order line records in en-US culture, linked to the parent order through
 * the Order__r.External_Order_ID__c header.
 */
using System;
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SalesForce.Models
{
	[CultureInfo("en-US")]
	public class SalesforceOrderItem
	{
		public string Name { get; set; }
		public Guid External_Order_ID__c { get; set; }
		public string SKU__c { get; set; }
		public string Line__c { get; set; }
		public string Type__c { get; set; }
		public string Shape__c { get; set; }
		public string Season__c { get; set; }
		/// <summary>
		/// F0 writes quantities without decimals, e.g. 3.00 becomes 3; a null quantity leaves the
		/// field empty.
		/// </summary>
		[Format("F0")]
		public decimal? Quantity__c { get; set; }
		[Format("F2")]
		public decimal Unit_Price__c { get; set; }
		[Format("F2")]
		public decimal Discount_Amount__c { get; set; }
		[Format("F2")]
		public decimal Net_Unit_Price__c { get; set; }
		[Format("F2")]
		public decimal Line_Total__c { get; set; }
		[Format("F0")]
		public decimal? Returned_Quantity__c { get; set; }
		public bool Is_Returned__c { get; set; }
		[Name("Order__r.External_Order_ID__c")]
		public Guid Order_External_Id__c { get; set; }
	}
}
