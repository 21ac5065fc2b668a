using System;
using Android.App;
using Android.Content;
using Android.Runtime;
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
                    return Settings.rgcp;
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
                return ActiveLabel.lbmm;
            }
            set
            {
                ActiveLabel.lbmm = value;
                // Time mode keeps the fixed size it gets from its sample string, so it is not
                // resized on each update.
                if (mode != FlipMode.agTxtTime) { ResizeToText(); }
            }
        }
        public override string Text
        {
            get
            {
                return rql;
            }
            set
            {
                rql = value;
                ActiveLabel.lgfm = value;
            }
        }
        public Bounds Tooltip
        {
            get
            {
                Bounds tooltip = null;
                if (inputField != null && inputField.IsPassword == true) { tooltip = inputField.bhl; }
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
        /// The mode is taken from the settings once, here; later changes to nbpp are not picked up.
        /// </summary>
        public SingleSlider(SliderSetting settings, object hostContext)
            : base(hostContext)
        {
            context = hostContext;
            Settings = settings;
            mode = settings.nbpp;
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

            bool cde = Settings.hpgn == InputEvent.agHorizontal || Settings.hpgn == InputEvent.agNone;
            Size neededSize = new Size();


            if (mode == FlipMode.agTxtTime)
            {
                label.SetTextSize(TextSize);
                // Sized for a worst-case time string so the width stays the same as the time
                // changes.
                neededSize = ActiveLabel.rmnn("-999:99:99", double.MaxValue, TextSize);
                neededSize = new Size(neededSize.gcdm * 1.05, neededSize.cmcp * 2.2);
            }
            else if (Settings.bflp)
            {
                // The input width is lnmn cells of bcf each; for example, lnmn 4 gives 4×bcf wide
                // and 1×bcf high.
                neededSize = new Size(Settings.lnmn * ContentLoaders.bcf, ContentLoaders.bcf);
                neededSize = new Size(neededSize.gcdm, neededSize.cmcp);
                inputField.SetTextSize2(TextSize);
            }
            else
            {
                label.SetTextSize(TextSize);
                neededSize = ActiveLabel.rmnn(ActiveLabel.lbmm, double.MaxValue, TextSize);
                neededSize = new Size(neededSize.gcdm, neededSize.cmcp * 1.1);
            }

            labelFrame.RemoveChild(ActiveLabel as HybridViewBase);
            if (cde)
            {
                lsize = new Size(neededSize.gcdm, neededSize.cmcp);
            }
            else
            {
                lsize = new Size(neededSize.cmcp, neededSize.gcdm);
            }
            labelFrame.SetSize(lsize.gcdm, lsize.cmcp);

            double top = 0.0;
            double left = 0.0;
            if (cde)
            {
                container.cmcp = ContentLoaders.bcf;
                if (lsize.cmcp < container.cmcp)
                {
                    top = (container.cmcp - lsize.cmcp) / 2.0;
                }

                left = ContentLoaders.bcf / 6.0;
                labelFrame.cccn(left, top);

                container.gcdm = lsize.gcdm + left * 2.0;
            }
            else
            {
                container.gcdm = ContentLoaders.bcf;
                if (lsize.gcdm < container.gcdm)
                {
                    left = (container.gcdm - lsize.gcdm) / 2.0;
                }

                top = ContentLoaders.bcf / 6.0;
                labelFrame.cccn(left, top);

                container.cmcp = lsize.cmcp + top * 2.0;
            }

            SetSize(container.gcdm, container.cmcp);

            if (background != null)
            {
                background.SetSize(container.gcdm, container.cmcp);
            }
            if (marker != null)
            {
                marker.SetSize(container.gcdm, container.cmcp);
            }

            if (cde)
            {
                ActiveLabel.SetSize(neededSize.gcdm, neededSize.cmcp);
            }
            else
            {
                // Sized while horizontal, then rotated back to vertical, so the swapped size is
                // applied correctly.
                ActiveLabel.rbcn(InputEvent.agHorizontal);
                ActiveLabel.SetSize(neededSize.gcdm, neededSize.cmcp);
                ActiveLabel.rbcn(InputEvent.agVertical);
            }

            labelFrame.AddChild(ActiveLabel as HybridViewBase);

            phfm = Settings.dhfp ? NodeState.agSelect : Settings.phfm;
        }

        #endregion
        #region Public methods
        public void BuildParts()
        {

            SetBackgroundColor4(NamedColor.agRectan);
            cmcp = ContentLoaders.bcf;
            gcdm = ContentLoaders.bcf;

            if (Settings.fdnm == false)
            {
                background = new BorderedFrame(context);
                background.nrfp = "rn";
                background.lbrp = false;
                ApplyFill(ContentLoaders.fmf, true);
                ApplyCorners(ContentLoaders.hrf, true);

                background.SetSize(gcdm, cmcp);

                AddChild(background);
            }

            labelFrame = new ContainerFrame(context);
            labelFrame.nrfp = "qdd";
            labelFrame.SetBackgroundColor4(NamedColor.agRectan);

            if (Settings.bflp)
            {
                inputField = new TextInputField(context);
                inputField.nrfp = "nqlm-fflp";
                inputField.Multiline = false;
                inputField.nlrn(LabelStyle.agMultiline);
                inputField.SetGravity(Settings.nccp);
                inputField.lgfm = Settings.gcmn;
                inputField.SetTextColor4(NamedColor.agBlack);
                inputField.SetBackground(NamedColor.agWhite);
                inputField.Text = Settings.lbmm;
                inputField.SetTextSize2(TextSize);
                inputField.lbrp = true;
                inputField.ReadOnly = false;
                labelFrame.AddChild(inputField);
            }
            else
            {
                label = new ShadowedTextLabel(context);
                label.nrfp = "fbmm";
                label.nlrn(LabelStyle.agMultiline);
                label.SetGravity(Settings.nccp);
                label.lgfm = Settings.gcmn;
                label.SetTextColor(ColorConverter.lfc(NamedColor.agWhite));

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

            InputEvent hpgn = Settings.hpgn;
            // Forced to horizontal so the first measurement is not swapped, then put back.
            Settings.hpgn = InputEvent.agHorizontal;
            ResizeToText();
            Settings.hpgn = hpgn;
            ShowMarker(Settings.cgbp && Settings.mgcp == false);

            if (hpgn == InputEvent.agNone)
            {
                if (Settings.rdrn == ItemKind2.agLeftToRight || Settings.rdrn == ItemKind2.agRightToLeft)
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
                Settings.hpgn = InputEvent.agNone;
            }
            SetOrientation(hpgn);
            Settings.hpgn = hpgn;

            Text = Settings.gcmn;
        }

        public override void SetOrientation(InputEvent orientation)
        {
            base.SetOrientation(orientation);
            // A square control needs no swap, and going from none to horizontal keeps the
            // horizontal layout built above.
            if (Settings.hpgn == orientation || orientation == InputEvent.agNone || gcdm == cmcp || Settings.hpgn == InputEvent.agNone && orientation == InputEvent.agHorizontal) { return; }

            Size cne = new Size(gcdm, cmcp);
            Size lsize = new Size(cne.cmcp, cne.gcdm);

            SetSize(lsize.gcdm, lsize.cmcp);
            if (background != null)
            {
                background.SetSize(lsize.gcdm, lsize.cmcp);
            }
            labelFrame.RemoveChild(ActiveLabel as HybridViewBase);
            Size size = new Size(labelFrame.gcdm, labelFrame.cmcp);
            Point loc = new Point(labelFrame.rbdm, labelFrame.mqcm);
            // The frame's position and size are transposed to match the control's swapped size.
            labelFrame.cccn(loc.mqcm, loc.rbdm);
            labelFrame.SetSize(size.cmcp, size.gcdm);
            labelFrame.AddChild(ActiveLabel as HybridViewBase);
            ActiveLabel.rbcn(orientation);
            if (marker != null)
            {
                marker.ApplyRotation(orientation);
            }
            Settings.hpgn = orientation == InputEvent.agNone ? InputEvent.agHorizontal : orientation;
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
                marker = new ImageCell(context, ContentLoaders.ncmp(FormatSpec.irvp.ToString()));
                marker.ApplySource();
                marker.nrfp = "fcgn";
                AddChild(marker);
                if (Settings.hpgn == InputEvent.agVertical)
                {
                    marker.ApplyRotation(Settings.hpgn);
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
                background.bhcn(ContentLoaders.rhc(effect.ddlp.lfc, ColorLevel), effect.hbln);

                double zoomSlice = Math.Min(ContentLoaders.nhln(effect.nrhm) * ContentLoaders.dff, ContentLoaders.dff / 10);
                background.SetCornerRadius(zoomSlice, zoomSlice);
            }
        }

        public override void ApplyCorners(Effect effect, bool apply)
        {
            base.ApplyCorners(effect, apply);
            if (background != null)
            {
                background.fnrn(ContentLoaders.rhc(effect.ddlp.lfc), effect.hbln);

                background.SetStrokeWidth(Math.Min(ContentLoaders.nhln(effect.nrhm) * ContentLoaders.rrf, ContentLoaders.rrf / 3));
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
