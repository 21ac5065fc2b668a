using System;

namespace DalraVel
{
	/// <summary>
	/// The status panel of a view binding.
	/// </summary>
	public interface IPollingTask : IDisposable
	{
		void Attach(ViewBinding owner);
	}
}
