/*
 * Shows the guide's card inside one overlay-coloured frame. It holds two tappable images acting as
 * previous and next buttons, a title, a subtitle and a scrollable value text. Build creates the
 * views and subscribes to the image taps, which are raised again as LeftClicked and RightClicked
 * with this panel as sender. Layout copies Title, Subtitle and Value into the labels and stacks
 * the views top to bottom within the given bounds, showing the images only in compact mode. Build
 * must run before Layout or Dispose, since both use its views without null checks.
 */
using System;
using Android.Graphics;
using Android.Content;

namespace DalraVel
{
    /// <summary>
    /// Renders the guide object. 
    /// </summary>
    public class OverlayPanel : IDisposable
    {
        #region Events


        /// <summary>
        /// Fired when the guide's previous button is pressed.
        /// </summary>
        public event EventHandler<EventArgs> LeftClicked;

        /// <summary>
        /// Fired when the guide's next button is pressed.
        /// </summary>
        public event EventHandler<EventArgs> RightClicked;

        #endregion
        
        #region Attributes

        #region Managers

        /// <summary>
        /// Holds a key for each tap subscription; Dispose unregisters both keys and hands the log's
        /// dump to ConsoleLogger.Release.
        /// </summary>
        private EventLog eventLog;

        #endregion

        private object context;

        private ContainerFrame container;

        private ScrollPanel scrollPanel;

        private LinearPanel listPanel;
        
        private CardView previousImage;

        private CardView nextImage;

        private ShadowedTextLabel titleLabel;

        private ShadowedTextLabel subtitleLabel;

        private ShadowedTextLabel valueLabel;

        /// <summary>
        /// Name to display in the guide image preview.
        /// </summary>
        private string title;

        /// <summary>
        /// The name of the instructional person in the guide.
        /// </summary>
        private string subtitle;

        /// <summary>
        /// Name of the space of the current guide.
        /// </summary>
        private string value;

        /// <summary>
        /// Read only by Layout, so a change takes effect at the next Layout call.
        /// </summary>
        private bool isCompact;

        private bool disposed;

        #endregion

        #region Properties

        /// <summary>
        /// The outer frame that holds every other view; null before Build and after Dispose.
        /// </summary>
        public HybridViewBase RootPanel
        {
            get { return container; }
        }

        public bool IsCompact
        { get { return isCompact; } set { isCompact = value; } }

        /// <summary>
        /// Get or set the name to display in the guide image preview.
        /// </summary>
        public string Title
        {
            // Null and empty both read as "", so Layout never puts null into a label; Value and
            // Subtitle follow the same rule.
            get
            {
                if (!String.IsNullOrEmpty(title))
                {
                    return title;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                title = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the space (to be displayed below the space's name, if any).
        /// </summary>
        public string Value
        {
            get
            {
                if (!String.IsNullOrEmpty(this.value))
                {
                    return this.value;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the person who is the instructor of this guide.
        /// </summary>
        public string Subtitle
        {
            get
            {
                if (!String.IsNullOrEmpty(subtitle))
                {
                    return subtitle;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                subtitle = value;
            }
        }
        
        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the context and creates the log; no view exists until Build.
        /// </summary>
        public OverlayPanel(object context)
        {
            eventLog = new EventLog();
            this.context = context;
        }
        #endregion

        /// <summary>
        /// The frame holds the two images, the title, the subtitle and the scroll panel. The value
        /// label sits one level deeper, in the list panel that is the scroll panel's content, so
        /// only the value text scrolls.
        /// </summary>
        public void Build()
        {
            #region Container

            container = new ContainerFrame(context);
            container.DebugName = "pnp";
            container.SetBackgroundColor4(NamedColor.Overlay);
            container.Speed = 0.8;


            #endregion

            #region Image

            previousImage = new CardView("pgcp.png", null, HandleKind.Tappable, false, context);
            previousImage.BuildLayers();
            previousImage.DebugName = "nfp";

            nextImage = new CardView("rrdn.png", null, HandleKind.Tappable, false, context);
            nextImage.BuildLayers();
            nextImage.DebugName = "mrn";

            #endregion

            #region Labels

            titleLabel = new ShadowedTextLabel(context);
            titleLabel.DebugName = "lnp";
            titleLabel.SetTextColor(ColorConverter.GetColor(NamedColor.TitleText));
            titleLabel.Speed = 1;
            titleLabel.ApplyConstraint(LabelStyle.WrapContent);
            titleLabel.SetGravity(TextAlignment.Left);
            titleLabel.SetFontStyle(Alignment2.BoldItalic);

            subtitleLabel = new ShadowedTextLabel(context);
            subtitleLabel.DebugName = "gqp";
            subtitleLabel.SetTextColor(ColorConverter.GetColor(NamedColor.BodyText));
            subtitleLabel.ApplyConstraint(LabelStyle.WrapContent);
            subtitleLabel.SetGravity(TextAlignment.Left);
            subtitleLabel.SetFontStyle(Alignment2.Bold);

            #endregion

            #region Listview

            scrollPanel = new ScrollPanel(context);
            scrollPanel.DebugName = "dcn";
            scrollPanel.SetHorizontalLock(true, true);
            scrollPanel.SetVerticalLock(true, true);

            listPanel = new LinearPanel(context);
            listPanel.DebugName = "qmm";
            listPanel.Orientation = InputEvent.Vertical;
            listPanel.SetBackground(NamedColor.Transparent);
            listPanel.State = NodeState.Visible;

            scrollPanel.SetContent(listPanel);

            valueLabel = new ShadowedTextLabel(context);
            valueLabel.DebugName = "hnp";
            valueLabel.SetTextColor(ColorConverter.GetColor(NamedColor.AccentText));
            valueLabel.ApplyConstraint(LabelStyle.WrapContent);
            valueLabel.SetGravity(TextAlignment.Left);
            valueLabel.SetFontStyle(Alignment2.Normal);

            listPanel.AddChild(valueLabel);

            #endregion


            container.AddChild(previousImage);
            container.AddChild(nextImage);
            container.AddChild(titleLabel);
            container.AddChild(subtitleLabel);
            container.AddChild(scrollPanel);

            // Subscriptions are made last, once both images exist.
            WireEvents();
        }

        #region Event Handlers

        /// <summary>
        /// Each tap subscription is paired with a log key, and UnwireEvents removes the same pairs.
        /// </summary>
        private void WireEvents()
        {
            previousImage.SingleTapped += new EventHandler<EventArgs>(OnPreviousTapped);
            eventLog.Register("mfp");

            nextImage.SingleTapped += new EventHandler<EventArgs>(OnNextTapped);
            eventLog.Register("lrn");
        }

        private void UnwireEvents()
        {
            // A new delegate over the same method and instance compares equal to the one added in
            // WireEvents, so this removes that handler.
            previousImage.SingleTapped -= new EventHandler<EventArgs>(OnPreviousTapped);
            eventLog.Unregister("mfp");

            nextImage.SingleTapped -= new EventHandler<EventArgs>(OnNextTapped);
            eventLog.Unregister("lrn");
        }
        
        /// <summary>
        /// Raises LeftClicked only when it has subscribers, passing this panel rather than the
        /// tapped image as sender; OnNextTapped does the same for RightClicked.
        /// </summary>
        void OnPreviousTapped(object sender, EventArgs e)
        {
            if (LeftClicked != null)
            {
                LeftClicked(this, new EventArgs());
            }
        }

        void OnNextTapped(object sender, EventArgs e)
        {
            if (RightClicked != null)
            {
                RightClicked(this, new EventArgs());
            }
        }
        #endregion

        #region Layout

        /// <summary>
        /// The frame takes the given bounds, and children are placed relative to it using a running
        /// yPos that each placed row advances.
        /// </summary>
        public void Layout(Bounds bounds)
        {
            titleLabel.Text = Title;
            subtitleLabel.Text = Subtitle;
            valueLabel.Text = Value;

            // UnitSize is an int, so the label size is a truncated half: 41 gives 20, and the
            // value text then uses 14.
            int labelSize = ContentLoaders.UnitSize / 2;
            titleLabel.SetTextSize(labelSize);
            subtitleLabel.SetTextSize(labelSize);
            valueLabel.SetTextSize(labelSize * 0.7);

            int imageSize = ContentLoaders.UnitSize;
            container.SetBounds(bounds.Location.X, bounds.Location.Y, bounds.Size.Width, bounds.Size.Height);



            // With UnitSize 40, padding is 4 and the first row starts at y 8. In compact mode the
            // images sit side by side at (4, 8) and (44, 8), each 40 square, and yPos moves to 8 +
            // 40 + 8 = 56.
            double padding = imageSize / 10d;
            double yPos = padding * 2;
            #region Images

            if (isCompact)
            {
                previousImage.State = NodeState.Visible;
                nextImage.State = NodeState.Visible;
                previousImage.SetBounds(padding, yPos, imageSize, imageSize);
                nextImage.SetBounds(padding + imageSize, yPos, imageSize, imageSize);
                yPos = yPos + imageSize + padding * 2;
            }
            else
            {
                // Outside compact mode the images are hidden and take no vertical space.
                previousImage.State = NodeState.Hidden;
                nextImage.State = NodeState.Hidden;
            }

            #endregion

            #region Labels

            // All labels and the scroll panel share one width, the frame width less padding on
            // both sides: 300 - 8 = 292 with the padding above.
            double labelWidth = bounds.Size.Width - 2 * padding;

            // Heights come from measuring the text at that width with no height limit. Long text
            // wraps and pushes later rows down, and each row leaves twice the padding below it.
            Size size1 = titleLabel.MeasureText(titleLabel.Text, labelWidth, double.MaxValue);
            titleLabel.SetBounds(padding, yPos, labelWidth, size1.Height);
            yPos = yPos + size1.Height + padding * 2;

            Size size2 = subtitleLabel.MeasureText(subtitleLabel.Text, labelWidth, double.MaxValue);
            subtitleLabel.SetBounds(padding, yPos, labelWidth, size2.Height);
            yPos = yPos + size2.Height + padding * 2;
            #endregion

            #region Listview

            // The scroll panel gets the height left below the labels. The value label inside it is
            // given its full measured height at the list panel's origin.
            scrollPanel.SetBounds(padding, yPos, labelWidth, bounds.Size.Height - yPos);
            Size size3 = valueLabel.MeasureText(valueLabel.Text, labelWidth, double.MaxValue);
            valueLabel.SetBounds(0, 0, labelWidth, size3.Height);
            // After the value label is sized, the scroll panel gets a message, the list panel lays
            // its children out vertically within its width and the scroll panel's height, and the
            // scroll panel's state is cleared, in that order.
            scrollPanel.OnMessage(InputEvent.None);
            listPanel.ArrangeChildren(InputEvent.Vertical, listPanel.Width, scrollPanel.Height);
            scrollPanel.ClearState();



            #endregion
        }

        /// <summary>
        /// Detaches the list panel from the scroll panel, so Dispose can dispose the list panel
        /// separately.
        /// </summary>
        private void ClearContent()
        {
            scrollPanel.SetContent(null);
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
        /// Repeated calls return at once; on the finalizer path, with disposing false, only the
        /// flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return; // avoid re-execution of dispose logic
            }

            if (disposing)
            {
                // Clear all attributes and subscriptions.
                UnwireEvents();
                // Handlers come off before the images that raise them are disposed.
                ConsoleLogger.Release(eventLog.Dump());

                // Clear all cells.
                container.RemoveChild(previousImage);
                previousImage.Dispose();
                previousImage = null;

                container.RemoveChild(nextImage);
                nextImage.Dispose();
                nextImage = null;

                container.RemoveChild(titleLabel);
                titleLabel.Dispose();
                titleLabel = null;

                container.RemoveChild(subtitleLabel);
                subtitleLabel.Dispose();
                subtitleLabel = null;
                
                // Each child is removed from its parent before disposal. The value label leaves
                // the list panel, the list panel leaves the scroll panel through ClearContent, and
                // the scroll panel leaves the frame, which is disposed last.
                listPanel.RemoveChild(valueLabel);
                valueLabel.Dispose();
                valueLabel = null;

                ClearContent();
                listPanel.Dispose();


                container.RemoveChild(scrollPanel);
                scrollPanel.Dispose();

                container.Dispose();
                container = null;
            }

            disposed = true;
        }

        /// <summary>
        /// Runs only if Dispose was never called, since Dispose suppresses finalization; it does
        /// not touch the views.
        /// </summary>
        ~OverlayPanel()
        {
            Dispose(false);
        }
        #endregion
    }
}
