/*
 * CsvHelper row layout for order records, written with en-US culture so decimals use a dot.
 * Headers in the Relationship__r.Field form link the order to its account, store and original
 * order by external ID.
 */
using System;
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SalesForce.Models
{
	[CultureInfo("en-US")]
	public class SalesforceOrder
	{
		public string Order_Number__c { get; set; }
		public string External_Order_ID__c { get; set; }

		[Name("Account__r.External_Id__c")]
		public string Account_External_Id__c { get; set; }

		/// <summary>
		/// Written as year-month-day, a literal T and 24-hour time, with no fraction or offset.
		/// </summary>
		[Format("yyyy-MM-ddTHH:mm:ss")]
		public DateTime Order_Date__c { get; set; }
		public string Order_Channel__c { get; set; }

		[Name("Store__r.External_Id__c")]
		public string Store_External_Id__c { get; set; }
		public string Order_Status__c { get; set; }
		public string Payment_Status__c { get; set; }
		/// <summary>
		/// Each F2 amount is written with exactly two decimals, e.g. 12.5 becomes 12.50.
		/// </summary>
		[Format("F2")]
		public decimal Subtotal_Amount__c { get; set; }
		[Format("F2")]
		public decimal Discount_Amount__c { get; set; }
		[Format("F2")]
		public decimal Loyalty_Discount__c { get; set; }
		[Format("F2")]
		public decimal Total_Amount__c { get; set; }
		public bool Is_Returned__c { get; set; }
		public string CurrencyIsoCode { get; set; }
		[Format("F2")]
		public decimal Return_Amount__c { get; set; }
		public bool Gift_Flag__c { get; set; }
		public string Shipping_Type__c { get; set; }
		public string Return_Type__c { get; set; }

		/// <summary>
		/// Nullable; a null value leaves the original-order column empty.
		/// </summary>
		[Name("Original_Order__r.External_Order_ID__c")]
		public Guid? Parent_Order_External_Order_ID__c { get; set; }
	}
}
