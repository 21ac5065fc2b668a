namespace DalraVel
{
	/// <summary>
	/// The kind of a live control: a button, a chart, a slider (amount, level, rate, offset) or an effect dial.
	/// </summary>
	public enum NodeKind
	{
		Button,
		Chart,
		Amount,
		Level,
		Rate,
		Offset,
		Effect,
	}
}
