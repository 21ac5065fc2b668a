/*
 * Lays out a node inside a given size: ArrangeIn builds an inner Layout frame through
 * SessionState.MakeFrame, inset by one UnitSize unless the node is expanded or the session is
 * active. It then sizes every cell and child against that frame. Constraint records are searched
 * by status and category.
 */
namespace DalraVel
{
	using System.Collections.Generic;
	
	using System.Runtime.Serialization;


	[DataContract(Name="EOS")]
	[KnownType(typeof(NodeTree))]
	[KnownType(typeof(Basket))]
	public abstract class LayoutNode
	{

		[DataMember(Name="SSO")]
		public bool HasBorder;

		
		[DataMember(Name="AEI")]
		public bool IsExpanded;
		
		
		[DataMember(Name="TS")]
		public LayoutFrame Layout;
		
		
		[DataMember(Name="YOS")]
		public FieldKind Role;

		
		[DataMember(Name="WOS")]
		public Coordinates Size;


		[DataMember(Name="WVO")]
		public List<BaseNode> Children;
		public RecordCollection Constraints;
		public List<LayoutOptions> Cells;
		
		
		public LayoutNode()
		{
			Constraints = new RecordCollection();
		}

		/// <summary>
		/// A null size returns at once and leaves Size and Layout unchanged. For example, with size
		/// 100x80 and unit 10, not flush: a bordered node gets frame (10,10,80,70), with only one
		/// unit taken off the bottom, and an unbordered node gets (10,10,80,60).
		/// </summary>
		public void ArrangeIn(Coordinates size)
		{
			if(size == null) return;
			Size = size.Clone();

			var unit = SessionState.UnitSize;
			var flush = IsExpanded || SessionState.IsActive;
			
			if(HasBorder)
			{
				Layout = SessionState.MakeFrame(
					flush?0:unit,
					flush?0:unit,
					Size.X - (flush?0:unit*2),
					Size.Y - (flush?0:unit));
			}
			else
			{
				Layout = SessionState.MakeFrame(
					flush?0:unit,
					flush?0:unit,
					Size.X - (flush?0:(2 * unit)),
					Size.Y - (flush?0:(2 * unit)));
			}
			
			
			if(Cells != null){
				foreach(var cell in Cells){
					cell.Rect =SessionState.HandleFrame(Layout.Size,cell.Mode);
				}
			}
			if(Children != null){
				foreach(var child in Children){
					child.Reference =SessionState.ComputeBoundsWithInset(Layout.Size,child.Descriptor,true);
				}
			}
		}


		/// <summary>
		/// Reuses the stored Size, so an earlier ArrangeIn must have set it; otherwise only the
		/// flag flips.
		/// </summary>
		public void ToggleExpanded()
		{
			IsExpanded = !IsExpanded;
			ArrangeIn(Size);
		}
		
		/// <summary>
		/// Returns the first record with that status, or null when that record is not a
		/// CyclicOption.
		/// </summary>
		public CyclicOption FindCommand(ResultCode status)
		{
			return Constraints.Records.Find(
				record => record.Status == status) as CyclicOption;
		}

		public EntityBase FindAnyCommand(ContentKind category)
		{
			return Constraints.Records.Find(
				record => record.Status == ResultCode.Code102 && record.Category == (category));
		}
	}



}
