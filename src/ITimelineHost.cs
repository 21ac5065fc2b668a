namespace DalraVel
{
	/// <summary>
	/// A row of a virtual list (ElementCollection): the width it needs and the width it is laid out at, its
	/// current (left) and pending (right) styles, its picture and state, and the list's bulk calls.
	/// </summary>
	public interface ITimelineHost : System.IDisposable
	{
		double RequiredWidth { get; }
		void LayoutPanels(double width);
		void SetCurrentState(Effect effect, bool apply, bool animate);
		void SetPendingState(Effect effect, bool apply, bool animate);
		void UpdateImage();
		void ApplyState();
		void Reset();
		void Start();
		void Stop();
		void Pause();
	}
}
