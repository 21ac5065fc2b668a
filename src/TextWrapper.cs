using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// An element that lists the app's sources: it opens the main source, selects one, or removes one from
	/// ContentLoaders.Sources.
	/// </summary>
	public class TextWrapper : ElementWrapper
	{
		public bool IsMainOpen;
		public string Selected;

		public TextWrapper(ElementSource model, object context) : base(model, context)
		{
		}

		public Task OpenMainAsync() { IsMainOpen = true; return Task.CompletedTask; }
		public Task SelectAsync(string id) { Selected = id; return Task.CompletedTask; }

		public Task RemoveAsync(string id)
		{
			ContentLoaders.Sources.Items.RemoveAll(item => item.Id == id);
			return Task.CompletedTask;
		}
	}
}
