/*
 * Buyer plan header: supplier, season, delivery, payment and currency terms, plus its products,
 * store rows and the purchase orders made from it. ValidateAndGenerateOrders turns a plan into
 * purchase orders. It rejects plans that already have orders or still have products without a
 * ProductId, then picks one of two paths. If any store row names a logistic store, it builds one
 * order per distinct logistic store; otherwise it builds one order per store row with a positive
 * weight ratio. Each order gets product and style lines taken from the details, and orders whose
 * total comes to zero are deleted.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

public class BuyerPlans : XPLiteObject {
    public BuyerPlans(Session session) : base(session) {
    }

    int fBuyerPlanId;

    [Key(true)]
    public int BuyerPlanId {
        get { return fBuyerPlanId; }
        set { SetPropertyValue<int>(nameof(BuyerPlanId), ref fBuyerPlanId, value); }
    }

    Companies fCompanyId;

    [Association("BuyerPlansReferencesCompanies")]
    public Companies CompanyId {
        get { return fCompanyId; }
        set { SetPropertyValue<Companies>(nameof(CompanyId), ref fCompanyId, value); }
    }

    string fName;

    [Size(1000)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    Seasons fSeasonId;

    [Association("BuyerPlansReferencesSeasons")]
    public Seasons SeasonId {
        get { return fSeasonId; }
        set { SetPropertyValue<Seasons>(nameof(SeasonId), ref fSeasonId, value); }
    }

    Producers fProducerId;

    [Association("BuyerPlansReferencesProducers")]
    public Producers ProducerId {
        get { return fProducerId; }
        set { SetPropertyValue<Producers>(nameof(ProducerId), ref fProducerId, value); }
    }

    DateTime fCreateTime;

    public DateTime CreateTime {
        get { return fCreateTime; }
        set { SetPropertyValue<DateTime>(nameof(CreateTime), ref fCreateTime, value); }
    }

    SecuritySystemUser fCreateUserId;

    [Association("BuyerPlansReferencesSecuritySystemUser")]
    public SecuritySystemUser CreateUserId {
        get { return fCreateUserId; }
        set { SetPropertyValue<SecuritySystemUser>(nameof(CreateUserId), ref fCreateUserId, value); }
    }

    OrderTypes fOrderTypeId;

    [Association("BuyerPlansReferencesOrderTypes")]
    public OrderTypes OrderTypeId {
        get { return fOrderTypeId; }
        set { SetPropertyValue<OrderTypes>(nameof(OrderTypeId), ref fOrderTypeId, value); }
    }

    /// <summary>
    /// The numbered association names keep several references to the same type apart. Each pair,
    /// such as CompanyId and SupplierId, or CreateUserId, CertifyUserId and Designer, gets its own
    /// back-collection on the other side.
    /// </summary>
    Companies fSupplierId;

    [Association("BuyerPlansReferencesCompanies1")]
    public Companies SupplierId {
        get { return fSupplierId; }
        set { SetPropertyValue<Companies>(nameof(SupplierId), ref fSupplierId, value); }
    }

    DateTime? fDeliveryStartDate;

    public DateTime? DeliveryStartDate {
        get { return fDeliveryStartDate; }
        set { SetPropertyValue<DateTime?>(nameof(DeliveryStartDate), ref fDeliveryStartDate, value); }
    }

    DateTime? fDeliveryEndDate;

    public DateTime? DeliveryEndDate {
        get { return fDeliveryEndDate; }
        set { SetPropertyValue<DateTime?>(nameof(DeliveryEndDate), ref fDeliveryEndDate, value); }
    }

    DateTime? fCertifyTime;

    public DateTime? CertifyTime {
        get { return fCertifyTime; }
        set { SetPropertyValue<DateTime?>(nameof(CertifyTime), ref fCertifyTime, value); }
    }

    SecuritySystemUser fCertifyUserId;
    [Association("BuyerPlansReferencesSecuritySystemUser1")]
    public SecuritySystemUser CertifyUserId {
        get { return fCertifyUserId; }
        set { SetPropertyValue<SecuritySystemUser>(nameof(CertifyUserId), ref fCertifyUserId, value); }
    }

    PurchaseOrderTypes fPurchaseOrderTypeId;

    [Association("BuyerPlansReferencesPurchaseOrderTypes")]
    public PurchaseOrderTypes PurchaseOrderTypeId {
        get { return fPurchaseOrderTypeId; }
        set { SetPropertyValue<PurchaseOrderTypes>(nameof(PurchaseOrderTypeId), ref fPurchaseOrderTypeId, value); }
    }

    PurchaseOrderStates fPurchaseOrderStateId;

    [Association("BuyerPlansReferencesPurchaseOrderStates")]
    public PurchaseOrderStates PurchaseOrderStateId {
        get { return fPurchaseOrderStateId; }
        set { SetPropertyValue<PurchaseOrderStates>(nameof(PurchaseOrderStateId), ref fPurchaseOrderStateId, value); }
    }

    PaymentTypes fPaymentTypeId;

    [Association("BuyerPlansReferencesPaymentTypes")]
    public PaymentTypes PaymentTypeId {
        get { return fPaymentTypeId; }
        set { SetPropertyValue<PaymentTypes>(nameof(PaymentTypeId), ref fPaymentTypeId, value); }
    }

    /// <summary>
    /// Unlike the delivery dates, this is not nullable. CreatePurchaseOrderHeader copies it as it
    /// is, so an unset value reaches orders as DateTime.MinValue.
    /// </summary>
    DateTime fPaymentDate;

    public DateTime PaymentDate {
        get { return fPaymentDate; }
        set { SetPropertyValue<DateTime>(nameof(PaymentDate), ref fPaymentDate, value); }
    }

    Carriers fCarrierId;

    [Association("BuyerPlansReferencesCarriers")]
    public Carriers CarrierId {
        get { return fCarrierId; }
        set { SetPropertyValue<Carriers>(nameof(CarrierId), ref fCarrierId, value); }
    }

    Currencies fCurrencyId;

    [Size(3)]
    [Association("BuyerPlansReferencesCurrencies")]
    public Currencies CurrencyId {
        get { return fCurrencyId; }
        set { SetPropertyValue<Currencies>(nameof(CurrencyId), ref fCurrencyId, value); }
    }

    string fDeliveryTerm;

    [Size(50)]
    public string DeliveryTerm {
        get { return fDeliveryTerm; }
        set { SetPropertyValue<string>(nameof(DeliveryTerm), ref fDeliveryTerm, value); }
    }

    bool fUseSizeMultiplier;
    public bool UseSizeMultiplier {
        get { return fUseSizeMultiplier; }
        set { SetPropertyValue<bool>(nameof(UseSizeMultiplier), ref fUseSizeMultiplier, value); }
    }

    ClusterCategories fClusterCategoryId;

    [Association("BuyerPlansReferencesClusterCategories")]
    public ClusterCategories ClusterCategoryId {
        get { return fClusterCategoryId; }
        set { SetPropertyValue<ClusterCategories>(nameof(ClusterCategoryId), ref fClusterCategoryId, value); }
    }

    /// <summary>
    /// Not stored: it starts at zero on every new or loaded instance and must be set by whatever
    /// code reads it.
    /// </summary>
    [NonPersistent]
    public decimal DefaultVatRate { get; set; }

    /// <summary>
    /// Its Oid becomes CreateUserId on every generated purchase order. When there is no designer,
    /// Guid.Empty is used instead.
    /// </summary>
    SecuritySystemUser fDesigner;
    [Association("BuyerPlansReferencesSecuritySystemUser2")]
    public SecuritySystemUser Designer {
        get { return fDesigner; }
        set { SetPropertyValue(nameof(Designer), ref fDesigner, value); }
    }

    [Association("BuyerPlanProductsReferencesBuyerPlans")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    [Association("BuyerPlanStoresReferencesBuyerPlans")]
    public XPCollection<BuyerPlanStores> BuyerPlanStoresCollection {
        get { return GetCollection<BuyerPlanStores>(nameof(BuyerPlanStoresCollection)); }
    }

    /// <summary>
    /// ValidateWithException treats any entry here as proof that orders were already generated.
    /// </summary>
    [Association("PurchaseOrdersReferencesBuyerPlans")]
    public XPCollection<PurchaseOrders> PurchaseOrdersCollection {
        get { return GetCollection<PurchaseOrders>(nameof(PurchaseOrdersCollection)); }
    }


    /// <summary>
    /// The order of the calls matters: validation throws before any PurchaseOrders object is
    /// created, so a rejected plan produces no orders.
    /// </summary>
    public void ValidateAndGenerateOrders() {
        ValidateWithException();
        GenerateOrders();
    }

    /// <summary>
    /// Seeds reorder points from the plan. For each store row with a positive weight ratio, and
    /// each of its details with a positive quantity, it creates a ReorderPoints row for that store
    /// and style when none exists. Both min and max are set to the planned quantity. Existing rows
    /// are left unchanged. No Save is called here, so the new objects stay in the Session until the
    /// caller commits.
    /// </summary>
    public void GenerateReorderPoints() {
        foreach (BuyerPlanStores buyerPlanStore in BuyerPlanStoresCollection) {
            if (buyerPlanStore.WeightRatio > 0) {
                foreach (BuyerPlanDetails details in buyerPlanStore.BuyerPlanDetailsCollection.Where(x => x.Quantity > 0)) {
                    ReorderPoints reorderPoint = Session.FindObject<ReorderPoints>(CriteriaOperator.Parse("StoreId=? AND StyleId=?", details.BuyerPlansStoreId.StoreId, details.BuyerPlanStyleId.StyleId));
                    if (reorderPoint == null) {
                        reorderPoint = new ReorderPoints(Session) {
                            StoreId = details.BuyerPlansStoreId.StoreId,
                            StyleId = details.BuyerPlanStyleId.StyleId,
                            MinQuantity = details.Quantity,
                            MaxQuantity = details.Quantity,
                            ModifyTime = DateTime.Now
                        };
                    }
                }
            }
        }
    }

    /// <summary>
    /// Throws a plain Exception on the first rule that fails. Because of the order of checks, a
    /// plan that already has orders reports that before any product without a ProductId.
    /// </summary>
    void ValidateWithException() {
        if (PurchaseOrdersCollection.Count > 0) {
            throw new Exception("Orders already generated.");
        }
        // Every plan product must already be linked to a ProductId, because order lines copy that
        // ProductId and are matched by it.
        foreach (BuyerPlanProducts product in BuyerPlanProductsCollection) {
            if (product.ProductId == null) {
                throw new Exception("All products must be generated before certifying the buyer plan.");
            }
        }
    }

    /// <summary>
    /// Picks one representative store row per logistic store. Rows with no logistic store, or with
    /// a logistic StoreId of 0 or less, are dropped. The rest are grouped by logistic StoreId, and
    /// the first row of each group in collection order is kept. Example: rows A and B routed to
    /// logistic store 5, C routed to 7 and D with none give A and C.
    /// </summary>
    IEnumerable<BuyerPlanStores> GetLogisticStores(XPCollection<BuyerPlanStores> buyerPlanStores) {
        if (buyerPlanStores.Count == 0 || buyerPlanStores == null) {
            return Enumerable.Empty<BuyerPlanStores>();
        }


        // The result is a lazy query, so every Count() or foreach by a caller runs it again
        // against the current collection.
        return buyerPlanStores.Where(bps => bps.LogisticStoreId != null && bps.LogisticStoreId.StoreId > 0)
                              .GroupBy(bps => bps.LogisticStoreId.StoreId)
                              .Select(bps => bps.First());
    }

    /// <summary>
    /// Builds a new order header in this plan's Session. It copies the name, season, supplier,
    /// currency, delivery and payment fields from the plan and stamps both times with the local
    /// clock. The state with Code CNF is preferred and CRT is the fallback; if neither exists, the
    /// state is null. StoreId is left unset, and both generators set it afterwards.
    /// </summary>
    PurchaseOrders CreatePurchaseOrderHeader() {
        return new PurchaseOrders(Session) {
            PurchaseOrderGuid = Guid.NewGuid(),
            BuyerPlanId = this,
            CreateTime = DateTime.Now,
            CreateUserId = Designer?.Oid ?? Guid.Empty,
            CurrencyId = this.CurrencyId,
            DeliveryEndDate = this.DeliveryEndDate,
            DeliveryStartDate = this.DeliveryStartDate,
            ModifyTime = DateTime.Now,
            Name = this.Name,
            PaymentDate = this.PaymentDate,
            PaymentTypeId = this.PaymentTypeId,
            PurchaseOrderTypeId = this.PurchaseOrderTypeId,
            PurchaseOrderStateId = Session.FindObject<PurchaseOrderStates>(CriteriaOperator.Parse("Code = 'CNF'"))
                                   ?? Session.FindObject<PurchaseOrderStates>(CriteriaOperator.Parse("Code = 'CRT'")),
            SeasonId = this.SeasonId,
            SupplierId = this.SupplierId,
        };
    }

    /// <summary>
    /// Builds one order per logistic store, with the logistic store on the header. Its lines
    /// collect the details of every store row routed to that same logistic store, so several stores
    /// end up on one order. Example: rows A and B both routed to store 5, with 3 and 4 units of one
    /// style, give one order for store 5. That order has a product line of 7 and two style lines of
    /// 3 and 4. This path ignores WeightRatio.
    /// </summary>
    void GenerateOrderForLogisticStores(IEnumerable<BuyerPlanStores> buyerPlanStoresCollection) {
        if (buyerPlanStoresCollection.Count() == 0 || buyerPlanStoresCollection == null) {
            throw new Exception("Orders could not be generated!");
        }

        foreach (BuyerPlanStores buyerPlanStore in buyerPlanStoresCollection) {
            PurchaseOrders PurchaseOrder = CreatePurchaseOrderHeader();
            int Total = 0;

            foreach (BuyerPlanProducts bpProduct in BuyerPlanProductsCollection) {
                PurchaseOrderProducts PurchaseOrderProduct = null;
                // Reassigned for every product, but always to the same logistic store within this
                // loop.
                PurchaseOrder.StoreId = buyerPlanStore.LogisticStoreId;
                int tquantity = 0;

                foreach (BuyerPlanStyles bpStyle in bpProduct.BuyerPlanStylesCollection) {
                    foreach (BuyerPlanDetails bpDetail in bpStyle.BuyerPlanDetailsCollection) {
                        // A detail is matched by the logistic store object of its store row, not
                        // by the row itself. Zero quantities are skipped, but negative quantities
                        // still count toward both totals.
                        if (bpDetail.BuyerPlansStoreId.LogisticStoreId != null &&
                            bpDetail.BuyerPlansStoreId.LogisticStoreId == buyerPlanStore.LogisticStoreId &&
                            bpDetail.Quantity != 0) {
                            tquantity += bpDetail.Quantity;
                            Total += bpDetail.Quantity;

                            // The product line is created only on the first matching detail, found
                            // by ProductId among the lines already attached to this order. It
                            // starts with the running total at that moment, which is corrected
                            // after the loops.
                            int countMatchingProducts = PurchaseOrder.PurchaseOrderProductsCollection
                                .Count(po => po.ProductId == bpProduct.ProductId);

                            if (countMatchingProducts == 0) {
                                PurchaseOrderProduct = new PurchaseOrderProducts(Session) {
                                    PurchaseOrderProductGuid = Guid.NewGuid(),
                                    PurchaseOrderGuid = PurchaseOrder,
                                    ProductId = bpProduct.ProductId,
                                    GrossUnitValueVatExcluded = bpProduct.UnitCostVatExcluded,
                                    Discount1 = bpProduct.DiscountPercent1,
                                    Discount2 = bpProduct.DiscountPercent2,
                                    Discount3 = 0,
                                    Quantity = tquantity,
                                    DeliveryDate = DeliveryStartDate,
                                    NetUnitValueVatExcluded = bpProduct.NetUnitCostVatExluded,
                                };
                            }

                            // Each matching detail gets its own style line, so the same style from
                            // two store rows yields two lines under one product line.
                            PurchaseOrderStyles PurchaseOrderStyle = new PurchaseOrderStyles(Session) {
                                PurchaseOrderStyleGuid = Guid.NewGuid(),
                                PurchaseOrderProductGuid = PurchaseOrderProduct,
                                StyleId = bpDetail.BuyerPlanStyleId.StyleId,
                                Quantity = bpDetail.Quantity
                            };
                        }
                    }
                }

                // Overwrites the product line's quantity with the final sum for this product. For
                // example, details of 3 then 4 create the line with 3 and leave it at 7.
                if (PurchaseOrder != null) {
                    var productLine = PurchaseOrder.PurchaseOrderProductsCollection
                        .Where(po => po.ProductId == bpProduct.ProductId)
                        .FirstOrDefault();
                    if (productLine != null) {
                        productLine.Quantity = tquantity;
                    }
                }
            }

            // An order with no matching details at all is deleted rather than kept empty.
            if (Total == 0) {
                PurchaseOrder.Delete();
            }
        }
    }

    /// <summary>
    /// Builds one order per store row with a positive weight ratio, with that row's own store on
    /// the header. Details are matched to the exact store row. Each product line is created at the
    /// first matching detail with quantity 0, then grows by every matching detail. So details of 2
    /// and 5 give a line of 7 with style lines of 2 and 5. Products with no matching detail get no
    /// line.
    /// </summary>
    void GenerateOrderForEachStore() {
        foreach (BuyerPlanStores buyerPlanStore in this.BuyerPlanStoresCollection) {
            if (buyerPlanStore.WeightRatio > 0) {
                PurchaseOrders PurchaseOrder = CreatePurchaseOrderHeader();
                PurchaseOrder.StoreId = buyerPlanStore.StoreId;
                int Total = 0;

                foreach (BuyerPlanProducts bpProduct in BuyerPlanProductsCollection) {
                    PurchaseOrderProducts PurchaseOrderProduct = null;
                    foreach (BuyerPlanStyles bpStyle in bpProduct.BuyerPlanStylesCollection) {
                        foreach (BuyerPlanDetails bpDetail in bpStyle.BuyerPlanDetailsCollection) {
                            if (bpDetail.BuyerPlansStoreId == buyerPlanStore && bpDetail.Quantity != 0) {
                                Total += bpDetail.Quantity;
                                if (PurchaseOrderProduct == null) {
                                    PurchaseOrderProduct = new PurchaseOrderProducts(Session) {
                                        PurchaseOrderProductGuid = Guid.NewGuid(),
                                        PurchaseOrderGuid = PurchaseOrder,
                                        ProductId = bpProduct.ProductId,
                                        GrossUnitValueVatExcluded = bpProduct.UnitCostVatExcluded,
                                        Discount1 = bpProduct.DiscountPercent1,
                                        Discount2 = bpProduct.DiscountPercent2,
                                        Discount3 = 0,
                                        Quantity = 0,
                                        DeliveryDate = DeliveryStartDate,
                                        NetUnitValueVatExcluded = bpProduct.NetUnitCostVatExluded,
                                    };
                                }
                                PurchaseOrderStyles PurchaseOrderStyle = new PurchaseOrderStyles(Session) {
                                    PurchaseOrderStyleGuid = Guid.NewGuid(),
                                    PurchaseOrderProductGuid = PurchaseOrderProduct,
                                    StyleId = bpDetail.BuyerPlanStyleId.StyleId,
                                    Quantity = bpDetail.Quantity
                                };
                                PurchaseOrderProduct.Quantity += bpDetail.Quantity;
                            }
                        }
                    }
                }
                // Deletes the header when this store row had no nonzero detail.
                if (Total == 0) {
                    PurchaseOrder.Delete();
                }

            }
        }
    }

    /// <summary>
    /// Chooses between the two generators. It throws only when the plan has no store rows at all.
    /// When at least one row has a logistic store, only the logistic path runs, and rows without
    /// one then get no order. When there are store rows but none is routed, the per-store path
    /// runs; if none of those has a positive weight ratio, nothing is created and nothing is
    /// thrown.
    /// </summary>
    void GenerateOrders() {
        IEnumerable<BuyerPlanStores> logisticStores = GetLogisticStores(this.BuyerPlanStoresCollection);
        if (logisticStores.Count() == 0 || logisticStores == null) {
            if (BuyerPlanStoresCollection.Count == 0) {
                throw new Exception("Orders could not be generated!");
            }
        }
        if (logisticStores.Count() > 0) {
            GenerateOrderForLogisticStores(logisticStores);
        }
        else {
            GenerateOrderForEachStore();
        }
    }
}
