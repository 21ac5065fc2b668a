/*
 * Serializable ResultItem subtype bundling three data members under short contract names.
 */
using System.Runtime.Serialization;

namespace DalraVel
{
	[DataContract(Name = "ZTU")]
	public class TextHolder : ResultItem
	{
		[DataMember(Name="IWI")]
public ConfigInfo Header;
		[DataMember(Name="EZ")]
public SubtitleFile Detail;
		[DataMember(Name="ZY")]
public RadioGroup Summary;
		/// <summary>
		/// The constructor only forwards name and entry to ResultItem, leaving all three members
		/// unassigned.
		/// </summary>
		public TextHolder (string name, EntryInfo entry) : base(name,entry)
		{
		}
	}
}
