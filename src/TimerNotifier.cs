/*
 * Wraps a System.Timers.Timer and re-raises each elapsed interval as the Ticked event, posted
 * through the Android application's SynchronizationContext so handlers run there rather than on
 * the timer's thread. The constructor creates the timer, hooks OnElapsed and registers with the
 * event log. Dispose reverses that setup and stops the timer.
 */
using System;
using System.Threading;
using Android.App;
using System.Timers;
namespace DalraVel
{
	public class TimerNotifier : IDisposable
	{
		public event EventHandler<EventArgs> Ticked;
		public string Label;
		public string InstanceId{ get; private set; }//pm对象标识

		private EventLog eventLog;
		private System.Timers.Timer timer;//定时器
		public TimerNotifier ()
		{
			eventLog = new EventLog ();
			InstanceId = Guid.NewGuid().ToString();       
			timer = new System.Timers.Timer ();
			AttachHandlers ();
		}
			
		/// <summary>
		/// Stopping first means a running timer restarts its countdown from zero instead of keeping
		/// its old schedule.
		/// </summary>
		public void Start(double interval)
		{
			if (timer.Enabled)
				timer.Stop ();
			if (timer.Interval != interval)
				timer.Interval = interval;
			timer.Start ();
		}

		public void Stop()
		{
			if (timer.Enabled)
				timer.Stop ();          
		}

		public bool IsRunning()
		{
			return timer.Enabled;
		}

		/// <summary>
		/// Keeps the running state: a stopped timer stays stopped with the new interval, and a
		/// running one restarts.
		/// </summary>
		public void SetInterval(double interval)
		{
			var wasEnabled=timer.Enabled;
			if (timer.Enabled) {
				timer.Stop ();           
			}
			timer.Interval = interval;
			if( wasEnabled)
				timer.Start ();
		}

		void AttachHandlers()
		{           
			timer.Elapsed += OnElapsed;
			eventLog.Register ("qdm");
		}

		private void DetachHandlers()
		{         
			if (timer != null) {
				timer.Elapsed -= OnElapsed;
				eventLog.Unregister ("qdm");
			}
		}

		/// <summary>
		/// If no context is available, the tick is dropped without raising Ticked.
		/// </summary>
		private void OnElapsed(object sender, object e)
		{
			if (Ticked != null)
			{            
				SynchronizationContext ctx = Application.SynchronizationContext;
				if (ctx != null)
				{
					try{
						ctx.Post((_) =>
							{
								// Checked again because the posted callback can run after Dispose.
								if (!disposed && Ticked != null)
									Ticked(this, new EventArgs());       
							}, null);
					}catch(Exception ex)
					{
						ConsoleLogger.Error("rppm qdm dpgp:"+ex.ToString());
					}
				}
			}
		}

		public void Dispose()
		{         
			Dispose (true);
			GC.SuppressFinalize (this);
		}
		private bool disposed = false;
		/// <summary>
		/// The finalizer passes false, which only marks the object disposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{

			if (disposed)
				return;
			if (disposing) {
				DetachHandlers ();//解绑事件
				ConsoleLogger.Release(eventLog.Dump());
				if (timer != null) {
					if (timer.Enabled) {
						timer.Stop ();           
					}
					timer = null;
				}
			}
			disposed = true;
		}
		// 使用C＃破坏函数语法编译器生成的Finalize方法。
		~TimerNotifier(){         
			Dispose (false);
		}
	}
}
