using System;

namespace DalraVel
{
	/// <summary>
	/// A source of price ticks: its counts, its value and its events.
	/// </summary>
	public interface ITickSource
	{
		event EventHandler<SurfaceChangedArgs> Ticked;
		event EventHandler<EventArgs> Reset;
		object Value { get; }
		int BidCount { get; }
		int AskCount { get; }
		int Depth { get; }
		void SetActive(bool active);
		void SetEnabled(bool enabled);
		void Subscribe(string symbol);
	}
}
