/*
 * Serves as the base for scene nodes with a selected frame, margins and constraint records
 * attached to sides. The Add*Constraint methods tag each record with a side in Route.
 * RebuildActiveSides turns those tags into ActiveSides, and RecalculateInsets reads ActiveSides to
 * inset the usable area by one UnitSize per constrained side. ApplyOverflow enforces a minimum
 * size, fits Frame.Selected inside Frame.Current, and then refreshes cell and child layouts and
 * the insets in that order. Small data-contract classes that wrap a ResultItem follow.
 */
namespace DalraVel
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;
	
	using Newtonsoft.Json;
	
	
	[DataContract(Name = "AZO")]
	[KnownType(typeof(DocumentModel))]
	[KnownType(typeof(Presentation))]
	public abstract class SceneNode
	{
		[DataMember(Name="VVT")]
		public FieldKind Kind;
		
		
		/// <summary>
		/// Each new instance gets a fresh id from SessionState.NewId through this field
		/// initializer.
		/// </summary>
		[DataMember(Name="VWE")]
		public string Id = SessionState.NewId();
		
		
		[DataMember(Name="ZAT")]
		public string Label;
		
		
		[DataMember(Name="UEO")]
		public SelectionState Frame = new SelectionState();

		
		[DataMember(Name="ZIS")]
		public Switch Visibility = Switch.On;
		
		
		[DataMember(Name="AES")]
		public FlagKind Alignment;
		
		
		[DataMember(Name="XVO")]
		public FlagKind Orientation;
		
		
		[DataMember(Name="YTE")]
		public PanelLayout Style;
		
		
		[DataMember(Name="ESE")]
		public double MarginLeft;
		


		[DataMember(Name="YVO")]
		public double MarginTop;
		
		
		[DataMember(Name="UVO")]
		public double MarginRight;
		
		
		[DataMember(Name="OVO")]
		public double MarginBottom;
		
		
		[DataMember(Name="VVO")]
		public double Weight;


		[DataMember(Name="WVO")]
		public List<BaseNode> Children = new List<BaseNode>();
		public RecordCollection Constraints = new RecordCollection();
		public List<LayoutOptions> Cells = new List<LayoutOptions>();

		public Dimensions Origin;
		/// <summary>
		/// Derived from Constraints and rebuilt only by RebuildActiveSides, so it goes stale after
		/// constraints are added until that is called.
		/// </summary>
		public List<PhaseKind> ActiveSides = new List<PhaseKind>();
		
		
		public Rect Insets;
		
		
		
		
		
		
		
		
		public bool IsDirty;




		public SceneNode()
		{
			
		}
		
		public SceneNode(FieldKind kind)
		{
			Kind = kind;
		}
		
		private DocumentModel Document
		{get;set;}


		public string KindName
		{
			get
			{
				return SessionState.PngFileName(Kind.ToString());
			}
		}
		
		public virtual void Refresh()
		{
			
		}
		
		/// <summary>
		/// Routes map sides as left Default, top Code1, right Code2, bottom Code3, and
		/// RecalculateInsets reads the same mapping; null entities are ignored.
		/// </summary>
		public void AddLeftConstraint(EntityBase entity)
		{
			if(entity != null)
			{
				entity.Route = PhaseKind.Default;
				Constraints.Records.Add(entity);
			}	
		}

		public void AddTopConstraint(EntityBase entity)
		{
			if(entity != null)
			{
				entity.Route = PhaseKind.Code1;
				Constraints.Records.Add(entity);
			}	
		}
		public void AddRightConstraint(EntityBase entity)
		{
			if(entity != null)
			{
				entity.Route = PhaseKind.Code2;
				Constraints.Records.Add(entity);
			}	
		}
		public void AddBottomConstraint(EntityBase entity)
		{
			if(entity != null)
			{
				entity.Route = PhaseKind.Code3;
				Constraints.Records.Add(entity);
			}	
		}

		/// <summary>
		/// Builds a new list in the order left, top, right, bottom, with each side listed once
		/// whatever the number of records on it.
		/// </summary>
		public void RebuildActiveSides()
		{
			ActiveSides = new List<PhaseKind>();
			
			
			if(Constraints.Records.Exists(c=>c.Route==PhaseKind.Default))
			{
				ActiveSides.Add(PhaseKind.Default);
			}
			if(Constraints.Records.Exists(c=>c.Route==PhaseKind.Code1))
			{
				ActiveSides.Add(PhaseKind.Code1);
			}
			if(Constraints.Records.Exists(c=>c.Route==PhaseKind.Code2))
			{
				ActiveSides.Add(PhaseKind.Code2);
			}
			if(Constraints.Records.Exists(c=>c.Route==PhaseKind.Code3))
			{
				ActiveSides.Add(PhaseKind.Code3);
			}
		}
		
		public void ToggleOrientation()
		{
			// Any value other than the default becomes the default, so only the default switches
			// to Code1.
			Orientation = Orientation == default(FlagKind) ? FlagKind.Code1 : default(FlagKind);
		}

		public void ToggleVisibility()
		{
			// The default value becomes 1 and any other value becomes 0; insets are then
			// recomputed because they depend on Visibility.
			Visibility = (Switch)(Visibility == default(Switch) ? 1 : 0);

			RecalculateInsets();
		}


		public void RecalculateInsets()
		{
			// When flush, every inset is zero whatever the constraints; otherwise a side is inset
			// only if ActiveSides lists it.
			var flush = SessionState.IsActive || Visibility == Switch.On;
	
			var left = flush || !ActiveSides.Contains(PhaseKind.Default) ? 0 : SessionState.UnitSize;
			var top = flush || !ActiveSides.Contains(PhaseKind.Code1) ? 0 : SessionState.UnitSize;
			var right = flush || !ActiveSides.Contains(PhaseKind.Code2) ? 0 : SessionState.UnitSize;
			var bottom = flush || !ActiveSides.Contains(PhaseKind.Code3) ? 0 : SessionState.UnitSize;

			// MaxX takes away left and right, MaxY top and bottom. For example, with width 100, unit
			// 10 and only top constrained, MaxX is 100 and MaxY loses 10.
			Insets = new Rect()
			{
				MinX = 0 + left,
				MinY = 0 + top,
				MaxX = Frame.Selected.Size.X - left - right,
				MaxY = Frame.Selected.Size.Y - top - bottom

			};
			
			
			
			
		}




		
		
		/// <summary>
		/// Returns the first record with that status, or null when that record is not a
		/// CyclicOption; the overloads below also match the label or the initial status.
		/// </summary>
		public CyclicOption FindCommand(ResultCode status)
		{
			return Constraints.Records.Find(
				record => record.Status == status) as CyclicOption;
		}
		
		public CyclicOption FindCommand(ResultCode status,string label)
		{
			return Constraints.Records.Find(
				record => record.Status == status && record.Label == label) as CyclicOption;
		}
		
		public CyclicOption FindCommand(ResultCode status,ResultCode initialStatus)
		{
			return Constraints.Records.Find(
				record => (record.Status == status && record.InitialStatus == initialStatus)) as CyclicOption;
		}
		
	
		
		/// <summary>
		/// Matches status Code121 in the given category and yields null when that record is not a
		/// LabelItemBase.
		/// </summary>
		public LabelItemBase FindIntegerCommand(ContentKind category)
		{
			return Constraints.Records.Find(
				record => (record.Status == ResultCode.Code121 && record.Category == category)) as LabelItemBase;
		}
		
		
		
		public StyledItem FindStyledItem(ContentKind category)
		{
			return Constraints.Records.Find(
				record => (record.Status == ResultCode.Code10 && record.Category == (category))) as StyledItem;
		}
		
		public StyledItem FindStyledItem(ContentKind category,string label)
		{
			return Constraints.Records.Find(
				record => record.Status == ResultCode.Code10 && record.Category == category && record.Label == label) as StyledItem;
		}
		
		
		public RangeItem FindRangeItem(ContentKind category)
		{
			return Constraints.Records.Find(
				record => record.Status == ResultCode.Code105 && record.Category == category) as RangeItem;
		}
		
		
		public RangeItem FindRangeItem(ContentKind category,string label)
		{
			return Constraints.Records.Find(
				record => record.Status == ResultCode.Code105 && record.Category == category && record.Label == label) as RangeItem;
		}
		
		public RangeItem FindRangeItem(ContentKind category,ErrorKind tag)
		{
			return Constraints.Records.Find(
				record => record.Status == ResultCode.Code105 && record.Category == category && record.Tag == tag) as RangeItem;
		}
		
		/// <summary>
		/// Returns the match as EntityBase without a cast, so any record type with status Code102
		/// qualifies.
		/// </summary>
		public EntityBase FindAnyCommand(ContentKind category)
		{
			return Constraints.Records.Find(
				record => record.Status == ResultCode.Code102 && record.Category == category);
		}
		
		public EntityBase FindAnyCommand(ContentKind category,string label)
		{
			return Constraints.Records.Find(
				record => record.Status == ResultCode.Code102 && record.Category == category && record.Label == label);
		}
		public EntityBase FindAnyCommand(ContentKind category,ErrorKind tag)
		{
			return Constraints.Records.Find(
				record => record.Status == ResultCode.Code102 && record.Category == category && record.Tag == tag);
		}
		
		
		
		
		
		/// <summary>
		/// Negative coordinates are moved to 0 first, and then the size is shrunk so the far edge
		/// ends at Frame.Current; for example, Current X 100, Width 80 and Size X 40 give Size X
		/// 20. The position is never moved here.
		/// </summary>
		protected void ClampToBounds()
		{
			if(Frame.Selected.Position.Width<0)
			{
				Frame.Selected.Position.Width = 0;
			}
			if(Frame.Selected.Position.Height<0)
			{
				Frame.Selected.Position.Height = 0;
			}
			
			if(Frame.Selected.Position.Width+Frame.Selected.Size.X>Frame.Current.X)
			{
				Frame.Selected.Size.X = Frame.Current.X-Frame.Selected.Position.Width;
			}
			if(Frame.Selected.Position.Height+Frame.Selected.Size.Y>Frame.Current.Y)
			{
				Frame.Selected.Size.Y = Frame.Current.Y-Frame.Selected.Position.Height;
			}
		}

		/// <summary>
		/// With enforceMinimum, a side shorter than TripleUnit grows to it. For stages Option7,
		/// Option1 and Option5 the left edge moves left, and for Option8, Option1 and Option2 the
		/// top edge moves up, so the opposite edge stays put. For example, TripleUnit 30, Size X
		/// 20, Width 50 and Option7 give Width 40 and Size X 30.
		/// </summary>
		protected void ApplyOverflow(Stage stage,bool enforceMinimum)
		{
			if(Frame.Selected.Size.X < SessionState.TripleUnit & enforceMinimum)
			{
				
				if(
					stage == Stage.Option7 ||
					stage == Stage.Option1 ||
					stage == Stage.Option5 
					)
					
				{
					Frame.Selected.Position.Width -= SessionState.TripleUnit - Frame.Selected.Size.X;
				}
				
				Frame.Selected.Size.X = SessionState.TripleUnit;
			}
			if(Frame.Selected.Size.Y < SessionState.TripleUnit & enforceMinimum)
			{
				if(
					stage == Stage.Option8 ||
					stage == Stage.Option1 ||
					stage == Stage.Option2
					)
				{
					Frame.Selected.Position.Height -= SessionState.TripleUnit - Frame.Selected.Size.Y;
				}
				
				Frame.Selected.Size.Y = SessionState.TripleUnit;
			}
			if(Frame.Selected.Position.Width < 0)
			{
				Frame.Selected.Position.Width = 0;
			}
			if(Frame.Selected.Position.Height < 0)
			{
				Frame.Selected.Position.Height = 0;
			}
			
			// A frame that fits is shifted back inside; for example, Current X 100, Width 80 and
			// Size X 30 shift Width to 70. A frame wider than Current is pinned to 0 and cut to
			// Current.
			if(Frame.Selected.Position.Width + Frame.Selected.Size.X > Frame.Current.X)
			{
				if(Frame.Selected.Size.X <= Frame.Current.X)
				{
					Frame.Selected.Position.Width -=  Frame.Selected.Position.Width  + Frame.Selected.Size.X - Frame.Current.X;
				}
				else
				{
					Frame.Selected.Position.Width = 0;
					Frame.Selected.Size.X = Frame.Current.X;
				}
			}
			if(Frame.Selected.Position.Height + Frame.Selected.Size.Y > Frame.Current.Y)
			{
				if(Frame.Selected.Size.Y <= Frame.Current.Y)
				{
					Frame.Selected.Position.Height -= Frame.Selected.Position.Height +Frame.Selected.Size.Y - Frame.Current.Y;
				}
				else
				{
					Frame.Selected.Position.Height = 0;
					Frame.Selected.Size.Y = Frame.Current.Y;
				}
			}	
			// Marks the frame expanded only when it fills Frame.Current exactly, after every
			// adjustment above.
			Frame.Selected.IsExpanded = Frame.Selected.Size.X == Frame.Current.X && Frame.Selected.Size.Y == Frame.Current.Y;
			UpdateChildLayouts();
			
			RecalculateInsets();
		}
		
		/// <summary>
		/// Uses ComputeBounds without an inset against Frame.Selected.Size, so it must run after
		/// the size is final.
		/// </summary>
		private void UpdateChildLayouts()
		{
			foreach(var cell in Cells)
			{
				cell.Rect =SessionState.HandleFrame(Frame.Selected.Size,cell.Mode);
			}
			foreach(var child in Children)
			{
				child.Reference =SessionState.ComputeBounds(Frame.Selected.Size,child.Descriptor);
			}
		}
		
		
	}


	/// <summary>
	/// Each of these classes carries one ResultItem, and some add an amount, unit, precision or
	/// count.
	/// </summary>
	[DataContract(Name = "VV")]
	public class ValueNode
	{
		[DataMember(Name = "VOO")]
		public ResultItem Value;
	}
	[DataContract(Name = "WXE")]
	public class NumberNode
	{
		[DataMember(Name = "VOO")]
		public ResultItem Value;

		[DataMember(Name = "IEO")]
		public double Amount;
	}
	[DataContract(Name = "IZE")]
	public class FlagNode
	{
		[DataMember(Name = "VOO")]
		public ResultItem Value;
	}
	[DataContract(Name = "ISI")]
	public class ComplexNode
	{

		[DataMember(Name = "VOO")]
		public ResultItem Value;
		
		[DataMember(Name = "USI")]
		public RegionKind Unit;
		
		[DataMember(Name = "YAE")]
		public int Precision;
		
		[DataMember(Name = "IEO")]
		public decimal Amount;
		
		[DataMember(Name = "WII")]
		public int Count;
	}
	[DataContract(Name = "IAO")]
	public class TextNode
	{
		[DataMember(Name = "VOO")]
		public ResultItem Value;
	}
	[DataContract(Name = "EUT")]
	public class AmountNode
	{
		[DataMember(Name = "VOO")]
		public ResultItem Value;

		[DataMember(Name = "IEO")]
		public double Amount;
	}
}
