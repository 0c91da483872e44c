/*
 * Persists an application user: a generated Guid key, a user name, a numeric code and a stored
 * password string, plus collections of role links and of the many record types that refer to the
 * user. Each collection pairs with a reference on the other type that carries the same association
 * name, and each loads on first access. Some types refer to a user through more than one
 * reference, so their collections come in numbered sets, one per reference.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Application user.
/// </summary>
public class SecuritySystemUser : XPLiteObject {
    public SecuritySystemUser(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    Guid fOid;
    [Key(true)]
    public Guid Oid {
        get { return fOid; }
        set { SetPropertyValue<Guid>(nameof(Oid), ref fOid, value); }
    }

    string fUserName;
    /// <summary>
    /// Holds up to 100 characters; nothing here requires user names to be unique.
    /// </summary>
    [Size(100)]
    public string UserName {
        get { return fUserName; }
        set { SetPropertyValue<string>(nameof(UserName), ref fUserName, value); }
    }

    int fUserCode;
    /// <summary>
    /// A plain int that defaults to 0 on new users.
    /// </summary>
    public int UserCode {
        get { return fUserCode; }
        set { SetPropertyValue<int>(nameof(UserCode), ref fUserCode, value); }
    }

    string fStoredPassword;
    /// <summary>
    /// Has no Size attribute, so the column takes XPO's default string length; the setter stores
    /// the given string unchanged.
    /// </summary>
    public string StoredPassword {
        get { return fStoredPassword; }
        set { SetPropertyValue<string>(nameof(StoredPassword), ref fStoredPassword, value); }
    }

    [Association("SecuritySystemUserRolesReferencesSecuritySystemUser")]
    public XPCollection<SecuritySystemUserRoles> UserRoles {
        get { return GetCollection<SecuritySystemUserRoles>(nameof(UserRoles)); }
    }

    [Association("BuyerPlansReferencesSecuritySystemUser")]
    public XPCollection<BuyerPlans> BuyerPlansCollection {
        get { return GetCollection<BuyerPlans>(nameof(BuyerPlansCollection)); }
    }

    [Association("BuyerPlansReferencesSecuritySystemUser1")]
    public XPCollection<BuyerPlans> BuyerPlansCollection1 {
        get { return GetCollection<BuyerPlans>(nameof(BuyerPlansCollection1)); }
    }

    [Association("BuyerPlansReferencesSecuritySystemUser2")]
    public XPCollection<BuyerPlans> BuyerPlansCollection2 {
        get { return GetCollection<BuyerPlans>(nameof(BuyerPlansCollection2)); }
    }

    [Association("ClientOrdersReferencesSecuritySystemUser")]
    public XPCollection<ClientOrders> ClientOrdersCollection {
        get { return GetCollection<ClientOrders>(nameof(ClientOrdersCollection)); }
    }

    [Association("EntranceGoodsReferencesSecuritySystemUser")]
    public XPCollection<EntranceGoods> EntranceGoodsCollection {
        get { return GetCollection<EntranceGoods>(nameof(EntranceGoodsCollection)); }
    }

    [Association("LayoutsReferencesSecuritySystemUser")]
    public XPCollection<Layouts> LayoutsCollection {
        get { return GetCollection<Layouts>(nameof(LayoutsCollection)); }
    }

    [Association("LockedDocumentsReferencesSecuritySystemUser")]
    public XPCollection<LockedDocuments> LockedDocumentsCollection {
        get { return GetCollection<LockedDocuments>(nameof(LockedDocumentsCollection)); }
    }

    [Association("MoneyMovementsReferencesSecuritySystemUser")]
    public XPCollection<MoneyMovements> MoneyMovementsCollection {
        get { return GetCollection<MoneyMovements>(nameof(MoneyMovementsCollection)); }
    }

    [Association("MoneyMovementsReferencesSecuritySystemUser1")]
    public XPCollection<MoneyMovements> MoneyMovementsCollection1 {
        get { return GetCollection<MoneyMovements>(nameof(MoneyMovementsCollection1)); }
    }

    [Association("MoneyMovementsReferencesSecuritySystemUser2")]
    public XPCollection<MoneyMovements> MoneyMovementsCollection2 {
        get { return GetCollection<MoneyMovements>(nameof(MoneyMovementsCollection2)); }
    }

    [Association("MovementsReferencesSecuritySystemUser")]
    public XPCollection<Movements> MovementsCollection {
        get { return GetCollection<Movements>(nameof(MovementsCollection)); }
    }

    [Association("MovementsReferencesSecuritySystemUser1")]
    public XPCollection<Movements> MovementsCollection1 {
        get { return GetCollection<Movements>(nameof(MovementsCollection1)); }
    }

    [Association("NotificationsReferencesSecuritySystemUser")]
    public XPCollection<Notifications> NotificationsCollection {
        get { return GetCollection<Notifications>(nameof(NotificationsCollection)); }
    }

    [Association("OptometryReferencesSecuritySystemUser")]
    public XPCollection<Optometry> OptometryCollection {
        get { return GetCollection<Optometry>(nameof(OptometryCollection)); }
    }

    [Association("OrderActionsReferencesSecuritySystemUser")]
    public XPCollection<OrderActions> OrderActionsCollection {
        get { return GetCollection<OrderActions>(nameof(OrderActionsCollection)); }
    }

    [Association("StoreDayClosesReferencesSecuritySystemUser")]
    public XPCollection<StoreDayCloses> StoreDayClosesCollection {
        get { return GetCollection<StoreDayCloses>(nameof(StoreDayClosesCollection)); }
    }

    [Association("StoreOrdersReferencesSecuritySystemUser")]
    public XPCollection<StoreOrders> StoreOrdersCollection {
        get { return GetCollection<StoreOrders>(nameof(StoreOrdersCollection)); }
    }
}
