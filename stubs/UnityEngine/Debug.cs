// Stand-in for the engine's UnityEngine.Debug (outside code, not in this repository): logging to
// the console. Messages go to standard output, one line each, warnings and errors marked; the
// Logged event lets a host or a test see every message.
using System;

namespace UnityEngine {
	public enum LogType {
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Debug {
		/// <summary>Raised for every message (stand-in hook for hosts and tests).</summary>
		public static event Action<LogType, string> Logged;

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
		public static void LogWarningFormat(Object context, string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
		public static void LogErrorFormat(Object context, string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

		static void Write(LogType type, object message) {
			string text = message == null ? "Null" : message.ToString();
			string prefix = type == LogType.Log ? "" : "[" + type + "] ";
			Console.WriteLine(prefix + text);
			Logged?.Invoke(type, text);
		}
	}
}
