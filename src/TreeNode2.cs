/*
 * Recursive tree node: Children nests further TreeNode2 items. DataMember names fix the serialized
 * keys, so renaming these C# fields leaves the serialized form unchanged.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DalraVel
{
	[DataContract(Name = "WOE")]
	public class TreeNode2
	{
		[DataMember(Name="UUI")]
		public int Id;
		[DataMember(Name="UWI")]
		public string Title;
		[DataMember(Name="VAI")]
		public bool IsMarked;
		[DataMember(Name="WAI")]
		public bool IsCollapsed;
		[DataMember(Name="USO")]
		public Priority Target;
		[DataMember(Name="TW")]
		public List<TreeNode2> Children;
	}
}
