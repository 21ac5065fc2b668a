/*
 * Declares a serializable presentation that only passes FieldKind.Code8 to its base.
 */
using Newtonsoft.Json;
using System.Net.Sockets;
using System.Runtime.Serialization;

namespace DalraVel
{
	[DataContract(Name="VAT")]
	public class TertiaryController : Presentation
	{
		public TertiaryController():base(FieldKind.Code8)
		{
		}
	}
}
