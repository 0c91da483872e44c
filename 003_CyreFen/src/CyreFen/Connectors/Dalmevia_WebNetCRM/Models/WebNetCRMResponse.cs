/*
 * Typed shape of the WebNetCRM loyalty card reply, read with Newtonsoft.Json through the
 * JsonProperty key names. The connector deserializes the root, treats a Response of 0 as success,
 * picks the first CardItem whose ResponseCard is 0 and maps that item onto a local contact, so
 * most scalar properties here feed one field of that mapping. Nested lists carry clusters,
 * campaigns, wallets, coupons, messages, reservations, privacy entries and services; of these, the
 * connector reads only clusters and privacy.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CyreFen.Connectors.Dalmevia_WebNetCRM.Models
{
	/// <summary>
	/// Root response returned by WebNetCRM getCard/SetCard API.
	/// </summary>
	public class WebNetCRMResponse
	{
		/// <summary>
		/// Status of the whole call; the connector treats any value other than 0 as a failure for
		/// that card and skips it.
		/// </summary>
		[JsonProperty("response")]
		public int Response { get; set; }

		/// <summary>
		/// May be absent or null; the connector then finds no usable card item and counts an error.
		/// </summary>
		[JsonProperty("cards")]
		public List<CardItem> Cards { get; set; }
	}

	/// <summary>
	/// Single card item returned by WebNetCRM.
	/// </summary>
	public class CardItem
	{
		/// <summary>
		/// Used as the saved card barcode unless NewCard is non-blank.
		/// </summary>
		[JsonProperty("card")]
		public string Card { get; set; }

		/// <summary>
		/// Matched against FidelityCardTypes.Code to find the local card type id; no match yields
		/// id 0.
		/// </summary>
		[JsonProperty("type")]
		public string Type { get; set; }

		[JsonProperty("typeDex")]
		public string TypeDex { get; set; }

		/// <summary>
		/// The connector rejects values of 0 or less, and stores accepted ones both as ExternalId
		/// text and as CustomerNumber.
		/// </summary>
		[JsonProperty("customer")]
		public int Customer { get; set; }

		[JsonProperty("surname")]
		public string Surname { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("address")]
		public string Address { get; set; }

		[JsonProperty("zip")]
		public string Zip { get; set; }

		[JsonProperty("city")]
		public string City { get; set; }

		[JsonProperty("province")]
		public string Province { get; set; }

		[JsonProperty("sex")]
		public string Sex { get; set; }

		/// <summary>
		/// Expected as eight-digit yyyymmdd text; anything else parses to a null birth date.
		/// </summary>
		[JsonProperty("birthDate")]
		public string BirthDate { get; set; }

		/// <summary>
		/// A value of "A", or a missing value, marks the mapped card enabled; any other value
		/// disables it.
		/// </summary>
		[JsonProperty("status")]
		public string Status { get; set; }

		/// <summary>
		/// When non-blank it replaces Card as the barcode saved with the contact.
		/// </summary>
		[JsonProperty("newCard")]
		public string NewCard { get; set; }

		[JsonProperty("mail")]
		public string Mail { get; set; }

		/// <summary>
		/// Joined with CellPhoneNum into one mobile string, with a leading + added to the prefix
		/// when it lacks one.
		/// </summary>
		[JsonProperty("cellPhonePref")]
		public string CellPhonePref { get; set; }


		[JsonProperty("cellPhoneNum")]
		public string CellPhoneNum { get; set; }

		/// <summary>
		/// Non-zero marks a legal person, and BusinessName then becomes the contact name.
		/// </summary>
		[JsonProperty("legalEntity")]
		public int LegalEntity { get; set; }

		[JsonProperty("businessName")]
		public string BusinessName { get; set; }

		[JsonProperty("vatCode")]
		public string VatCode { get; set; }

		[JsonProperty("fiscalCode")]
		public string FiscalCode { get; set; }

		/// <summary>
		/// Preferred over Sdi as the e-invoicing destination when both are non-blank.
		/// </summary>
		[JsonProperty("pec")]
		public string Pec { get; set; }

		[JsonProperty("sdi")]
		public string Sdi { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        // --- Extra fields ---

        [JsonProperty("birthPlace")]
		public int BirthPlace { get; set; }

		/// <summary>
		/// N – Single, C – Married, D – Divorced, O – Widowed
		/// </summary>
		[JsonProperty("maritalStatus")]
		public string MaritalStatus { get; set; }

		[JsonProperty("familyMember")]
		public int FamilyMember { get; set; }

		[JsonProperty("extCard")]
		public string ExtCard { get; set; }

		/// <summary>
		/// Per-item status; only items with 0 are picked by the connector.
		/// </summary>
		[JsonProperty("response_card")]
		public int ResponseCard { get; set; }

		/// <summary>
		/// Only ExtCode of each cluster is kept, as the contact cluster code.
		/// </summary>
		[JsonProperty("clusters")]
		public List<CardCluster> Clusters { get; set; }
		
		[JsonProperty("campaign")]
		public List<CardCampaign> Campaign { get; set; }

		[JsonProperty("wallets")]
		public List<CardWallet> Wallets { get; set; }

		[JsonProperty("printCoupon")]
		public List<PrintCoupon> PrintCoupon { get; set; }

		[JsonProperty("message")]
		public List<CardMessageRow> Message { get; set; }

		[JsonProperty("reservations")]
		public List<CardReservation> Reservations { get; set; }

		/// <summary>
		/// Entries with code 2 or 3 and status "S" set the marketing and sensitive-data consents;
		/// the latest StartDate becomes the privacy sign time.
		/// </summary>
		[JsonProperty("privacy")]
		public List<CardPrivacy> Privacy { get; set; }

		[JsonProperty("service")]
		public List<CardService> Service { get; set; }
	}

	public class CardCluster
	{
		[JsonProperty("code")]
		public int Code { get; set; }

		/// <summary>
		/// Nullable: a null ExtCode becomes an empty cluster code string when the connector calls
		/// ToString on it.
		/// </summary>
		[JsonProperty("extCode")]
		public int? ExtCode { get; set; }

		[JsonProperty("description")]
		public string Description { get; set; }

		[JsonProperty("start")]
		public string Start { get; set; }

		[JsonProperty("end")]
		public string End { get; set; }
	}

	public class CardCampaign
	{
		[JsonProperty("code")]
		public string Code { get; set; }

		[JsonProperty("description")]
		public string Description { get; set; }

		[JsonProperty("start")]
		public string Start { get; set; } // yyyymmdd

		[JsonProperty("end")]
		public string End { get; set; } // yyyymmdd or ""

		[JsonProperty("type")]
		public string Type { get; set; } //F: Discounts, Y: Loyalty

		[JsonProperty("balance")]
		public decimal? Balance { get; set; }

		[JsonProperty("sign")]
		public string Sign { get; set; } // "+"|"-"

		[JsonProperty("visible")]
		public int? Visible { get; set; } // 0|1

		[JsonProperty("useDenied")]
		public bool? UseDenied { get; set; }

		[JsonProperty("campaignRewards")]
		public List<CampaignReward> CampaignRewards { get; set; }
	}
}
