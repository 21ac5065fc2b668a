/*
 * Adapts a System.IO.Stream to TextSource, forwarding length, position, seeking and reads to it,
 * with StreamOrigin turned into a SeekOrigin by ContentLoaders.ToSeekOrigin. The adapter owns the
 * stream and disposes it in Dispose.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace DalraVel
{
    /// <summary>
    /// Stream impl para Android.
    /// </summary>
    public class StreamAdapter : TextSource, IDisposable
    {
        /// <summary>
        /// Stream.
        /// </summary>
        private Stream stream;

        #region Control de estado

        private bool disposed = false;

        #endregion

        /// <summary>
        /// A source that is not a Stream throws InvalidCastException here; null passes the cast,
        /// and later members then throw NullReferenceException.
        /// </summary>
        public StreamAdapter(object source) {

            stream = (Stream)source;
        }

        /// <summary>
        /// Non-seekable streams throw NotSupportedException for Length, Position and Seek.
        /// </summary>
        public long Length {
            get {
                return stream.Length;
            }
        }

        public long Position {
            get {
                return stream.Position;
            }
            set {
                stream.Position = value;
            }
        }

        public long Seek(long offset, StreamOrigin origin) {
            return stream.Seek(offset, ContentLoaders.ToSeekOrigin(origin));
        }

        /// <summary>
        /// May return fewer bytes than count, and 0 at the end of the stream.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count) {
            return stream.Read(buffer, offset, count);
        }

        public Task<int> ReadAsync(byte[] buffer, int offset, int count) {
            return stream.ReadAsync(buffer, offset, count);
        }

        #region IDisposable implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Only an explicit Dispose closes the stream; the finalizer path just sets the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed and unmanaged resources.
                if (disposing)
                {
                    stream.Dispose();
                }

                // Note disposing has been done.
                disposed = true;
            }
        }

        ~StreamAdapter()
        {
            Dispose(false);
        }

        #endregion
    }
}
