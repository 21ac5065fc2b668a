using System.Diagnostics;

namespace DalraVel
{
	/// <summary>
	/// The result of one batch of an in-app test: its key and the passes it runs. It is timed from its
	/// creation; Complete stops the time and writes the key, the passes and the milliseconds to the log.
	/// </summary>
	public class ResultLog
	{
		public string Key { get; private set; }
		public int Count { get; private set; }
		private readonly Stopwatch watch = Stopwatch.StartNew();

		public ResultLog(string key, int count)
		{
			Key = key;
			Count = count;
		}

		public void Complete()
		{
			watch.Stop();
			ConsoleLogger.gbdm(string.Format("{0} x{1}: {2} ms", Key, Count, watch.ElapsedMilliseconds));
		}
	}
}
