/*
 * Represents one row of stock figures for a year, a store and a product. For each of three stock
 * categories (commercial, available and wrecked) it holds a quantity, a value excluding VAT and a
 * value including VAT. The class derives from XPLiteObject but is marked NonPersistent, so XPO
 * creates no table for it and nothing here saves it. Objects exist only in the Session they are
 * constructed with. Every setter goes through SetPropertyValue, which stores the new value and
 * raises a change notification when it differs from the old one.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// NonPersistent stops XPO from mapping this class to a table, even though its members look like
/// columns.
/// </summary>
[NonPersistent]
public class ProductStockView : XPLiteObject
{
    /// <summary>
    /// Year is a short, so it holds values up to 32767. No member carries a Key attribute, so
    /// nothing here makes the year, store and product combination unique.
    /// </summary>
    private short fYear;
    private int fStoreId;
    private string fProductId;
    private int fCommercialStockQuantity;
    /// <summary>
    /// The stock values are whole-number ints. Assigning a decimal amount needs an explicit cast,
    /// and that cast drops the fraction, so 12.99 becomes 12.
    /// </summary>
    private int fCommercialStockValueVatExcluded;
    private int fCommercialStockValueVatIncluded;
    private int fAvailableStockQuantity;
    private int fAvailableStockValueVatExcluded;
    private int fAvailableStockValueVatIncluded;
    private int fWreckedStockQuantity;
    private int fWreckedStockValueVatExcluded;
    private int fWreckedStockValueVatIncluded;

    /// <summary>
    /// XPO requires this Session constructor. The object stays bound to the given session for its
    /// lifetime.
    /// </summary>
    public ProductStockView(DevExpress.Xpo.Session session) : 
            base(session)
    {
    }

    public override void AfterConstruction()
    {
        base.AfterConstruction();
    }

    public short Year
    {
        get
        {
            return this.fYear;
        }
        set
        {
            // The string passed to SetPropertyValue must equal the property name, because the
            // change notification is raised under that name.
            base.SetPropertyValue<short>("Year", ref this.fYear, value);
        }
    }

    public int StoreId
    {
        get
        {
            return this.fStoreId;
        }
        set
        {
            base.SetPropertyValue<int>("StoreId", ref this.fStoreId, value);
        }
    }

    /// <summary>
    /// Size 4 limits ProductId to four characters, the same length as the Products key.
    /// </summary>
    [DevExpress.Xpo.SizeAttribute(4)]
    public string ProductId
    {
        get
        {
            return this.fProductId;
        }
        set
        {
            base.SetPropertyValue<string>("ProductId", ref this.fProductId, value);
        }
    }

    public int CommercialStockQuantity
    {
        get
        {
            return this.fCommercialStockQuantity;
        }
        set
        {
            base.SetPropertyValue<int>("CommercialStockQuantity", ref this.fCommercialStockQuantity, value);
        }
    }

    public int CommercialStockValueVatExcluded
    {
        get
        {
            return this.fCommercialStockValueVatExcluded;
        }
        set
        {
            base.SetPropertyValue<int>("CommercialStockValueVatExcluded", ref this.fCommercialStockValueVatExcluded, value);
        }
    }

    public int CommercialStockValueVatIncluded
    {
        get
        {
            return this.fCommercialStockValueVatIncluded;
        }
        set
        {
            base.SetPropertyValue<int>("CommercialStockValueVatIncluded", ref this.fCommercialStockValueVatIncluded, value);
        }
    }

    public int AvailableStockQuantity
    {
        get
        {
            return this.fAvailableStockQuantity;
        }
        set
        {
            base.SetPropertyValue<int>("AvailableStockQuantity", ref this.fAvailableStockQuantity, value);
        }
    }

    public int AvailableStockValueVatExcluded
    {
        get
        {
            return this.fAvailableStockValueVatExcluded;
        }
        set
        {
            base.SetPropertyValue<int>("AvailableStockValueVatExcluded", ref this.fAvailableStockValueVatExcluded, value);
        }
    }

    public int AvailableStockValueVatIncluded
    {
        get
        {
            return this.fAvailableStockValueVatIncluded;
        }
        set
        {
            base.SetPropertyValue<int>("AvailableStockValueVatIncluded", ref this.fAvailableStockValueVatIncluded, value);
        }
    }

    public int WreckedStockQuantity
    {
        get
        {
            return this.fWreckedStockQuantity;
        }
        set
        {
            base.SetPropertyValue<int>("WreckedStockQuantity", ref this.fWreckedStockQuantity, value);
        }
    }

    public int WreckedStockValueVatExcluded
    {
        get
        {
            return this.fWreckedStockValueVatExcluded;
        }
        set
        {
            base.SetPropertyValue<int>("WreckedStockValueVatExcluded", ref this.fWreckedStockValueVatExcluded, value);
        }
    }

    public int WreckedStockValueVatIncluded
    {
        get
        {
            return this.fWreckedStockValueVatIncluded;
        }
        set
        {
            base.SetPropertyValue<int>("WreckedStockValueVatIncluded", ref this.fWreckedStockValueVatIncluded, value);
        }
    }
}
