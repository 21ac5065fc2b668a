using System.Runtime.Serialization;

namespace DalraVel
{
	[DataContract]
	public class FolderResult : ResultItem
	{
		public FolderResult(string path, EntryInfo info) : base(path, info)
		{
		}
	}
}
