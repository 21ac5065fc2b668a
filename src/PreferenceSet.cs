/*
 * Serializable display preferences. DisplayText picks one of three SessionState labels, with
 * Compact taking precedence over Active, and passes it through SessionState.PngFileName.
 */
using System.Runtime.Serialization;

namespace DalraVel
{
	[DataContract(Name="XAT")]
	public class PreferenceSet
	{
		[DataMember(Name="OI")]
		public bool Active;

		[DataMember(Name="EIE")]
		public bool Paused;

		[DataMember(Name="YIS")]
		public int Count;

		[DataMember(Name="YWI")]
		public bool Compact;

		[DataMember(Name="IEO")]
		public int Level;

		[DataMember(Name="VWE")]
		public string Tag;

		[DataMember(Name="ZAI")]
		public bool Hidden;

		[DataMember(Name="ZTI")]
		public int Order;

		/// <summary>
		/// Each new instance gets a fresh NewId tag, while deserialized instances keep their stored
		/// Tag.
		/// </summary>
		public PreferenceSet ()
		{
			Tag = SessionState.NewId ();
		}

		public string DisplayText {
			get {
				return Compact ? SessionState.PngFileName (SessionState.PrimaryLabel) : (Active ? SessionState.PngFileName (SessionState.SecondaryLabel) : SessionState.PngFileName (SessionState.TertiaryLabel));
			}
		}

		public void ToggleHidden ()
		{
			Hidden = !Hidden;
		}
	}
}
