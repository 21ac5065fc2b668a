using Android.Util;

namespace DalraVel
{
    /// <summary>
    /// Adds no behaviour of its own; it exists so a video player can be built from a context typed
    /// as object.
    /// </summary>
    public class ViewHost : VideoPlayer
    {
        /// <summary>	Constructor. </summary>
        ///
        /// <param name="context">	The context. </param>

        public ViewHost(object context)
            : base(context)
        { }
    }
}
