/*
 * Base for services that share one XPO UnitOfWork, a class-wide NLog logger and a UtilityService
 * built on that same unit of work. It also reads a table's last update time from TableUpdates.
 */
using DevExpress.Xpo;
using SydaBex.Services;

public class BaseService
{
	protected static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

	public UnitOfWork unitOfWork;

	public SydaBex.Services.UtilityService utilityService;

	public BaseService(UnitOfWork unitOfWork)
	{
		this.unitOfWork = unitOfWork;
		utilityService = new SydaBex.Services.UtilityService(unitOfWork);
	}

	protected void LogInfo(string message)
	{
		Logger.Info(message);
	}

	protected void LogError(string message, System.Exception ex)
	{
		Logger.Error(ex, message);
	}

	protected System.DateTime GetTimeFromTableUpdate(string tableName)
	{
		string query = "SELECT LastUpdateTime FROM TableUpdates WHERE TableName = @tableName";
		// The first column of the first row is read as text; text that DateTime.TryParse rejects
		// yields DateTime.MinValue.
		if (!System.DateTime.TryParse(unitOfWork.ExecuteQuery(query, new string[] { "@tableName" }, new object[] { tableName }).ResultSet[0].Rows[0].Values[0].ToString(), out var result))
		{
			result = System.DateTime.MinValue;
		}
		return result;
	}
}
