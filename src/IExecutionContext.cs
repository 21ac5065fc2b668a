using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The view of the main menu (ActionDispatcher). Initialize and Dispose bracket each wait on the
	/// session (a busy view), apart from the IDisposable of its class.
	/// </summary>
	public interface IExecutionContext
	{
		string Name { get; }
		string Label { get; }
		Dictionary<string, ListItem3> Nodes { get; }
		void Attach(ActionDispatcher dispatcher);
		bool IsReady();
		bool CanExecute(ItemKind kind);
		void Initialize();
		void Dispose();
		void Reset();
		void SetNodes(List<ListItem3> nodes, bool replace);
		void Open();
		void Close();
		void Load();
		void Unload();
		void Start();
		void Stop();
		void Pause();
		void Resume();
		void Enable();
		void Disable();
		void SetLocked(bool locked);
		void SetActive(bool active);
		void SetFlags(bool first, bool second);
		void SelectItem(string key);
		void SetItemState(string key, bool state);
		void SetCount(string name, int count);
		void Publish(ChangeBatch<ListItem> batch);
		void Apply(ScreenRect source, ScreenRect target, Visibility visibility, bool animate, string key);
		void Bind(ScreenRect bounds);
		void Update();
		void Clear();
	}
}
