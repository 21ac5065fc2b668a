/*
 * Serves a fixed value and counts derived from one size set at construction; SetActive, SetEnabled
 * and Subscribe do nothing.
 */
using System;

namespace DalraVel
{
    public class StaticTickSource : ITickSource
    {
        private object item;
        private int size;

        public event EventHandler<SurfaceChangedArgs> Ticked;

        public event EventHandler<EventArgs> Reset;

        public void SetActive(bool active)
        {
        }

        public object Value
        {
            get { return item; }
        }

        public void SetEnabled(bool enabled)
        {
        }

        public int BidCount
        {
            get { return size; }
        }

        public int AskCount
        {
            // Integer division: a size of 5 gives 2 asks, and a size of 1 gives 0.
            get { return size / 2; }
        }

        public int Depth
        {
            get { return size * 2; }
        }

        public void Subscribe(string symbol)
        {
        }

        public StaticTickSource(object value, int count)
        {
            item = value;
            size = count;
        }

        /// <summary>
        /// Reset is raised before Ticked, and Ticked only when the flag is true, with a fixed
        /// rectangle (0, 0, 200, 300) and triangle mode; null checks skip events with no
        /// subscribers.
        /// </summary>
        private void RaiseEvents(Boolean ticked)
        {
            if (Reset != null)
                Reset(this, new EventArgs());
            if (ticked)
                if (Ticked != null)
                    Ticked(this, new SurfaceChangedArgs(new ScreenRect(0, 0, 200, 300), SurfaceMode.TRIANGLE));
        }
    }
}
