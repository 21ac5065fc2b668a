using System;

namespace DalraVel
{
	/// <summary>
	/// The state of a cell, row or value event that a screen relays.
	/// </summary>
	public class EventInfo : EventArgs
	{
	}
}
