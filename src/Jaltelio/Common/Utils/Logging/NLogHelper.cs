using System;
using System.IO;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace Jaltelio.Common.Utils.Logging
{
	/// <summary>
	/// Hands out NLog loggers that each write to their own file, named after the logger.
	/// </summary>
	public static class NLogHelper
	{
		private static readonly object _configLock = new();

		/// <summary>
		/// Gives NLog's logger of this name; the first call for a name adds a file target, so its
		/// lines go to &lt;name&gt;.log in the program's base folder.
		/// </summary>
		public static ILogger CreateOrGetLogger(string name)
		{
			lock (_configLock)
			{
				var config = LogManager.Configuration ?? new LoggingConfiguration();
				if (config.FindTargetByName(name) is null)
				{
					var target = new FileTarget(name)
					{
						FileName = Path.Combine(AppContext.BaseDirectory, $"{name}.log"),
					};
					config.AddRule(LogLevel.Trace, LogLevel.Fatal, target, name);
					LogManager.Configuration = config;
				}

				return LogManager.GetLogger(name);
			}
		}
	}
}
