using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// An element of live controls: its controls, the values its sliders set (a final value once the finger
	/// lifts), the effects its dials set, and the button last activated and held.
	/// </summary>
	public class ImageWrapper : ElementWrapper
	{
		public class ControlList
		{
			public List<ChangeRecord> Items = new List<ChangeRecord>();
		}

		public ControlList Controls = new ControlList();
		public double Level;
		public double Amount;
		public double Rate;
		public double Offset;
		public bool IsFinal;
		public Effect FirstEffect;
		public Effect SecondEffect;
		public string Activated;
		public string Held;

		public ImageWrapper(ElementSource model, object context) : base(model, context)
		{
		}

		public Task ActivateAsync(string id) { Activated = id; return Task.CompletedTask; }
		public Task HoldAsync(string id) { Held = id; return Task.CompletedTask; }
		public void SetLevel(double value) { Level = value; }
		public void SetAmount(double value, bool final) { Amount = value; IsFinal = final; }
		public void SetRate(double value, bool final) { Rate = value; IsFinal = final; }
		public void SetOffset(double value) { Offset = value; }
		public void ApplyFirstEffect(Effect effect, bool final) { FirstEffect = effect; IsFinal = final; }
		public void ApplySecondEffect(Effect effect, bool final) { SecondEffect = effect; IsFinal = final; }
	}
}
