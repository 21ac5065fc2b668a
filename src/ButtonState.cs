namespace DalraVel
{
	public enum ButtonState
	{
		Normal,
		Pressed,
		On,
		Off,
	}
}
