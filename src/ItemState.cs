namespace DalraVel
{
	// ItemState: the drawn state of a screen control (002); 001's cards read it as their rank state too.
	public enum ItemState
	{
		Normal, Pressed, Active, First, Last, FirstInnerScreen, InnerScreen, Single, Multi, codriverMark,
		copilotMark, hide, beg, remove
	}
}
