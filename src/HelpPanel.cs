/*
 * Shows one block of help text in an overlay-coloured frame that is sized to fit the text. The
 * frame is hidden unless there is text and the hint setting is on. Build must run first: it
 * creates the frame and its one label, and each later method checks the label for null and does
 * nothing without it. SetHelpTopic turns a topic into text, fills placeholders, picks the
 * alignment and calls Layout, so one call is enough to show a new topic.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Content;

namespace DalraVel
{
    /// <summary>
    /// Renders the guide's explanation container. 
    /// </summary>
    public class HelpPanel : IDisposable
    {
        #region Events

        #endregion

        #region Attributes


        private object context;

        /// <summary>
        /// Outer frame whose only child is explanationLabel; null until Build runs.
        /// </summary>
        private ContainerFrame panel;

        private ShadowedTextLabel explanationLabel;

        private bool disposed;

        #endregion

        #region Properties

        public ContainerFrame Panel
        {
            get { return panel; }
        }

        #endregion

        #region Constructor

        public HelpPanel(object context)
        {
            this.context = context;
        }
        #endregion

        /// <summary>
        /// Creates the frame and the label with empty text, then makes the label the frame's only
        /// child.
        /// </summary>
        public void Build()
        {
            #region Container

            panel = new ContainerFrame(context);
            panel.DebugName = "fhcp";
            panel.SetBackgroundColor4(NamedColor.Overlay);
            panel.Enabled = true;
            panel.Speed = 0.8;
            #endregion

            #region Explanation
            explanationLabel = new ShadowedTextLabel(context);
            explanationLabel.DebugName = "lfcp";
            explanationLabel.Text = "";
            explanationLabel.Padding = 10;
            explanationLabel.SetTextColor(ColorConverter.GetColor(NamedColor.BodyText), 0.7);
            explanationLabel.SetGravity(TextAlignment.Left);
            explanationLabel.Enabled = false;


            #endregion

            panel.AddChild(explanationLabel);

        }

        /// <summary>
        /// HelpTopic.None clears the text, and Layout then hides the panel; any other topic builds
        /// its text from the topic's name.
        /// </summary>
        public void SetHelpTopic(HelpTopic topic)
        {
            if (explanationLabel != null)
            {
                if (topic == HelpTopic.None)
                {
                    explanationLabel.Text = "";
                }
                else
                {
                    string text = ContentLoaders.Strings.Unescape(topic.ToString());
                    List<string> labelKeys = new List<string>();
                    labelKeys.Add("qqmm");
                    labelKeys.Add("dglp");
                    labelKeys.Add("mmhn");
                    // Each placeholder made of the first prefix and one of these three keys is
                    // replaced by the escaped key; placeholders with other keys stay in the text.
                    foreach (string key in labelKeys)
                    {
                        text = text.Replace("[[qbfp:" + key + "]]", ContentLoaders.Strings.Escape(key));
                    }

                    List<string> textKeys = new List<string>();
                    textKeys.Add("grgm");
                    textKeys.Add("prln");
                    textKeys.Add("nrln");
                    // This second pass runs after the first and uses a different prefix and keys,
                    // substituting the unescaped key.
                    foreach (string key in textKeys)
                    {
                        text = text.Replace("[[hhcp:" + key + "]]", ContentLoaders.Strings.Unescape(key));
                    }
                    explanationLabel.Text = text;
                    // Alignment is set again on every topic from the language setting, so a
                    // language change shows up on the next topic.
                    if (ContentLoaders.Settings.Language == OrderKind.RightToLeft)
                    {
                        explanationLabel.SetGravity(TextAlignment.Right);

                    }
                    else
                    {
                        explanationLabel.SetGravity(TextAlignment.Left);
                    }
                }
                
                Layout();
            }
        }

        #region Layout

        public void Layout()
        {
            if (explanationLabel != null)
            {
                // Empty text keeps the previous bounds, but z-order and visibility are still
                // refreshed below.
                if (!String.IsNullOrEmpty(explanationLabel.Text))
                {
                    // With UnitSize 40, padding is (int)48.0 = 48 and the text size is 10. On a
                    // 500-wide main view the text is measured within 500 - 20 - 96 = 384, and the
                    // frame is placed at (48, 48) at exactly the measured size.
                    double padding = (int)(ContentLoaders.UnitSize * 1.2);
                    explanationLabel.SetTextSize(ContentLoaders.UnitSize / 4);
                    // ContentLoaders.Context must be a ChartContext, or the cast throws.
                    Size size = explanationLabel.MeasureText(explanationLabel.Text, panel, ((ChartContext)ContentLoaders.Context).MainView.Bounds.Size.Width - 20 - padding * 2, double.MaxValue);
                    Bounds container = new Bounds(padding, padding, size.Width, size.Height);
                    Bounds explanation = new Bounds(0, 0, size.Width, size.Height);

                    panel.SetBounds(container);
                    explanationLabel.SetBounds(explanation);
                }
                panel.ZIndex = 11006;
                explanationLabel.ZIndex = 1;
                UpdateVisibility();
            }
        }


        private void UpdateVisibility()
        {
            if (explanationLabel != null)
            {
                // Label and frame always share one state: visible only when there is text and the
                // guide topic is allowed.
                NodeState visible = !String.IsNullOrEmpty(explanationLabel.Text) && IsTopicVisible(HelpTopic.Guide) ? NodeState.Visible : NodeState.Hidden;
                explanationLabel.State = visible;
                panel.State = visible;
            }
        }

        /// <summary>
        /// Only HelpTopic.Guide can be visible, and then only when ShowHints is set; every other
        /// topic yields false.
        /// </summary>
        private bool IsTopicVisible(HelpTopic topic)
        {
            bool vis = false;
            if (topic == HelpTopic.Guide)
            {
                vis = ContentLoaders.Settings.ShowHints;

            }
            return vis;
        }

        #endregion


        #region Closing

        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag turns repeated calls into no-ops. With disposing false, as from the finalizer,
        /// only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return; // avoid re-execution of dispose logic
            }

            // The label is detached from the frame before both are disposed, and the frame goes
            // last.
            if (disposing)
            {
                // Clear all cells.
                panel.RemoveChild(explanationLabel);
                explanationLabel.Dispose();
                panel.Dispose();
            }

            disposed = true;
        }

        ~HelpPanel()
        {
            Dispose(false);
        }
        #endregion
    }
}
