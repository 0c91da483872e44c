/*
 * Static NLog wrappers for info, error and debug messages. Each call swallows any exception the
 * logger throws, so a logging failure never reaches the caller.
 */
using System;

namespace SydaBex
{
	public class LogHelper
	{
		private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

		/// <summary>
		/// True when the debug level is enabled, so callers can check it before building debug
		/// text.
		/// </summary>
		public static bool IsDebugEnabled => Logger.IsDebugEnabled;

		public static void LogInfo(string message)
		{
			try
			{
				Logger.Info(message);
			}
			catch (Exception)
			{
			}
		}

		public static void LogError(Exception ex)
		{
			try
			{
				Logger.Error(ex);
			}
			catch (Exception)
			{
			}
		}

		public static void LogError(string message)
		{
			try
			{
				Logger.Error(message);
			}
			catch (Exception)
			{
			}
		}

		public static void LogError(string message, Exception ex)
		{
			try
			{
				Logger.Error(ex, message);
			}
			catch (Exception)
			{
			}
		}

		public static void LogDebug(string message)
		{
			try
			{
				Logger.Debug(message);
			}
			catch (Exception)
			{
			}
		}
	}
}
