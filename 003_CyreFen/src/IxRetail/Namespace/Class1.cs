using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;
using System.Diagnostics;

#pragma warning disable 1591

namespace IxRetail.Namespace
{
	[System.Xml.Serialization.XmlTypeAttribute("ReplenishmentOrderType", Namespace=@"http://www.nrf-arts.org/IXRetail/namespace/")]
	[GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
	[SerializableAttribute()]
	[DesignerCategoryAttribute("code")]
	[DebuggerStepThroughAttribute()]
	public class ReplenishmentOrderType
	{
		[XmlElement("OrderId")]
		public string OrderId { get; set; }

		[XmlElement("CreationType")]
		public string CreationType { get; set; }

		[XmlElement("OrderStatus")]
		public string OrderStatus { get; set; }

		[XmlElement("RetailLocationId")]
		public string RetailLocationId { get; set; }

		[XmlElement("CreatedTimestamp")]
		public string CreatedTimestamp { get; set; }

		[XmlElement("HeaderComment")]
		public CommentType HeaderComment { get; set; }

		[XmlIgnore]
		private System.Collections.ObjectModel.Collection<OrderLineItemType> _orderLineItem;

		[XmlElement("OrderLineItem")]
		public System.Collections.ObjectModel.Collection<OrderLineItemType> OrderLineItem 
		{
		  get {return _orderLineItem; }
		  private set { _orderLineItem = value; }
		}

		/// <summary>
		/// Gets whether the OrderLineItem property is specified.
		/// </summary>
		[XmlIgnore]
		public bool OrderLineItemSpecified 
		{
		  get { return OrderLineItem.Count != 0; }
		}

		public ReplenishmentOrderType()
		{
			this._orderLineItem = new Collection<OrderLineItemType>();
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute("CommentType", Namespace=@"http://www.nrf-arts.org/IXRetail/namespace/")]
	[GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
	[SerializableAttribute()]
	[DesignerCategoryAttribute("code")]
	[DebuggerStepThroughAttribute()]
	public class CommentType
	{
		[XmlElement("CommentType")]
		public string CommentTypeProperty { get; set; }

		[XmlElement("CommentText")]
		public string CommentText { get; set; }

		[Required(AllowEmptyStrings=true)]
		[XmlElement("CommentID")]
		public string CommentId { get; set; }

		[XmlElement("CreatedTimestamp")]
		public string CreatedTimestamp { get; set; }

		[Required(AllowEmptyStrings=true)]
		[XmlElement("CreatedUserId")]
		public string CreatedUserId { get; set; }
	}

	[System.Xml.Serialization.XmlTypeAttribute("OrderLineItemType", Namespace=@"http://www.nrf-arts.org/IXRetail/namespace/")]
	[GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
	[SerializableAttribute()]
	[DesignerCategoryAttribute("code")]
	[DebuggerStepThroughAttribute()]
	public class OrderLineItemType
	{
		[Required(AllowEmptyStrings=true)]
		[XmlElement("LineItemSequence")]
		public string LineItemSequence { get; set; }

		[Required(AllowEmptyStrings=true)]
		[XmlElement("ItemId")]
		public string ItemId { get; set; }

		[Required(AllowEmptyStrings=true)]
		[XmlElement("Description")]
		public string Description { get; set; }

		[Required(AllowEmptyStrings=true)]
		[XmlElement("Status")]
		public string Status { get; set; }

		[XmlElement("SuggestedOrderQuantity")]
		public string SuggestedOrderQuantity { get; set; }

		[XmlElement("OrderQuantity")]
		public string OrderQuantity { get; set; }

		[XmlElement("SourceId")]
		public string SourceId { get; set; }

		[XmlElement("SourceType")]
		public string SourceType { get; set; }

		[XmlIgnore]
		private System.Collections.ObjectModel.Collection<CommentType> _lineComment;

		[XmlElement("LineComment")]
		public System.Collections.ObjectModel.Collection<CommentType> LineComment 
		{
		  get {return _lineComment; }
		  private set { _lineComment = value; }
		}

		/// <summary>
		/// Gets whether the LineComment property is specified.
		/// </summary>
		[XmlIgnore]
		public bool LineCommentSpecified 
		{
		  get { return LineComment.Count != 0; }
		}

		public OrderLineItemType()
		{
			this._lineComment = new Collection<CommentType>();
		}

		[XmlAttribute("VoidFlag")]
		public bool VoidFlag { get; set; }

		/// <summary>
		/// Get or sets whether the VoidFlag property is specified.
		/// </summary>
		[XmlIgnore]
		public bool VoidFlagSpecified { get; set; }
	}

	[System.Xml.Serialization.XmlTypeAttribute("ItemCountType", Namespace=@"http://www.nrf-arts.org/IXRetail/namespace/")]
	[GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
	[SerializableAttribute()]
	[DesignerCategoryAttribute("code")]
	[DebuggerStepThroughAttribute()]
	public class ItemCountType
	{
		[Required(AllowEmptyStrings=true)]
		[XmlElement("ItemID")]
		public string ItemId { get; set; }

		[Required(AllowEmptyStrings=true)]
		[XmlElement("Quantity")]
		public decimal Quantity { get; set; }

		[Required(AllowEmptyStrings=true)]
		[XmlElement("InventoryBucketId", Namespace="http://www.datavantagecorp.com/xstore/")]
		public string InventoryBucketId { get; set; }

		[XmlAttribute("VoidFlag")]
		public bool VoidFlag { get; set; }

		/// <summary>
		/// Get or sets whether the VoidFlag property is specified.
		/// </summary>
		[XmlIgnore]
		public bool VoidFlagSpecified { get; set; }
	}
}

#pragma warning restore 1591
