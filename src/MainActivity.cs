using Android.App;
using Android.OS;
using Android.Util;
using Android.Widget;

namespace DalraVel
{
	/// <summary>
	/// The start: sets a root layout as the content view and sets the program's parts going.
	/// </summary>
	[Activity(Label = "DalraVel", MainLauncher = true)]
	public class MainActivity : Activity
	{
		public FrameLayout Root { get; private set; }

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Root = new FrameLayout(this);
			SetContentView(Root);
			SessionState.Start();
			Log.Info("DalraVel", "started");
			Finish();
		}
	}
}
