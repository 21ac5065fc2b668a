/*
 * Serializable ResultItem subtype holding one Coordinates value, stored under short contract
 * names.
 */
using System.Runtime.Serialization;

namespace DalraVel
{
	[DataContract(Name = "XSU")]
	public class BasicRecord : ResultItem
	{
		[DataMember(Name="WYI")]
		public Coordinates Note;
		public BasicRecord (string name, EntryInfo entry) : base(name,entry)
		{
		}
	}
}
