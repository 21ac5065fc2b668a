namespace DalraVel
{
	/// <summary>
	/// A request on an element's option: Key is the element's Id, Target the option row, Parent the
	/// request it came through.
	/// </summary>
	public class SymbolNode
	{
		public string Key;
		public EntityBase Target;
		public SymbolNode Parent;

		/// <summary>
		/// Copies the chain of parents; the option rows are shared.
		/// </summary>
		public SymbolNode Clone()
		{
			return new SymbolNode { Key = Key, Target = Target, Parent = Parent == null ? null : Parent.Clone() };
		}
	}
}
