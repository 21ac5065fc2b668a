/*
 * Holds a themed color as HSV with an optional tween, plus a list wrapper that skips duplicates
 * and an abstract serializable base. ThemeState converts between its stored HsvColor and RgbColor
 * on every Color access, so each animated frame goes from RGB to HSV and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
namespace DalraVel
{
	#region ThemeState


	[DataContract( Name = "OIU" )]
	public class ThemeState
	{
		[DataMember( Name = "YW" )]
		public HsvColor BaseHsv;
		[DataMember( Name = "AO" )]
		public ColorTween Animation;
		[DataMember( Name = "AOE" )]
		public ToggleState Mode;
		[DataMember( Name = "ZXO" )]
		public ChangeKind Kind;

		public ThemeState()
		{
			BaseHsv = new HsvColor(0, 0, 0);
		}
		public RgbColor Color
		{
			get { return new RgbColor(BaseHsv); }
			set
			{
				BaseHsv = new HsvColor(value);
			}
		}
		public void SetKind(ChangeKind kind)
		{
			Kind = kind;
			// Only Removed disables; every other kind enables.
			Mode = (Kind == ChangeKind.Removed) ? ToggleState.Disabled : ToggleState.Enabled;
		}
		/// <summary>
		/// BaseHsv is copied but Animation is shared, so animating either clone advances the same
		/// tween.
		/// </summary>
		public ThemeState Clone()
		{
			return new ThemeState()
			{
				BaseHsv = this.BaseHsv.Clone(),
				Mode = this.Mode,
				Kind = this.Kind,
				Animation = this.Animation
			};
		}
		public void BeginAnimation()
		{
			this.Animation = new ColorTween();
			this.Animation.Start(Color.Clone());
		}
		public void Animate(ThemeState state)
		{
			if (Animation != null)
			{
				var c = Animation.GetColor(state);
				this.Color = c;
			}
		}
	}
	#endregion

	public class UniqueList<T>
	{
		private List<T> _items;
		public List<T> Items
		{
			get { return _items; }
		}
		public int Count
		{
			get { return _items.Count; }
		}
		public UniqueList()
		{
			_items = new List<T>();
		}
		public UniqueList(T item)
			: this()
		{
			this.Add(item);
		}
		public UniqueList(List<T> items)
			: this()
		{
			this.AddRange(items);
		}
		/// <summary>
		/// Skips null and anything Contains already finds, using a linear scan on each add. Items
		/// exposes the inner list, so adding to it directly bypasses this check.
		/// </summary>
		public void Add(T item) { if ( !_items.Contains(item) && item!=null )_items.Add(item); }

		public void AddRange(List<T> items) { foreach ( var entry in items ) { this.Add(entry); } }
	}
	[DataContract( Name = "EIU" )]
	[KnownType( typeof( RangeTracker ) )]
	public abstract class ThemeBase
	{
		protected ThemeBase()
		{
		}
	}
}
