using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// An element that lists debug entries (scenes) and shows the one chosen.
	/// </summary>
	public class LineElement : ElementWrapper
	{
		public class DebugList
		{
			public List<SceneDescription> Entries = new List<SceneDescription>();
		}

		public DebugList Debug = new DebugList();
		public string ShownEntry;

		public LineElement(ElementSource model, object context) : base(model, context)
		{
		}

		public void ShowEntry(string id)
		{
			ShownEntry = id;
		}
	}
}
