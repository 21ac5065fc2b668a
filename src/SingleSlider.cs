using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;

using System.Linq;


namespace DalraVel
{
   /// <summary>
   /// A text label or an input field inside a frame, resized to fit its content and rotated for
   /// vertical placement, with an optional marker image.
   /// </summary>
   public class SingleSlider : ContainerFrame
    {
        #region Fields
        #region Readonly
        private object context;
        private FlipMode mode;
        private TextInputField inputField;
        private ShadowedTextLabel label;
        private ContainerFrame labelFrame;
        private ImageCell marker;
        private BorderedFrame background;
        #endregion
        private bool disposed;
        #endregion
        #region Properties
        #region Private
        private double TextSize
        {
            get
            {
                double sz;
                if (mode == FlipMode.agTxtTime)
                {
                    sz = ContentLoaders.bcf / 4;
                }
                else if (Settings.bflp)
                {
                    sz = ContentLoaders.bcf / 4;
                }
                else
                {
                    sz = ContentLoaders.bcf / 2;
                }
                return sz;
            }
        }
        /// <summary>
        /// bflp picks the input field over the plain label; it has to stay the same after
        /// BuildParts, because only one of the two is ever created.
        /// </summary>
        private LabelBase ActiveLabel
        {
            get
            {
                if (Settings.bflp)
                {
                    return inputField;
                }
                else
                {
                    return label;
                }
            }
        }
        private int ColorLevel
        {
            get
            {
                if (Settings != null)
                {
                    return Settings.ColorIndex;
                }
                else
                {
                    return 0;
                }
            }
        }
        #endregion
        #region Public
        public SliderSetting Settings
        {
            get;
            private set;
        }
        public string DisplayText
        {
            get
            {
                return ActiveLabel.Text;
            }
            set
            {
                ActiveLabel.Text = value;
                // Time mode keeps the fixed size it gets from its sample string, so it is not
                // resized on each update.
                if (mode != FlipMode.agTxtTime) { ResizeToText(); }
            }
        }
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                ActiveLabel.Label2 = value;
            }
        }
        public Bounds Tooltip
        {
            get
            {
                Bounds tooltip = null;
                if (inputField != null && inputField.IsPassword == true) { tooltip = inputField.Selection; }
                return tooltip;
            }
        }
        #endregion
        #endregion
        #region Constructors
        public SingleSlider(object hostContext)
            : base(hostContext)
        {
        }
        /// <summary>
        /// The mode is taken from the settings once, here; later changes to Mode are not picked up.
        /// </summary>
        public SingleSlider(SliderSetting settings, object hostContext)
            : base(hostContext)
        {
            context = hostContext;
            Settings = settings;
            mode = settings.Mode;
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Measures the needed size, swaps width and height when not horizontal, pads by bcf/6
        /// along the length and centres across it within bcf.
        /// </summary>
        private void ResizeToText()
        {
            Size lsize = new Size();

            Size container = new Size();

            bool cde = Settings.Orientation == InputEvent.agHorizontal || Settings.Orientation == InputEvent.agNone;
            Size neededSize = new Size();


            if (mode == FlipMode.agTxtTime)
            {
                label.SetTextSize(TextSize);
                // Sized for a worst-case time string so the width stays the same as the time
                // changes.
                neededSize = ActiveLabel.MeasureText("-999:99:99", double.MaxValue, TextSize);
                neededSize = new Size(neededSize.Width * 1.05, neededSize.Height * 2.2);
            }
            else if (Settings.bflp)
            {
                // The input width is lnmn cells of bcf each; for example, lnmn 4 gives 4×bcf wide
                // and 1×bcf high.
                neededSize = new Size(Settings.lnmn * ContentLoaders.bcf, ContentLoaders.bcf);
                neededSize = new Size(neededSize.Width, neededSize.Height);
                inputField.SetTextSize2(TextSize);
            }
            else
            {
                label.SetTextSize(TextSize);
                neededSize = ActiveLabel.MeasureText(ActiveLabel.Text, double.MaxValue, TextSize);
                neededSize = new Size(neededSize.Width, neededSize.Height * 1.1);
            }

            labelFrame.RemoveChild(ActiveLabel as HybridViewBase);
            if (cde)
            {
                lsize = new Size(neededSize.Width, neededSize.Height);
            }
            else
            {
                lsize = new Size(neededSize.Height, neededSize.Width);
            }
            labelFrame.SetSize(lsize.Width, lsize.Height);

            double top = 0.0;
            double left = 0.0;
            if (cde)
            {
                container.Height = ContentLoaders.bcf;
                if (lsize.Height < container.Height)
                {
                    top = (container.Height - lsize.Height) / 2.0;
                }

                left = ContentLoaders.bcf / 6.0;
                labelFrame.SetPosition(left, top);

                container.Width = lsize.Width + left * 2.0;
            }
            else
            {
                container.Width = ContentLoaders.bcf;
                if (lsize.Width < container.Width)
                {
                    left = (container.Width - lsize.Width) / 2.0;
                }

                top = ContentLoaders.bcf / 6.0;
                labelFrame.SetPosition(left, top);

                container.Height = lsize.Height + top * 2.0;
            }

            SetSize(container.Width, container.Height);

            if (background != null)
            {
                background.SetSize(container.Width, container.Height);
            }
            if (marker != null)
            {
                marker.SetSize(container.Width, container.Height);
            }

            if (cde)
            {
                ActiveLabel.SetSize(neededSize.Width, neededSize.Height);
            }
            else
            {
                // Sized while horizontal, then rotated back to vertical, so the swapped size is
                // applied correctly.
                ActiveLabel.ApplyOrientation(InputEvent.agHorizontal);
                ActiveLabel.SetSize(neededSize.Width, neededSize.Height);
                ActiveLabel.ApplyOrientation(InputEvent.agVertical);
            }

            labelFrame.AddChild(ActiveLabel as HybridViewBase);

            State = Settings.dhfp ? NodeState.agSelect : Settings.State;
        }

        #endregion
        #region Public methods
        public void BuildParts()
        {

            SetBackgroundColor4(NamedColor.agRectan);
            Height = ContentLoaders.bcf;
            Width = ContentLoaders.bcf;

            if (Settings.fdnm == false)
            {
                background = new BorderedFrame(context);
                background.DebugName = "rn";
                background.Enabled = false;
                ApplyFill(ContentLoaders.fmf, true);
                ApplyCorners(ContentLoaders.hrf, true);

                background.SetSize(Width, Height);

                AddChild(background);
            }

            labelFrame = new ContainerFrame(context);
            labelFrame.DebugName = "qdd";
            labelFrame.SetBackgroundColor4(NamedColor.agRectan);

            if (Settings.bflp)
            {
                inputField = new TextInputField(context);
                inputField.DebugName = "nqlm-fflp";
                inputField.Multiline = false;
                inputField.ApplyConstraint(LabelStyle.agMultiline);
                inputField.SetGravity(Settings.nccp);
                inputField.Label2 = Settings.gcmn;
                inputField.SetTextColor4(NamedColor.agBlack);
                inputField.SetBackground(NamedColor.agWhite);
                inputField.Text = Settings.lbmm;
                inputField.SetTextSize2(TextSize);
                inputField.Enabled = true;
                inputField.ReadOnly = false;
                labelFrame.AddChild(inputField);
            }
            else
            {
                label = new ShadowedTextLabel(context);
                label.DebugName = "fbmm";
                label.ApplyConstraint(LabelStyle.agMultiline);
                label.SetGravity(Settings.nccp);
                label.Label2 = Settings.gcmn;
                label.SetTextColor(ColorConverter.GetColor(NamedColor.agWhite));

                if (mode == FlipMode.agTxtTime)
                {
                    // Assumes Settings is a TimeSliderModel whenever the mode is time; otherwise
                    // the cast throws.
                    label.Text = ((TimeSliderModel)(object)Settings).rglm();
                }
                else
                {
                    label.Text = Settings.lbmm;
                }

                label.SetTextSize(TextSize);

                labelFrame.AddChild(label);
            }
            AddChild(labelFrame);

            InputEvent hpgn = Settings.Orientation;
            // Forced to horizontal so the first measurement is not swapped, then put back.
            Settings.Orientation = InputEvent.agHorizontal;
            ResizeToText();
            Settings.Orientation = hpgn;
            ShowMarker(Settings.cgbp && Settings.mgcp == false);

            if (hpgn == InputEvent.agNone)
            {
                if (Settings.Kind == ItemKind2.agLeftToRight || Settings.Kind == ItemKind2.agRightToLeft)
                {
                    hpgn = InputEvent.agHorizontal;
                }
                else
                {
                    hpgn = InputEvent.agVertical;
                }
            }
            else
            {
                // Cleared so that SetOrientation does not return early for an orientation that is
                // already set.
                Settings.Orientation = InputEvent.agNone;
            }
            SetOrientation(hpgn);
            Settings.Orientation = hpgn;

            Text = Settings.gcmn;
        }

        public override void SetOrientation(InputEvent orientation)
        {
            base.SetOrientation(orientation);
            // A square control needs no swap, and going from none to horizontal keeps the
            // horizontal layout built above.
            if (Settings.Orientation == orientation || orientation == InputEvent.agNone || Width == Height || Settings.Orientation == InputEvent.agNone && orientation == InputEvent.agHorizontal) { return; }

            Size cne = new Size(Width, Height);
            Size lsize = new Size(cne.Height, cne.Width);

            SetSize(lsize.Width, lsize.Height);
            if (background != null)
            {
                background.SetSize(lsize.Width, lsize.Height);
            }
            labelFrame.RemoveChild(ActiveLabel as HybridViewBase);
            Size size = new Size(labelFrame.Width, labelFrame.Height);
            Point loc = new Point(labelFrame.X, labelFrame.Y);
            // The frame's position and size are transposed to match the control's swapped size.
            labelFrame.SetPosition(loc.Y, loc.X);
            labelFrame.SetSize(size.Height, size.Width);
            labelFrame.AddChild(ActiveLabel as HybridViewBase);
            ActiveLabel.ApplyOrientation(orientation);
            if (marker != null)
            {
                marker.ApplyRotation(orientation);
            }
            Settings.Orientation = orientation == InputEvent.agNone ? InputEvent.agHorizontal : orientation;
        }

        public void SetSuppressed(bool suppressed)
        {
            Settings.mgcp = suppressed;
            RefreshMarker();
        }

        public void RefreshMarker()
        {
            ShowMarker(Settings.cgbp && Settings.mgcp == false);
        }

        public void ShowMarker(bool show)
        {
            // Created only once; calling again with true while the marker is shown does nothing.
            if (show == true && marker == null)
            {
                marker = new ImageCell(context, ContentLoaders.IconPath(FormatSpec.irvp.ToString()));
                marker.ApplySource();
                marker.DebugName = "fcgn";
                AddChild(marker);
                if (Settings.Orientation == InputEvent.agVertical)
                {
                    marker.ApplyRotation(Settings.Orientation);
                }
            }
            if (show == false && marker != null)
            {
                RemoveChild(marker);
                marker.Dispose();
                marker = null;
            }
        }

        public override void ApplyFill(Effect effect, bool apply)
        {
            base.ApplyFill(effect, apply);
            if (background != null)
            {
                background.SetFillColor(ContentLoaders.Tint(effect.Fill.Color, ColorLevel), effect.Opacity);

                double zoomSlice = Math.Min(ContentLoaders.Scale(effect.Weight) * ContentLoaders.CornerUnit, ContentLoaders.CornerUnit / 10);
                background.SetCornerRadius(zoomSlice, zoomSlice);
            }
        }

        public override void ApplyCorners(Effect effect, bool apply)
        {
            base.ApplyCorners(effect, apply);
            if (background != null)
            {
                background.SetStrokeColor(ContentLoaders.Tint(effect.Fill.Color), effect.Opacity);

                background.SetStrokeWidth(Math.Min(ContentLoaders.Scale(effect.Weight) * ContentLoaders.StrokeUnit, ContentLoaders.StrokeUnit / 3));
            }
        }

        public override void OnDesignModeChanged()
        {
            base.OnDesignModeChanged();
            ResizeToText();
        }
        #endregion
        #region IDisposable Members
        protected override void Dispose(bool disposing)
        {
            if (disposed) { return; }
            if (disposing)
            {
                if (background != null)
                {
                    RemoveChild(background);
                    background.Dispose();
                }
                // Disposes whichever label bflp chose at build time; this relies on bflp not
                // having changed since then.
                if (Settings.bflp)
                {
                    labelFrame.RemoveChild(inputField);
                    inputField.Dispose();
                }
                else
                {
                    labelFrame.RemoveChild(label);
                    label.Dispose();
                }
                RemoveChild(labelFrame);
                labelFrame.Dispose();
                if (marker != null)
                {
                    RemoveChild(marker);
                    marker.Dispose();
                }
            }
            disposed = true;
            base.Dispose(disposing);
        }
        #endregion
    }
}
