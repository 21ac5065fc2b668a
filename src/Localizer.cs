namespace DalraVel
{
	/// <summary>
	/// A screen's texts part (002: the state and presenter it follows); looks a key up in the session's text
	/// table, a key that the table lacks is shown as it is (001's cards translate through it).
	/// </summary>
	public class Localizer
	{
		public HostContext State { get; set; }
		public ILifecycleComponent Presenter { get; set; }

		public string Translate(string key)
		{
			var table = ContentLoaders.Strings;
			string text = table == null || key == null ? null : table.Normalize(key);
			return string.IsNullOrEmpty(text) ? key : text;
		}
	}
}
