/*
 * Declares a serializable presentation that only passes FieldKind.Code10 to its base.
 */
using Newtonsoft.Json;
using System.Net.Sockets;
using System.Runtime.Serialization;

namespace DalraVel
{
	[DataContract(Name="TVT")]
	public class MonitorController : Presentation
	{
		public MonitorController():base(FieldKind.Code10)
		{
		}
	}

}
