/*
 * Serializable summary of one record: start and end ticks, a tag, a score, and separate open and
 * closed flags.
 */
using System.Runtime.Serialization;

namespace DalraVel
{
	[DataContract(Name="VUT")]
	public class RecordSummary
	{
		[DataMember(Name="EYU")]
		public long StartTicks;

		[DataMember(Name="EOE")]
		public long EndTicks;

		[DataMember(Name="AIT")]
		public string Tag;

		[DataMember(Name="YWE")]
		public double Score;

		[DataMember(Name="TAI")]
		public bool IsOpen;

		[DataMember(Name="YAI")]
		public bool IsClosed;
	}
}
