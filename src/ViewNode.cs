using System;
using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// Base for scene nodes: subclasses supply geometry and per-kind update/refresh, and this class
	/// keeps the child list and attachment flags in step.
	/// </summary>
	// The UI's SceneNode is named ViewNode, because the model's node in SceneNode.cs keeps the name SceneNode.
	public abstract class ViewNode
	{
		#region abstracts
		
		public abstract void UpdateItem(CommandKind kind);
		public abstract void RefreshItem(CommandKind kind);
		
		public abstract NodeState State{get;set;}
		public abstract double Speed { get; set;}
		public abstract void SetSize(double width, double height);
		public abstract void SetPosition(double x, double y);		
		public abstract double X{get;set;}
		public abstract double Y{get;set;}
		public abstract double Width{get;set;}
		public abstract double Height{ get;set;}
		public abstract Bounds BoundsRect{get;}
		public abstract void TransitionBounds(double x, double y, double width, double height);
		public abstract void ResetBounds(double x, double y, double width, double height);
		#endregion
		
		#region virtuals
		public virtual void OnAttach(Effect effect, bool animate){}
		public virtual void OnDetach(Effect effect, bool animate){}
		public virtual void OnActivate(){}
		public virtual void OnDeactivate(){}
		public virtual void OnMessage(InputEvent message){}
		#endregion //virtuals
		
		/// <summary>
		/// Resets the given container to hidden, zero extent and detached with a fresh 32-character
		/// id (a Guid without dashes), and gives this node new empty child and item lists, dropping
		/// any earlier ones.
		/// </summary>
		public void InitializeContext(Container container)
		{
			container.IsVisible=false;
			container.Extent=new Size();
			container.Id=System.Guid.NewGuid().ToString().Replace("-","");
			this.Children=new System.Collections.Generic.List<HybridViewBase>();
			container.IsAttached=false;
			this.Items=new System.Collections.Generic.List<CommandKind>();
		}
		public bool IsVisible{ get; set;}
		public bool IsEnabled{ get; set;}
		public bool IsFocused{ get; set;}
		public bool IsDirty{ get; set;}
		
		protected string NodeId;
		public string Id{ get { return NodeId;}set { NodeId=value;}}

		public Container Parent{ get; set;}
		public string DebugName{ get; set;}
		public bool IsAttached{ get; set;}
		public Size Extent{ get; set;}
		protected virtual void OnLoad(){}
		protected virtual void OnWidthChanged(){}
		protected virtual void OnHeightChanged(){}
		/// <summary>
		/// Position is applied before size, so an override of SetSize sees the new X and Y.
		/// </summary>
		public void SetBounds(double x, double y, double width, double height)
		{ SetPosition(x, y); SetSize(width, height);}
		public void SetBounds(Bounds bounds)
		{
			SetBounds(bounds.Location.X, bounds.Location.Y, bounds.Size.Width, bounds.Size.Height);
		}
		/// <summary>
		/// A new value is built from the four properties on each read, so changing it does not move
		/// the node.
		/// </summary>
		public Bounds Bounds{get {return new Bounds(X, Y, Width, Height);}}
		public void TransitionBounds(Bounds bounds)
		{	TransitionBounds(bounds.Location.X, bounds.Location.Y, bounds.Size.Width, bounds.Size.Height);}
		public void ResetBounds(Bounds bounds)
		{	ResetBounds(bounds.Location.X, bounds.Location.Y, bounds.Size.Width, bounds.Size.Height);}
		
		public virtual string Label{ 
			get { return NodeLabel;}
			set { NodeLabel=value;}
		}protected string NodeLabel;
		
		/// <summary>
		/// Walks up the parent chain from node; depth 0 must be the first call, because only then
		/// is this node's own state checked (Normal, Speed above zero, parented and attached).
		/// </summary>
		protected bool IsEffectivelyActive(HybridViewBase node, int depth)
		{
			// With loaders inactive or empty, nothing counts as active at any depth.
			if(!ContentLoaders.IsActive || ContentLoaders.Count==0 )
				return false;
			if(depth==0)
			{
				if (!(State==NodeState.Normal && Speed>0 && Parent!=null && IsAttached))
					return false;
			}
			if(node==null)
				return false;
			// A node with this name ends the walk, and the answer is this node's own attachment,
			// not that node's.
			if(node.DebugName=="rlqm")
			{
				return IsAttached;
			}
			// A detached or parentless link anywhere in the chain makes the result false; a parent
			// that is not a HybridViewBase arrives as null and also gives false.
			if(node.Parent!=null && node.IsAttached)
				return this.IsEffectivelyActive(node.Parent as HybridViewBase, depth+1);
			return false;
		}
		
		protected List<CommandKind> Items;
		public void UpdateAll(List<CommandKind> kinds)
		{
			foreach (CommandKind item in kinds)
			{
				UpdateItem(item);
			}
		}
		public void RefreshAll()
		{
			// Kinds are refreshed in this fixed order, position and size before layout.
			var kinds = new List<CommandKind>(){ CommandKind.Position, CommandKind.Size, CommandKind.Visibility, CommandKind.Opacity, CommandKind.Rotation, CommandKind.Scale, CommandKind.Content, CommandKind.Style, CommandKind.Layout};
			foreach (var item in kinds)
			{
				RefreshItem(item);
			}
		}
		
		public List<HybridViewBase> Children;
		/// <summary>
		/// Sets Parent first and IsAttached last; the same child added twice appears twice in
		/// Children.
		/// </summary>
		protected void AddChild(HybridViewBase child,Container container)
		{
			child.Parent=container;
			Children.Add(child);
			child.IsAttached=true;
		}
		
		protected void RemoveChild(HybridViewBase child)
		{
			child.Parent = null;
			Children.Remove(child);
			child.IsAttached=false;
		}
		
		/// <summary>
		/// The index must lie between 0 and Children.Count, or Insert throws before IsAttached is
		/// set, leaving Parent already changed.
		/// </summary>
		protected void InsertChild(int index, HybridViewBase child,Container container)
		{
			child.Parent=container;
			Children.Insert(index,child);
			child.IsAttached = true;
		}
		protected void RemoveChildAt(int index)
		{
			// An index out of range throws here; a null entry is left in the list and skipped.
			HybridViewBase child=Children[index];
			if(child==null)
				return;
			child.Parent=null;
			Children.RemoveAt(index);
			child.IsAttached=false;
			
		}
		
		/// <summary>
		/// Clears IsAttached on every child but leaves each child's Parent set.
		/// </summary>
		protected void ClearChildren()
		{
			for(int i=0;i<Children.Count;i++)
			{
				Children[i].IsAttached=false;
			}
			Children.Clear();
		}
		/// <summary>
		/// Logs and then throws when the child has no DebugName, so every child must be named
		/// before this check.
		/// </summary>
		protected void ValidateName(HybridViewBase owner, HybridViewBase child)
		{
			if (string.IsNullOrEmpty(child.DebugName))
			{
				string message=string.Format("({0}:{1}) (pbd {2}):dclp.", owner.GetType(), owner.DebugName, child.GetType());
				
				ConsoleLogger.Error(message);
				throw new Exception(message);
			}
		}
	}
}
