namespace DalraVel
{
	/// <summary>
	/// Looks a key up in the session's text table; a key that the table lacks is shown as it is.
	/// </summary>
	public class Localizer
	{
		public string Translate(string key)
		{
			var table = ContentLoaders.Strings;
			string text = table == null || key == null ? null : table.Normalize(key);
			return string.IsNullOrEmpty(text) ? key : text;
		}
	}
}
