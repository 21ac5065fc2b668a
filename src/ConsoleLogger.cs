namespace DalraVel
{
	/// <summary>
	/// The app's log: each message is one line of the Android log under the tag "DalraVel"; empty messages
	/// are not written.
	/// </summary>
	public static class ConsoleLogger
	{
		private const string Tag = "DalraVel";

		public static void Debug(string message)
		{
			if (!string.IsNullOrEmpty(message)) Android.Util.Log.Debug(Tag, message);
		}

		public static void Log(string message)
		{
			if (!string.IsNullOrEmpty(message)) Android.Util.Log.Info(Tag, message);
		}

		/// <summary>
		/// What an object leaves behind when it is released.
		/// </summary>
		public static void Release(string message)
		{
			if (!string.IsNullOrEmpty(message)) Android.Util.Log.Warn(Tag, message);
		}

		public static void Warning(string message)
		{
			if (!string.IsNullOrEmpty(message)) Android.Util.Log.Warn(Tag, message);
		}

		public static void Error(string message)
		{
			if (!string.IsNullOrEmpty(message)) Android.Util.Log.Error(Tag, message);
		}

		public static void gbdm(string message)
		{
			Error(message);
		}

		public static void lbdm(string message)
		{
			Warning(message);
		}

		// 002: the names the screens give these (ErrorLog is this class).
		public static void Write(string message)
		{
			Error(message);
		}

		public static void mbdm(string message)
		{
			Release(message);
		}
	}
}
