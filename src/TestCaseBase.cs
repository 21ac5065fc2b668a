using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DalraVel
{
    /// <summary>
    /// Page Controller.
    /// </summary>
    public abstract class TestCaseBase
    {
        /// <summary>
        /// Host context.
        /// </summary>
        protected HostContext Host;

        protected TypeMapFactory Writer;

        /// <summary>
        /// Test options.
        /// </summary>
        protected BenchmarkOptions Options;

        protected ResultLog Context;

        protected int Version;

        protected int Width;

        /// <summary>
        /// Collected assertion messages.
        /// </summary>
        protected List<string> Messages;

        /// <summary>
        /// For Run Test.
        /// </summary>
        public abstract void Prepare();

        /// <summary>
        /// Runs the test asynchronously.
        /// </summary>
        public abstract Task RunAsync();

        /// <summary>
        /// constructor.
        /// </summary>
        public TestCaseBase(BenchmarkOptions options, HostContext host)
        {
            this.Host = host;
            this.Writer = new TypeMapFactory();
            this.Options = options;
            // The version is copied from the options once, when the test is built, so later
            // changes to ghpp do not reach this test.
            this.Version = options.ghpp;
            this.Width = ContentLoaders.bcf;
            this.Messages = new List<string>();
        }

        /// <summary>
        /// Records a message when the two values differ.
        /// </summary>
        protected void AssertEqual(string name, object expected, object actual)
        {
            // The comparison is made on the ToString text, so values of different types with the
            // same text count as equal. A null expected or actual throws instead of being
            // recorded.
            if (expected.ToString() != actual.ToString())
            {
                // The message number is the list count plus one, padded to five characters, so
                // messages are numbered from 1 in the order they were added and line up in the
                // log.
                Messages.Add(string.Format("{0} - (rfg {1} hdhn != nmgp) : {2} != {3}", (Messages.Count + 1).ToString().PadLeft(5), name, expected.ToString(), actual.ToString()));
            }
        }

        /// <summary>
        /// Writes the collected messages to the log and clears them.
        /// </summary>
        protected void FlushMessages()
        {
            // The count is read before the messages are written. If there are no messages, only
            // the summary line is logged.
            ConsoleLogger.gbdm("".PadLeft(21) + (this.Messages.Count == 0 ? "hgln nbgp qdg." : string.Format("{0} nbgp bfg(s).", this.Messages.Count)));
            foreach (string message in this.Messages)
            { 
                ConsoleLogger.gbdm(message); 
            }
            // Clearing the list lets the same test flush again later without repeating earlier
            // messages or their numbers.
            this.Messages.Clear();
        }

        /// <summary>
        /// Creates an image cell for the given image.
        /// </summary>
        protected ImageCell CreateChart(string imageName)
        {
            ImageCell cell = new ImageCell(this.Host.Activity);
            cell.DebugName = "bnrp" + imageName;
            // Width is used for both sides of the cell, so every chart cell is a square placed at
            // the origin.
            cell.SetBounds(0, 0, this.Width, this.Width);
            cell.LoadImage(imageName);
            return cell;
        }

        /// <summary>
        /// Logs that a view has finished.
        /// </summary>
        protected void OnFinished(object sender, EventArgs e)
        {
            // If the sender is not a HybridViewBase, the "as" cast gives null and reading DebugName
            // then throws.
            ConsoleLogger.gbdm(string.Format(" --- dgpp : {0} --- ", (sender as HybridViewBase).DebugName));
        }
    }   
}
