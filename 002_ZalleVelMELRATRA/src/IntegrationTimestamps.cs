/*
 * Records, for one partner and one entity name, a timestamp together with the number and time of
 * the last execution. The integer key is generated on first save. No unique index over Partner and
 * EntityName is declared in this class.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Last exchange time of one entity with one partner.
/// </summary>
public class IntegrationTimestamps : XPLiteObject {
    public IntegrationTimestamps(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fIntegrationTimestampId;
    [Key(true)]
    public int IntegrationTimestampId {
        get { return fIntegrationTimestampId; }
        set { SetPropertyValue<int>(nameof(IntegrationTimestampId), ref fIntegrationTimestampId, value); }
    }

    /// <summary>
    /// Non-nullable, so an unsaved or unset value is DateTime.MinValue rather than NULL; the same
    /// holds for LastExecutionTime.
    /// </summary>
    DateTime fTimestamp;
    public DateTime Timestamp {
        get { return fTimestamp; }
        set { SetPropertyValue<DateTime>(nameof(Timestamp), ref fTimestamp, value); }
    }

    /// <summary>
    /// Partner and EntityName are plain strings sized for 100 characters and matched by whatever
    /// code queries them.
    /// </summary>
    string fPartner;
    [Size(100)]
    public string Partner {
        get { return fPartner; }
        set { SetPropertyValue<string>(nameof(Partner), ref fPartner, value); }
    }

    string fEntityName;
    [Size(100)]
    public string EntityName {
        get { return fEntityName; }
        set { SetPropertyValue<string>(nameof(EntityName), ref fEntityName, value); }
    }

    int fLastExecutionNumber;
    public int LastExecutionNumber {
        get { return fLastExecutionNumber; }
        set { SetPropertyValue<int>(nameof(LastExecutionNumber), ref fLastExecutionNumber, value); }
    }

    DateTime fLastExecutionTime;
    public DateTime LastExecutionTime {
        get { return fLastExecutionTime; }
        set { SetPropertyValue<DateTime>(nameof(LastExecutionTime), ref fLastExecutionTime, value); }
    }
}
