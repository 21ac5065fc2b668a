using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// The app's runtime session: its resolver of views and presenters, its screen hosts, and the steps
	/// that the main menu, the screens and the options panel ask of it.
	/// </summary>
	public interface IRuntimeSession
	{
		IServiceLocator Resolver { get; }
		object Value { get; }
		event EventHandler<ItemEventArgs> Faulted;

		List<HostContext> ListSessions();
		LayoutHost Find(string key);
		Task LoadItemAsync(string key);
		ControlItem GetOrder(string key);
		ReadingSummary CreateQuery();

		Task OpenAsync2();
		Task CloseAsync();
		Task SubmitAsync();
		Task ReadAsync();
		Task WaitAsync(int period);
		Task SetStateAsync(string key, Visibility state);

		void Initialize();
		void Dispose();
		void Dispatch(object payload);
		void Apply(ItemKind preset);
		void Adjust(double offset);
		void SetRate(double rate, bool isFinal);
		void SetLevel(double level);
		void SetLevel(double level, bool isFinal);
		void SetCommand(DeviceHandle device, bool enabled);
		void ClearCommand(DeviceHandle device, bool enabled);
		void SetTag(string key, string value);
		void ReplaceOrder(ExecutionNode node, decimal value, string text);
		void SelectItem(string key);
		void gnmm(string key);
		void SetItem(string key, bool value);
		void Remove(string key);
		void SetVisible(bool visible);
		bool HasFills(string screen);
		bool HasPending(string screen);

		void Reset();
		void Reset4();
		void Pause();
		void Pause2();
		void Resume();
		void Load();
		void Reload2();
		void Refresh2();
		void Hold();
		void Activate();
		void Release();
		void Cancel();
		void Unlock();
		void Unlock2();
		void Clear();
		void Clear3();
		void Clear4();
		void Group();
		void Ungroup();
		void Begin();
	}
}
