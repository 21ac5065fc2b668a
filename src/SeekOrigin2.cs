/*
 * Three reference points for IByteStream.Seek offsets: Begin, Current and End.
 */
namespace DalraVel
{


    public enum SeekOrigin2
    {
        Begin,
        Current,
        End
    }
}
