/*
 * Stores a connector type's service state as two StoreSetup rows. Each row is found by name and
 * connector type, or added if missing, and both are committed together in one UnitOfWork before
 * the change is logged. The UnitOfWork is disposed when the method ends, even if the commit
 * throws.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;

namespace CyreFen.ConnectorsServices
{
    public static class WebConsoleServices
    {
        /// <summary>
        /// PAUSE is the only member; its name, obtained through ToString, is the value that gets
        /// stored.
        /// </summary>
        public enum ServiceState
        {
            PAUSE
        }

        public static class AuthorizationServices
        {
            /// <summary>
            /// Records the state of the services of a connector type, and until when it holds, as
            /// the StoreSetup parameters "ConnectorServiceState" and "ConnectorServiceStateUntil"
            /// (attribute = the connector type).
            /// </summary>
            public static async Task HandleServicesByConnectorTypeAsync(string connectorType, ServiceState state, DateTime until)
            {
                using var unitOfWork = new UnitOfWork();
                SetParameter(unitOfWork, "ConnectorServiceState", connectorType, state.ToString());
                // Written on a 24-hour clock with seconds and no time zone, so the stored text
                // does not record whether until was local time or UTC.
                SetParameter(unitOfWork, "ConnectorServiceStateUntil", connectorType, until.ToString("yyyy-MM-dd HH:mm:ss"));
                await unitOfWork.CommitChangesAsync();
                LogHelper.LogInfo($"Services of connector type {connectorType} set to {state} until {until}");
            }

            private static void SetParameter(UnitOfWork unitOfWork, string parameterName, string parameterAttribute, string value)
            {
                // An existing row keeps its IsSystemSetting value; only a newly added row is
                // flagged as a system setting.
                var setting = unitOfWork.Query<StoreSetup>().FirstOrDefault(s => s.ParameterName == parameterName && s.ParameterAttribute == parameterAttribute)
                              ?? new StoreSetup(unitOfWork) { ParameterName = parameterName, ParameterAttribute = parameterAttribute, IsSystemSetting = true };
                setting.ParameterValue = value;
            }
        }
    }
}
