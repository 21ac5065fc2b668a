/*
 * Key-addressed string storage with save, load, get, query, delete and listing calls, alongside
 * tree operations that upload or transfer TreeNode lists into a TreeNode2 target, and async
 * yes-or-no checks on entries, moves, copies, locks and folder identity. Save and ResolveKey are
 * the only synchronous methods; the rest return a Task.
 */
namespace DalraVel
{
    public interface IStorageClient
    {
        /// <summary>
        /// Untyped slot, so whoever reads it must cast it back to the type the writer stored.
        /// </summary>
        object Tag { get; set; }
        string ResolveKey (string name);
        /// <summary>
        /// Value comes before key here and in Save, so swapping two string arguments still
        /// compiles.
        /// </summary>
        System.Threading.Tasks.Task SaveAsync (string value,string key);
        void Save(string value, string key);
        System.Threading.Tasks.Task<string> LoadAsync(string key);
        System.Threading.Tasks.Task<string> GetAsync(string key);
        System.Threading.Tasks.Task<string> QueryAsync(ResultItem item);
        System.Threading.Tasks.Task DeleteAsync (string key);
        System.Threading.Tasks.Task<System.Collections.Generic.List<TimestampedRecord>> ListEntriesAsync ();
        System.Threading.Tasks.Task<System.Collections.Generic.List<SubtitleTrack>> ListChildrenAsync(ResultItem item);
        System.Threading.Tasks.Task UploadAsync(FieldKind kind, System.Collections.Generic.List<TreeNode> nodes, TreeNode2 target,string comment);
        System.Threading.Tasks.Task TransferAsync (TransferKind kind, FolderNode folder,System.Collections.Generic.List<TreeNode> nodes,int start,int count,TreeNode2 target,bool overwrite, string comment);
        System.Threading.Tasks.Task<bool> ValidateAsync (EntryInfo entry, string name, FileKind kind);
        System.Threading.Tasks.Task<bool> CanMoveAsync (TreeNode source,TreeNode target,FolderNode folder);
        System.Threading.Tasks.Task<bool> CanCopyAsync (FileNode source,FileNode target,FolderNode folder);
        System.Threading.Tasks.Task<bool> IsLockedAsync (TreeNode node,string user );
        System.Threading.Tasks.Task<bool> IsSameAsync (FolderNode first,FolderNode second);
    }
}
