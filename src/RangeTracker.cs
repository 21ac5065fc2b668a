/*
 * Serializable record of ticks, width, height and three RecordSummary slots, where HasLeft and
 * HasRight report whether the side slots are set.
 */
using System.Runtime.Serialization;

namespace DalraVel
{
	[DataContract(Name="XUT")]
	public class RangeTracker : ThemeBase
	{
		[DataMember(Name="ZTT")]
		public long Ticks;

		[DataMember(Name="AUS")]
		public double Width;

		[DataMember(Name="YWE")]
		public double Height;

		[DataMember(Name="SIO")]
		public RecordSummary Left;

		[DataMember(Name="AEE")]
		public RecordSummary Current;

		[DataMember(Name="IXI")]
		public RecordSummary Right;

		/// <summary>
		/// Only Current is created here, so Left and Right start null.
		/// </summary>
		public RangeTracker ()
		{
			Current = new RecordSummary ();
		}

		public bool HasLeft {
			get {
				return Left != null;
			}
		}

		public bool HasRight {
			get {
				return Right != null;
			}
		}
	}
}
