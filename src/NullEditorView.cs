/*
 * Implements IExecutionContext with no behaviour: every object and string getter returns null,
 * finders return null, CanExecute returns false, IsReady returns true, and every other method does
 * nothing. Callers can hold it where a context is required without any effect taking place, but
 * they must tolerate the null results.
 */
using System;
using System.Collections.Generic;
using DalraVel;

namespace DalraVel
{
	public class NullEditorView : IExecutionContext, IDisposable
	{
		private bool disposed;

		public object Data
		{
			get
			{
				return null;
			}
			// Assigned values are discarded; the getter keeps returning null.
			set
			{
			}
		}

		public object Owner
		{
			get
			{
				return null;
			}
		}

		public object Parent
		{
			get
			{
				return null;
			}
		}

		public object Root
		{
			get
			{
				return null;
			}
		}

		public object Scope
		{
			get
			{
				return null;
			}
		}

		public IComponentHost Component
		{
			get
			{
				return null;
			}
		}

		public string Name
		{
			get
			{
				return null;
			}
		}

		public string Label
		{
			get
			{
				return null;
			}
		}

		public bool CanExecute(ItemKind kind)
		{
			return false;
		}

		public Dictionary<string, ListItem3> Nodes
		{
			get
			{
				return null;
			}
		}

		public ScreenRect Settings
		{
			get
			{
				return null;
			}
		}

		public void Attach(ActionDispatcher dispatcher)
		{
		}

		public void Initialize()
		{
		}

		/// <summary>
		/// The explicit interface Dispose is empty and separate from the public Dispose below, so a
		/// call through IExecutionContext does not set the disposed flag.
		/// </summary>
		void IExecutionContext.Dispose()
		{
		}

		public void SetNodes(List<ListItem3> nodes, bool replace)
		{
		}

		public void ApplyNode(ItemState state, ListItem3 node)
		{
		}

		public void Enable()
		{
		}

		public void Disable()
		{
		}

		public void SetLocked(bool locked)
		{
		}

		public void Load()
		{
		}

		public void Unload()
		{
		}

		public void Start()
		{
		}

		public void Stop()
		{
		}

		public void Pause()
		{
		}

		public void Resume()
		{
		}

		public void Transition(ItemKind from, double duration, ItemKind to)
		{
		}

		public void Reset()
		{
		}

		public void ToggleNode(bool expanded, ListItem3 node)
		{
		}

		public void SetNodeEnabled(bool enabled, ListItem3 node)
		{
		}

		public void ApplyCommand(DeviceHandle device, ListItem3 node)
		{
		}

		public void SetFlags(bool first, bool second)
		{
		}

		public void SetActive(bool active)
		{
		}

		public void SelectItem(string key)
		{
		}

		public void SetItemState(string key, bool state)
		{
		}

		public void Publish(ChangeBatch<ListItem> batch)
		{
		}

		public ListItem3 FindNode(LabelKind kind)
		{
			return null;
		}

		public ListItem3 FindNodeIn(LabelKind kind, ControlKind control)
		{
			return null;
		}

		public string ReadKey(ControlKind control, string key)
		{
			return null;
		}

		public void Clear()
		{
		}

		public void Update()
		{
		}

		public void Refresh()
		{
		}

		public void Apply(ScreenRect source, ScreenRect target, Visibility visibility, bool animate, string key)
		{
		}

		public void Begin()
		{
		}

		public void Finish()
		{
		}

		public void Open()
		{
		}

		public void Close()
		{
		}

		public void SetCount(string name, int count)
		{
		}

		public void Bind(ScreenRect bounds)
		{
		}

		/// <summary>
		/// Reports ready, so callers that wait on readiness are never held back.
		/// </summary>
		public bool IsReady()
		{
			return true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Holds no resources; repeated calls only check and set the flag.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}
			disposed = true;
		}

		~NullEditorView()
		{
			Dispose(false);
		}
	}
}
