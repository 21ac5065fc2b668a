using System.IO;

namespace DalraVel
{
	/// <summary>
	/// A storage root made for a storage choice and a media kind: the folder that its files are read from.
	/// ViewUtils.CreateHandler hands it out (as a Request or a ContentFolder in the first commit's names).
	/// </summary>
	public abstract class StorageBase
	{
		public ResponseEntry Entry { get; private set; }
		public MediaKind MediaKind { get; private set; }
		public string RootPath { get; protected set; }
		public DirectoryInfo RootDirectory { get; protected set; }

		protected StorageBase(ResponseEntry entry, MediaKind mediaKind)
		{
			Entry = entry;
			MediaKind = mediaKind;
		}
	}
}
