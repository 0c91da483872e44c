/*
 * Persists one barcode of a style, with its type, season and default and enabled flags, and joins
 * the style's barcode collection through a two-way association.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Barcode of a style; a style can have several.
/// </summary>
public class StyleBarcodes : XPLiteObject {
    public StyleBarcodes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    string fBarcode;
    /// <summary>
    /// The barcode text itself is the key and is not generated, so it must be set before saving; it
    /// can belong to only one style in the whole table, and changing it changes the object's
    /// identity.
    /// </summary>
    [Key, Size(50)]
    public string Barcode {
        get { return fBarcode; }
        set { SetPropertyValue<string>(nameof(Barcode), ref fBarcode, value); }
    }

    /// <summary>
    /// Nothing here keeps only one default barcode per style.
    /// </summary>
    bool fIsDefault;
    public bool IsDefault {
        get { return fIsDefault; }
        set { SetPropertyValue<bool>(nameof(IsDefault), ref fIsDefault, value); }
    }

    BarcodeTypes fBarcodeTypeId;
    public BarcodeTypes BarcodeTypeId {
        get { return fBarcodeTypeId; }
        set { SetPropertyValue<BarcodeTypes>(nameof(BarcodeTypeId), ref fBarcodeTypeId, value); }
    }

    Styles fStyleId;
    /// <summary>
    /// Shares its association name with Styles.StyleBarcodesCollection, so setting StyleId moves
    /// the barcode into that style's collection and out of the previous one.
    /// </summary>
    [Association("StyleBarcodesReferencesStyles")]
    public Styles StyleId {
        get { return fStyleId; }
        set { SetPropertyValue<Styles>(nameof(StyleId), ref fStyleId, value); }
    }

    bool fIsEnabled;
    public bool IsEnabled {
        get { return fIsEnabled; }
        set { SetPropertyValue<bool>(nameof(IsEnabled), ref fIsEnabled, value); }
    }

    Seasons fSeasonId;
    public Seasons SeasonId {
        get { return fSeasonId; }
        set { SetPropertyValue<Seasons>(nameof(SeasonId), ref fSeasonId, value); }
    }
}
