namespace DalraVel
{
	/// <summary>
	/// A rule of a select menu (ContentLoaders.Rules), also shown as an image source: the menu's kind (ParentKind),
	/// the kind its entry picks and its badge.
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
