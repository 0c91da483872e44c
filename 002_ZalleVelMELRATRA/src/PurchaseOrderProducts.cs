/*
 * Maps one product line of a purchase order. It holds a generated Guid key, unit values with and
 * without discounts, three discount fields, a price-list discount, a quantity and an optional
 * delivery date. References to the product, product box, store cluster, order and purchase order
 * use XPO associations, and the line lists its styles through its own collection. All amounts are
 * stored as set; no property derives the net value from the gross value and discounts.
 */
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using System;

namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// As an XPLiteObject, a line has no deferred-deletion or optimistic-lock columns, so a delete
    /// removes it at commit.
    /// </summary>
    public class PurchaseOrderProducts : XPLiteObject
    {
        public PurchaseOrderProducts(Session session) : base(session)
        {
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        /// <summary>
        /// PurchaseOrderProductId and PurchaseOrderId are plain ints. They are neither the key nor
        /// generated, and no association links them. The key is PurchaseOrderProductGuid, and the
        /// link to the purchase order is PurchaseOrderGuid.
        /// </summary>
        int fPurchaseOrderProductId;
        public int PurchaseOrderProductId
        {
            get
            {
                return fPurchaseOrderProductId;
            }
            set
            {
                SetPropertyValue<int>("PurchaseOrderProductId", ref fPurchaseOrderProductId, value);
            }
        }
        int fPurchaseOrderId;
        public int PurchaseOrderId
        {
            get
            {
                return fPurchaseOrderId;
            }
            set
            {
                SetPropertyValue<int>("PurchaseOrderId", ref fPurchaseOrderId, value);
            }
        }
        Products fProductId;
        [Size(4)]
        [Association(@"PurchaseOrderProductsReferencesProducts")]
        public Products ProductId
        {
            get
            {
                return fProductId;
            }
            set
            {
                SetPropertyValue<Products>("ProductId", ref fProductId, value);
            }
        }
        /// <summary>
        /// The gross value, Discount1 to Discount3, PriceListDiscount and the net value are stored
        /// independently. Changing a discount leaves NetUnitValueVatExcluded unchanged unless a
        /// caller updates it too.
        /// </summary>
        decimal fGrossUnitValueVatExcluded;
        public decimal GrossUnitValueVatExcluded
        {
            get
            {
                return fGrossUnitValueVatExcluded;
            }
            set
            {
                SetPropertyValue<decimal>("GrossUnitValueVatExcluded", ref fGrossUnitValueVatExcluded, value);
            }
        }
        decimal fDiscount1;
        public decimal Discount1
        {
            get
            {
                return fDiscount1;
            }
            set
            {
                SetPropertyValue<decimal>("Discount1", ref fDiscount1, value);
            }
        }
        decimal fDiscount2;
        public decimal Discount2
        {
            get
            {
                return fDiscount2;
            }
            set
            {
                SetPropertyValue<decimal>("Discount2", ref fDiscount2, value);
            }
        }
        decimal fDiscount3;
        public decimal Discount3
        {
            get
            {
                return fDiscount3;
            }
            set
            {
                SetPropertyValue<decimal>("Discount3", ref fDiscount3, value);
            }
        }
        ProductBoxes fProductBoxId;
        /// <summary>
        /// XPO pairs this reference by association name with a collection on ProductBoxes. It may
        /// be null.
        /// </summary>
        [Association(@"PurchaseOrderProductsReferencesProductBoxes")]
        public ProductBoxes ProductBoxId
        {
            get
            {
                return fProductBoxId;
            }
            set
            {
                SetPropertyValue<ProductBoxes>("ProductBoxId", ref fProductBoxId, value);
            }
        }
        StoreClusters fStoreClusterId;
        /// <summary>
        /// XPO pairs this reference by association name with a collection on StoreClusters. It may
        /// be null.
        /// </summary>
        [Association(@"PurchaseOrderProductsReferencesStoreClusters")]
        public StoreClusters StoreClusterId
        {
            get
            {
                return fStoreClusterId;
            }
            set
            {
                SetPropertyValue<StoreClusters>("StoreClusterId", ref fStoreClusterId, value);
            }
        }
        /// <summary>
        /// Quantity is decimal, so fractional quantities such as 2.5 can be stored.
        /// </summary>
        decimal fQuantity;
        public decimal Quantity
        {
            get
            {
                return fQuantity;
            }
            set
            {
                SetPropertyValue<decimal>("Quantity", ref fQuantity, value);
            }
        }
        /// <summary>
        /// A null delivery date means none has been set for the line.
        /// </summary>
        DateTime? fDeliveryDate;
        public DateTime? DeliveryDate
        {
            get
            {
                return fDeliveryDate;
            }
            set
            {
                SetPropertyValue<DateTime?>("DeliveryDate", ref fDeliveryDate, value);
            }
        }
        Orders fOrderId;
        /// <summary>
        /// This order reference is independent of PurchaseOrderGuid, and the two can be set to
        /// different objects.
        /// </summary>
        [Association(@"PurchaseOrderProductsReferencesOrders")]
        public Orders OrderId
        {
            get
            {
                return fOrderId;
            }
            set
            {
                SetPropertyValue<Orders>("OrderId", ref fOrderId, value);
            }
        }
        decimal fNetUnitValueVatExcluded;
        public decimal NetUnitValueVatExcluded
        {
            get
            {
                return fNetUnitValueVatExcluded;
            }
            set
            {
                SetPropertyValue<decimal>("NetUnitValueVatExcluded", ref fNetUnitValueVatExcluded, value);
            }
        }
        decimal fPriceListDiscount;
        public decimal PriceListDiscount
        {
            get
            {
                return fPriceListDiscount;
            }
            set
            {
                SetPropertyValue<decimal>("PriceListDiscount", ref fPriceListDiscount, value);
            }
        }
        Guid fPurchaseOrderProductGuid;
        /// <summary>
        /// Key(true) on a Guid makes XPO generate the key for a new line, so callers need not
        /// assign it.
        /// </summary>
        [Key(true)]
        public Guid PurchaseOrderProductGuid
        {
            get
            {
                return fPurchaseOrderProductGuid;
            }
            set
            {
                SetPropertyValue<Guid>("PurchaseOrderProductGuid", ref fPurchaseOrderProductGuid, value);
            }
        }
        PurchaseOrders fPurchaseOrderGuid;
        /// <summary>
        /// Despite its name, this holds the PurchaseOrders object. XPO pairs it by association name
        /// with that order's collection of lines.
        /// </summary>
        [Association(@"PurchaseOrderProductsReferencesPurchaseOrders")]
        public PurchaseOrders PurchaseOrderGuid
        {
            get
            {
                return fPurchaseOrderGuid;
            }
            set
            {
                SetPropertyValue<PurchaseOrders>("PurchaseOrderGuid", ref fPurchaseOrderGuid, value);
            }
        }
        /// <summary>
        /// B2BNetValueVatExcluded is stored as assigned and is not derived from the other values.
        /// </summary>
        decimal fB2BNetValueVatExcluded;
        public decimal B2BNetValueVatExcluded
        {
            get
            {
                return fB2BNetValueVatExcluded;
            }
            set
            {
                SetPropertyValue<decimal>("B2BNetValueVatExcluded", ref fB2BNetValueVatExcluded, value);
            }
        }

        /// <summary>
        /// Loaded on first access, this collection pairs with the reference on PurchaseOrderStyles
        /// that carries the same association name. Adding a style sets that style's reference to
        /// this line.
        /// </summary>
        [Association(@"PurchaseOrderStylesReferencesPurchaseOrderProducts")]
        public XPCollection<PurchaseOrderStyles> PurchaseOrderStylesCollection
        {
            get
            {
                return GetCollection<PurchaseOrderStyles>("PurchaseOrderStylesCollection");
            }
        }
    }
}
