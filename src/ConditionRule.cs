namespace DalraVel
{
	/// <summary>
	/// A rule of a select menu (ContentLoaders.Rules): the menu's kind (ParentKind) and the kind its entry picks.
	/// </summary>
	public class ConditionRule
	{
		public OrderKind ParentKind;
		public OrderKind Kind;
	}
}
