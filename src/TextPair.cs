/*
 * Serializable pair of strings, Code and Label, with no behavior.
 */
using System.Runtime.Serialization;

namespace DalraVel
{
	[DataContract(Name="WET")]
	public class TextPair
	{
		[DataMember(Name="AOS")]
		public string Code;

		[DataMember(Name="ZAT")]
		public string Label;
	}
}
