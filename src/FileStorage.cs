using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// The app's storage client, on files under Root, and the path context of the model
	/// (SessionState.Context): paths of the file tree are joined with backslashes and resolved to
	/// the platform's separator. Only the members that the app calls are served; the others throw
	/// NotSupportedException.
	/// </summary>
	public class FileStorage : IStorageClient
	{
		public string Root;

		public FileStorage(string root)
		{
			Root = root;
		}

		public object Tag { get; set; }

		public string ResolvePath(string path)
		{
			return path == null ? null : path.Replace('\\', Path.DirectorySeparatorChar);
		}

		/// <summary>
		/// Reads the whole file; a relative key is taken under Root. A missing file throws
		/// FileNotFoundException.
		/// </summary>
		public Task<string> GetAsync(string key)
		{
			return File.ReadAllTextAsync(Path.Combine(Root, ResolvePath(key)));
		}

		public string ResolveKey(string name) { throw new NotSupportedException(); }
		public Task SaveAsync(string value, string key) { throw new NotSupportedException(); }
		public void Save(string value, string key) { throw new NotSupportedException(); }
		public Task<string> LoadAsync(string key) { throw new NotSupportedException(); }
		public Task<string> QueryAsync(ResultItem item) { throw new NotSupportedException(); }
		public Task DeleteAsync(string key) { throw new NotSupportedException(); }
		public Task<List<TimestampedRecord>> ListEntriesAsync() { throw new NotSupportedException(); }
		public Task<List<SubtitleTrack>> ListChildrenAsync(ResultItem item) { throw new NotSupportedException(); }
		public Task UploadAsync(FieldKind kind, List<TreeNode> nodes, TreeNode2 target, string comment) { throw new NotSupportedException(); }
		public Task TransferAsync(TransferKind kind, FolderNode folder, List<TreeNode> nodes, int start, int count, TreeNode2 target, bool overwrite, string comment) { throw new NotSupportedException(); }
		public Task<bool> ValidateAsync(EntryInfo entry, string name, FileKind kind) { throw new NotSupportedException(); }
		public Task<bool> CanMoveAsync(TreeNode source, TreeNode target, FolderNode folder) { throw new NotSupportedException(); }
		public Task<bool> CanCopyAsync(FileNode source, FileNode target, FolderNode folder) { throw new NotSupportedException(); }
		public Task<bool> IsLockedAsync(TreeNode node, string user) { throw new NotSupportedException(); }
		public Task<bool> IsSameAsync(FolderNode first, FolderNode second) { throw new NotSupportedException(); }
	}
}
