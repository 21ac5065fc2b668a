namespace DalraVel
{
	/// <summary>
	/// A rule of a condition, shown as an image source: the kind of its menu (ParentKind), the kind it picks
	/// and its badge.
	/// </summary>
	public class ConditionRule : DataSource
	{
		public OrderKind ParentKind;
		public OrderKind Kind;
		public HandleStyle Badge;

		public ConditionRule()
		{
		}

		public ConditionRule(OrderKind parentKind, OrderKind kind, HandleStyle badge)
		{
			ParentKind = parentKind;
			Kind = kind;
			Badge = badge;
		}
	}
}
