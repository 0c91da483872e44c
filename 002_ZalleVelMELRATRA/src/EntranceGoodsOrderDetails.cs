/*
 * Maps one detail row of a goods entrance against a purchase order to an XPO persistent object. It
 * holds references to the entrance, style, purchase order, purchase order style and currency, next
 * to cost, quantity and price amounts. Each setter goes through SetPropertyValue, so the owning
 * session tracks the change and writes it on commit. Serial-number rows and movement rows point
 * back here through named associations, and the two collection properties load them on first
 * access. The class computes nothing; any relation between the stored amounts is up to the code
 * that fills them.
 */
using DevExpress.Xpo;
using System;
using System.Drawing;

namespace ZalleVel.MELRATRA
{
    public class EntranceGoodsOrderDetails : XPLiteObject
    {
        /// <summary>
        /// Key(true) makes XPO generate a new Guid for a new object on save, so callers do not
        /// assign it.
        /// </summary>
        Guid fEntranceGoodsOrderDetailId;
        [Key(true)]
        public Guid EntranceGoodsOrderDetailId
        {
            get { return fEntranceGoodsOrderDetailId; }
            // SetPropertyValue stores the value and raises a change notification only when it
            // differs from the current one. The string names the property the change is tracked
            // under.
            set { SetPropertyValue("EntranceGoodsOrderDetailId", ref fEntranceGoodsOrderDetailId, value); }
        }
        EntranceGoods fEntranceGoodsId;
        /// <summary>
        /// The association name must equal the one on the matching collection in EntranceGoods,
        /// because XPO pairs the two ends by that string. Renaming it on one side only breaks the
        /// link.
        /// </summary>
        [Association("EntranceGoodsOrderDetailsReferencesEntranceGoods")]
        public EntranceGoods EntranceGoodsId
        {
            get { return fEntranceGoodsId; }
            set { SetPropertyValue("EntranceGoodsId", ref fEntranceGoodsId, value); }
        }

        Styles fStyleId;
        [Association("EntranceGoodsOrderDetailsReferencesStyles")]
        public Styles StyleId
        {
            get { return fStyleId; }
            set { SetPropertyValue("StyleId", ref fStyleId, value); }
        }

        PurchaseOrders fPurchaseOrderId;
        [Association("EntranceGoodsOrderDetailsReferencesPurchaseOrders")]
        public PurchaseOrders PurchaseOrderId
        {
            get { return fPurchaseOrderId; }
            set { SetPropertyValue("PurchaseOrderId", ref fPurchaseOrderId, value); }
        }

        Currencies fOrderCurrencyId;
        [Association("EntranceGoodsOrderDetailsReferencesCurrencies"), Size(3)]
        public Currencies OrderCurrencyId
        {
            get { return fOrderCurrencyId; }
            set { SetPropertyValue("OrderCurrencyId", ref fOrderCurrencyId, value); }
        }

        /// <summary>
        /// OrderCurrencyCost, ExchangeRate and StoreCurrencyCost are three independent columns.
        /// Nothing here keeps StoreCurrencyCost equal to the product of the other two: a cost of 10
        /// at a rate of 1.5 stays whatever StoreCurrencyCost was set to, not 15.
        /// </summary>
        decimal fOrderCurrencyCost;
        public decimal OrderCurrencyCost
        {
            get { return fOrderCurrencyCost; }
            set { SetPropertyValue("OrderCurrencyCost", ref fOrderCurrencyCost, value); }
        }

        decimal fExchangeRate;
        public decimal ExchangeRate
        {
            get { return fExchangeRate; }
            set { SetPropertyValue("ExchangeRate", ref fExchangeRate, value); }
        }

        decimal fStoreCurrencyCost;
        public decimal StoreCurrencyCost
        {
            get { return fStoreCurrencyCost; }
            set { SetPropertyValue("StoreCurrencyCost", ref fStoreCurrencyCost, value); }
        }

        /// <summary>
        /// DocumentQuantity, RevealedQuantity and their Work counterparts are four separate
        /// decimals. No check keeps one within another, and each starts at 0 on a new object.
        /// </summary>
        decimal fDocumentQuantity;
        public decimal DocumentQuantity
        {
            get { return fDocumentQuantity; }
            set { SetPropertyValue("DocumentQuantity", ref fDocumentQuantity, value); }
        }

        decimal fRevealedQuantity;
        public decimal RevealedQuantity
        {
            get { return fRevealedQuantity; }
            set { SetPropertyValue("RevealedQuantity", ref fRevealedQuantity, value); }
        }

        decimal fWorkDocumentQuantity;
        public decimal WorkDocumentQuantity
        {
            get { return fWorkDocumentQuantity; }
            set { SetPropertyValue("WorkDocumentQuantity", ref fWorkDocumentQuantity, value); }
        }

        decimal fWorkRevealedQuantity;
        public decimal WorkRevealedQuantity
        {
            get { return fWorkRevealedQuantity; }
            set { SetPropertyValue("WorkRevealedQuantity", ref fWorkRevealedQuantity, value); }
        }

        PurchaseOrderStyles fPurchaseOrderStyleId;
        [Association("EntranceGoodsOrderDetailsReferencesPurchaseOrderStyles")]
        public PurchaseOrderStyles PurchaseOrderStyleId
        {
            get { return fPurchaseOrderStyleId; }
            set { SetPropertyValue("PurchaseOrderStyleId", ref fPurchaseOrderStyleId, value); }
        }

        /// <summary>
        /// SeasonId is a plain int, not a reference, so no association or foreign key ties it to a
        /// season row. A row saved without a season stores 0.
        /// </summary>
        int fSeasonId;
        public int SeasonId
        {
            get { return fSeasonId; }
            set { SetPropertyValue("SeasonId", ref fSeasonId, value); }
        }

        decimal fRecommendedPrice;
        public decimal RecommendedPrice
        {
            get { return fRecommendedPrice; }
            set { SetPropertyValue("RecommendedPrice", ref fRecommendedPrice, value); }
        }

        /// <summary>
        /// AcquisitionPrice and AcquisitionPriceVatExcluded are set separately, and no VAT is
        /// applied here to derive one from the other.
        /// </summary>
        decimal fAcquisitionPrice;
        public decimal AcquisitionPrice
        {
            get { return fAcquisitionPrice; }
            set { SetPropertyValue("AcquisitionPrice", ref fAcquisitionPrice, value); }
        }

        decimal fSalePrice;
        public decimal SalePrice
        {
            get { return fSalePrice; }
            set { SetPropertyValue("SalePrice", ref fSalePrice, value); }
        }

        decimal fSalePriceDiscount;
        public decimal SalePriceDiscount
        {
            get { return fSalePriceDiscount; }
            set { SetPropertyValue("SalePriceDiscount", ref fSalePriceDiscount, value); }
        }

        decimal fAcquisitionPriceVatExcluded;
        public decimal AcquisitionPriceVatExcluded
        {
            get { return fAcquisitionPriceVatExcluded; }
            set { SetPropertyValue("AcquisitionPriceVatExcluded", ref fAcquisitionPriceVatExcluded, value); }
        }

        /// <summary>
        /// RowNumber carries no index or uniqueness, so duplicate numbers within one entrance are
        /// not rejected.
        /// </summary>
        int fRowNumber;
        public int RowNumber
        {
            get { return fRowNumber; }
            set { SetPropertyValue("RowNumber", ref fRowNumber, value); }
        }

        /// <summary>
        /// Loads, on first access, the serial-number rows whose EntranceGoodsOrderDetailId points
        /// at this object. nameof keeps the collection name passed to GetCollection equal to the
        /// property name.
        /// </summary>
        [Association("EntranceGoodsOrderSNReferencesEntranceGoodsOrderDetails")]
        public XPCollection<EntranceGoodsOrderSN> EntranceGoodsOrderSNs
        {
            get { return GetCollection<EntranceGoodsOrderSN>(nameof(EntranceGoodsOrderSNs)); }
        }

        /// <summary>
        /// Holds the Movements rows that reference this detail, joined by the shared association
        /// name.
        /// </summary>
        [Association("MovementsReferencesEntranceGoodsOrderDetails")]
        public XPCollection<Movements> MovementsCollection
        {
            get { return GetCollection<Movements>(nameof(MovementsCollection)); }
        }

        /// <summary>
        /// XPO needs this session constructor to create and load instances. The object belongs to
        /// the session passed in.
        /// </summary>
        public EntranceGoodsOrderDetails(Session session) : base(session) { }
        /// <summary>
        /// AfterConstruction runs for newly created objects and not for rows loaded from the
        /// database, so defaults for new rows would be set here.
        /// </summary>
        public override void AfterConstruction() { base.AfterConstruction(); }

    }

}
