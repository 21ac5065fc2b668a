using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// The app's runtime session. It resolves views and presenters through its resolver, finds the
	/// screen hosts registered with it, keeps what the menus and screens set (connection, period,
	/// level, rate, offset, preset, commands, tags, orders, group states, the queue of dispatched work)
	/// and notes every step asked of it in Steps, in order.
	/// </summary>
	public class RuntimeSession : IRuntimeSession, IPipelineSource
	{
		public RuntimeSession(IServiceLocator resolver)
		{
			Resolver = resolver;
		}

		public event EventHandler<ItemEventArgs> Faulted;

		public IServiceLocator Resolver { get; private set; }
		public object Value { get; set; }

		/// <summary>
		/// The options panel's entries, by which GetOrder finds a tapped entry.
		/// </summary>
		public ElementModel Options { get; set; } = new ElementModel();
		public ReadingSummary Summary { get; set; } = new ReadingSummary();

		public List<string> Steps { get; } = new List<string>();
		public bool IsOpen { get; private set; }
		public bool IsBusy { get; private set; }
		public bool IsPaused { get; private set; }
		public bool IsLocked { get; private set; }
		public bool IsGrouped { get; private set; }
		public bool IsVisible { get; private set; }
		public int Period { get; private set; }
		public double Level { get; private set; }
		public double Rate { get; private set; }
		public double Offset { get; private set; }
		public ItemKind Preset { get; private set; }
		public string Current { get; private set; }
		public string Selected { get; private set; }
		public List<object> Queue { get; } = new List<object>();
		public List<object> Sent { get; } = new List<object>();
		public HashSet<string> Pending { get; } = new HashSet<string>();
		public HashSet<string> Fills { get; } = new HashSet<string>();
		public Dictionary<DeviceHandle, bool> Commands { get; } = new Dictionary<DeviceHandle, bool>();
		public Dictionary<string, string> Tags { get; } = new Dictionary<string, string>();
		public Dictionary<ExecutionNode, FrequencyInfo> Orders { get; } = new Dictionary<ExecutionNode, FrequencyInfo>();
		public Dictionary<string, Visibility> States { get; } = new Dictionary<string, Visibility>();
		public Dictionary<string, bool> Items { get; } = new Dictionary<string, bool>();

		/// <summary>
		/// The states of the screen hosts registered with this session.
		/// </summary>
		public List<HostContext> ListSessions()
		{
			return AppSettings.Hosts.Where(host => host.npqm == this).Select(host => host.lmmn).ToList();
		}

		/// <summary>
		/// The screen host of a key; null when none is registered with this session.
		/// </summary>
		public LayoutHost Find(string key)
		{
			return AppSettings.Hosts.Find(host => host.npqm == this && host.Key == key);
		}

		/// <summary>
		/// Opens the screen of a key: it becomes the current one and its processor runs.
		/// </summary>
		public Task LoadItemAsync(string key)
		{
			Current = key;
			LayoutHost host = Find(key);
			return host == null || host.Processor == null ? Task.CompletedTask : host.Processor.HandleCommandAsync(null);
		}

		public ControlItem GetOrder(string key)
		{
			return Options.lfnn.Find(item => item.Key == key);
		}

		public ReadingSummary CreateQuery()
		{
			return new ReadingSummary { qfdm = Summary.qfdm, bhdm = Summary.bhdm, pfdm = Summary.pfdm };
		}

		public Task OpenAsync2()
		{
			Step("OpenAsync2");
			IsOpen = true;
			return Task.CompletedTask;
		}

		public Task CloseAsync()
		{
			Step("CloseAsync");
			IsOpen = false;
			return Task.CompletedTask;
		}

		/// <summary>
		/// Sends the dispatched work; nothing is pending afterwards.
		/// </summary>
		public Task SubmitAsync()
		{
			Step("SubmitAsync");
			Sent.AddRange(Queue);
			Queue.Clear();
			Pending.Clear();
			return Task.CompletedTask;
		}

		public Task ReadAsync()
		{
			Step("ReadAsync");
			return Task.CompletedTask;
		}

		/// <summary>
		/// The session moves to a period (0 is the start).
		/// </summary>
		public Task WaitAsync(int period)
		{
			Step("WaitAsync");
			Period = period;
			return Task.CompletedTask;
		}

		public Task SetStateAsync(string key, Visibility state)
		{
			States[key] = state;
			return Task.CompletedTask;
		}

		/// <summary>
		/// Queues work; on a closed session an entry faults instead.
		/// </summary>
		public void Dispatch(object payload)
		{
			if (!IsOpen)
			{
				if (Faulted != null && payload is ListItem2)
				{
					Faulted(this, new ItemEventArgs((ListItem2)payload));
				}
				return;
			}
			Queue.Add(payload);
		}

		public void Initialize()
		{
			IsBusy = true;
		}

		public void Dispose()
		{
			IsBusy = false;
		}

		/// <summary>
		/// Applies a preset or position; the position markers follow it.
		/// </summary>
		public void Apply(ItemKind preset)
		{
			Preset = preset;
			AppSettings.brc = preset;
		}

		public void Adjust(double offset)
		{
			Offset = offset;
		}

		public void SetRate(double rate, bool isFinal)
		{
			Rate = rate;
		}

		public void SetLevel(double level)
		{
			Level = level;
		}

		public void SetLevel(double level, bool isFinal)
		{
			Level = level;
		}

		public void SetCommand(DeviceHandle device, bool enabled)
		{
			Commands[device] = enabled;
		}

		public void ClearCommand(DeviceHandle device, bool enabled)
		{
			Commands.Remove(device);
		}

		public void SetTag(string key, string value)
		{
			Tags[key] = value;
		}

		public void ReplaceOrder(ExecutionNode node, decimal value, string text)
		{
			Orders[node] = new FrequencyInfo { Value = value, Text = text };
		}

		public void SelectItem(string key)
		{
			Selected = key;
		}

		public void gnmm(string key)
		{
			SelectItem(key);
		}

		public void SetItem(string key, bool value)
		{
			Items[key] = value;
		}

		public void Remove(string key)
		{
			States.Remove(key);
			Items.Remove(key);
		}

		public void SetVisible(bool visible)
		{
			IsVisible = visible;
		}

		public bool HasFills(string screen)
		{
			return Fills.Contains(screen);
		}

		public bool HasPending(string screen)
		{
			return Pending.Contains(screen);
		}

		/// <summary>
		/// Back to the start: period, level, rate and offset 0.
		/// </summary>
		public void Reset()
		{
			Step("Reset");
			Period = 0;
			Level = Rate = Offset = 0;
		}

		public void Reset4()
		{
			Reset();
		}

		public void Pause()
		{
			Step("Pause");
			IsPaused = true;
		}

		public void Pause2()
		{
			Pause();
		}

		public void Resume()
		{
			Step("Resume");
			IsPaused = false;
		}

		public void Hold()
		{
			Step("Hold");
			IsLocked = true;
		}

		public void Release()
		{
			Step("Release");
			IsLocked = false;
		}

		public void Unlock()
		{
			Step("Unlock");
			IsLocked = false;
		}

		public void Unlock2()
		{
			Unlock();
		}

		public void Group()
		{
			Step("Group");
			IsGrouped = true;
		}

		public void Ungroup()
		{
			Step("Ungroup");
			IsGrouped = false;
		}

		public void Load()
		{
			Step("Load");
		}

		public void Reload2()
		{
			Step("Reload2");
		}

		public void Refresh2()
		{
			Step("Refresh2");
		}

		public void Activate()
		{
			Step("Activate");
		}

		public void Cancel()
		{
			Step("Cancel");
		}

		public void Clear()
		{
			Step("Clear");
		}

		public void Clear3()
		{
			Step("Clear3");
		}

		public void Clear4()
		{
			Step("Clear4");
		}

		public void Begin()
		{
			Step("Begin");
		}

		public void Pump(bool force)
		{
			Step("Pump");
		}

		private void Step(string name)
		{
			Steps.Add(name);
		}
	}
}
