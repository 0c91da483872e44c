/*
 * Persists a named setting as a string value with a string default, optionally tied to one store,
 * and flags whether it is a system setting.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Named setting, optionally for one store; ParameterAttribute tells apart settings that share a name.
/// </summary>
public class StoreSetup : XPLiteObject {
    public StoreSetup(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fStoreSetupId;
    [Key(true)]
    public int StoreSetupId {
        get { return fStoreSetupId; }
        set { SetPropertyValue<int>(nameof(StoreSetupId), ref fStoreSetupId, value); }
    }

    string fParameterName;
    /// <summary>
    /// Capped at 100 characters; nothing here makes the name unique, so it can repeat across stores
    /// and attribute values.
    /// </summary>
    [Size(100)]
    public string ParameterName {
        get { return fParameterName; }
        set { SetPropertyValue<string>(nameof(ParameterName), ref fParameterName, value); }
    }

    /// <summary>
    /// An untyped string with no Size attribute, so XPO gives the column its default string length,
    /// and callers parse the value themselves.
    /// </summary>
    string fParameterValue;
    public string ParameterValue {
        get { return fParameterValue; }
        set { SetPropertyValue<string>(nameof(ParameterValue), ref fParameterValue, value); }
    }

    /// <summary>
    /// Plain reference: null leaves the setting without a store, and Stores keeps no collection of
    /// settings.
    /// </summary>
    Stores fStoreId;
    public Stores StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<Stores>(nameof(StoreId), ref fStoreId, value); }
    }

    string fParameterAttribute;
    public string ParameterAttribute {
        get { return fParameterAttribute; }
        set { SetPropertyValue<string>(nameof(ParameterAttribute), ref fParameterAttribute, value); }
    }

    string fParameterDefaultValue;
    public string ParameterDefaultValue {
        get { return fParameterDefaultValue; }
        set { SetPropertyValue<string>(nameof(ParameterDefaultValue), ref fParameterDefaultValue, value); }
    }

    bool fIsSystemSetting;
    public bool IsSystemSetting {
        get { return fIsSystemSetting; }
        set { SetPropertyValue<bool>(nameof(IsSystemSetting), ref fIsSystemSetting, value); }
    }
}
