namespace DalraVel
{
	public enum DisplayFormat
	{
		SD_640_480,
	}
}
