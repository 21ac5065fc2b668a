/*
 * Holds one content view for a carousel slot and can move that view into a scrolling overlay and
 * back. The content is either a direct child or the overlay's content, and the Content setter,
 * HideOverlay and Dispose check mOverlay to tell which. The panel disposes its content when it is
 * replaced or when the panel itself is disposed. SetSize passes sizes truncated to integers on to
 * the panel, the overlay and the content.
 */
namespace DalraVel
{
    /// <summary>
    /// Panneau affiché dans le carrousel. Il peut afficher son contenu dans une surcouche défilante.
    /// </summary>
    public class SlidePanel : ContainerFrame
    {
        #region attributs privées
        private object mContext;
        /// <summary>
        /// Contenu du panneau
        /// </summary>
        private HybridViewBase mContent;
        /// <summary>
        /// Surcouche défilante contenant le contenu lorsqu'elle est affichée
        /// </summary>
        private ScrollPanel mOverlay;
        private bool mIsOverlayShown;
        private bool mDisposed;
        #endregion

        /// <summary>
        /// Récupérer ou remplacer le contenu du panneau
        /// </summary>
        public HybridViewBase Content
        {
            get { return mContent; }
            set
            {
                // The old content is detached from whichever holder has it, then disposed, so
                // assigning new content always destroys the previous one.
                if (mContent != null)
                {
                    if (mOverlay != null)
                    {
                        mOverlay.SetContent(null);
                    }
                    else
                    {
                        RemoveChild(mContent);
                    }
                    mContent.Dispose();
                }
                mContent = value;
                if (mOverlay != null)
                {
                    mOverlay.SetContent(mContent);
                }
                else
                {
                    AddChild(mContent);
                }
            }
        }

        /// <summary>
        /// Initialiser les données
        /// </summary>
        public SlidePanel(object pContext)
            : base(pContext)
        {
            mContext = pContext;
            mIsOverlayShown = false;
            // The label includes Id, so each panel gets a distinct label.
            Label = "mpfp" + Id;
            DebugName = "mpfp";
            SetBackgroundColor4(NamedColor.Transparent);
        }

        /// <summary>
        /// Redimensionner le panneau, la surcouche et le contenu
        /// </summary>
        public void SetSize(double pWidth, double pHeight)
        {
            // Sizes are truncated, so 340.8 becomes 340 for the panel, the overlay and the
            // content.
            base.SetSize((int)pWidth, (int)pHeight);
            if (mOverlay != null)
            {
                mOverlay.SetSize((int)pWidth, (int)pHeight);
            }
            if (mContent != null)
            {
                mContent.SetSize((int)pWidth, (int)pHeight);
            }
        }

        /// <summary>
        /// Placer le contenu dans une surcouche défilante
        /// </summary>
        public void ShowOverlay()
        {
            // The flag is set even when there is no content. In that case no overlay is made, and
            // HideOverlay later only clears the flag.
            if (!mIsOverlayShown)
            {
                mIsOverlayShown = true;
                if (mContent != null)
                {
                    mOverlay = new ScrollPanel(mContext);
                    mOverlay.DebugName = "dcn";
                    mOverlay.SetBounds(0d, 0d, Width, Height);
                    // The content must leave the panel before the overlay takes it, so it has only
                    // one parent.
                    RemoveChild(mContent);
                    mOverlay.SetContent(mContent);
                    mOverlay.SetVerticalLock(true, true);
                    mOverlay.SetHorizontalLock(true, true);
                    mOverlay.ClearState();
                    AddChild(mOverlay);
                    mOverlay.SetScrollPosition(50d, 1d, 1.5, mContent.View);
                }
            }
        }

        /// <summary>
        /// Retirer la surcouche et remettre le contenu dans le panneau
        /// </summary>
        public void HideOverlay()
        {
            if (mIsOverlayShown)
            {
                mIsOverlayShown = false;
                if (mOverlay != null)
                {
                    // The content is detached before the overlay is disposed, so it survives and
                    // can go back into the panel.
                    mOverlay.SetContent(null);
                    RemoveChild(mOverlay);
                    mOverlay.Dispose();
                    mOverlay = null;
                    AddChild(mContent);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (mDisposed)
            {
                return;
            }
            if (disposing)
            {
                // When an overlay exists, the content is detached from it and disposed, and then
                // the overlay is removed and disposed. Otherwise the content is a direct child and
                // is removed and disposed.
                if (mOverlay != null)
                {
                    if (mContent != null)
                    {
                        mOverlay.SetContent(null);
                        mContent.Dispose();
                    }
                    RemoveChild(mOverlay);
                    mOverlay.Dispose();
                }
                else if (mContent != null)
                {
                    RemoveChild(mContent);
                    mContent.Dispose();
                }
            }
            mDisposed = true;
            base.Dispose(disposing);
        }
    }
}
