/*
 * Disposable byte source with a length, a settable position, Seek measured from a SeekOrigin2
 * point, and async reads into a caller's buffer.
 */
namespace DalraVel
{

	public interface IByteStream:System.IDisposable
	{
        long Length { get;}
		long Position { get; set; }
		long Seek (long offset, SeekOrigin2 origin);
        System.Threading.Tasks.Task<int> ReadAsync(byte[] buffer, int offset, int count);
    }
}
