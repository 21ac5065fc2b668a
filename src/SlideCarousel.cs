/*
 * Runs a three-slot carousel that turns pointer drags into a signed progress value between -1 and
 * 1 and draws it with the chosen transition style. Positive progress brings in the left neighbour
 * and negative progress brings in the right one. When the drag is released, the carousel either
 * starts a timer that steps progress out to ±1 or puts every panel back at rest. Reaching ±1 stops
 * and disposes the timer, resets progress to 0 and raises SlideCompleted or SlideFinished with a
 * direction. CompleteSlide, ReplaceRight and PrependPanel then rotate the slots. The slot fields
 * track the child list, and the carousel disposes every panel it removes.
 */
using System;
using System.Collections.Generic;

namespace DalraVel
{
    /// <summary>
    /// Carrousel de trois panneaux (gauche, centre, droite) que l'on fait glisser avec le doigt.
    /// </summary>
    public class SlideCarousel : ContainerFrame
    {
        #region attributs privées
        /// <summary>
        /// Collects one label for each handler that is hooked and drops it when the handler is
        /// unhooked. Dispose writes its dump to the console logger.
        /// </summary>
        private EventLog mEventLog;
        private object mContext;
        private SlidePanel mLeft;
        private SlidePanel mCenter;
        private SlidePanel mRight;
        /// <summary>
        /// Lever SlideCompleted (vrai) ou SlideFinished (faux) à la fin de l'animation
        /// </summary>
        private bool mNotifyCompleted;
        /// <summary>
        /// Avancement du glissement entre -1 et 1
        /// </summary>
        private double mProgress;
        /// <summary>
        /// Created on demand by BeginAnimation and disposed when progress reaches ±1 or on dispose,
        /// so null means no animation is running.
        /// </summary>
        private TimerNotifier mTimer;
        /// <summary>
        /// This flag and the next one let HookTimer and UnhookTimer run only once each per timer,
        /// so OnTimerTick is never subscribed twice or removed twice.
        /// </summary>
        private bool mIsTimerHooked;
        private bool mIsTimerUnhooked;
        /// <summary>
        /// Le glissement a atteint le bord, on ignore la suite du mouvement
        /// </summary>
        private bool mIsDragLocked;
        /// <summary>
        /// Makes Dispose run only once.
        /// </summary>
        private bool mDisposed;
        /// <summary>
        /// Progress added on each timer tick. Starting from 0, about twenty ticks bring progress to
        /// ±1.
        /// </summary>
        private double mStep = 0.05;
        /// <summary>
        /// Interval passed to the timer's Start each time an animation begins.
        /// </summary>
        private double mTimerInterval = 50d;
        /// <summary>
        /// Set on pointer down and left alone while dragging. The next field adds up the drag
        /// deltas, and both are zeroed when the drag ends.
        /// </summary>
        private Point mStartPoint = new Point();
        private Point mCurrentPoint = new Point();
        /// <summary>
        /// Multiplies the raw drag distance. On a 400-wide carousel, a 40-unit drag counts as 140,
        /// which gives progress 0.35. A drag of about length/3.5 already reaches the edge.
        /// </summary>
        private double mDragFactor = 3.5;
        #endregion

        /// <summary>
        /// Picks width and x, or height and y, for measuring drags and placing panels.
        /// </summary>
        public Orientation2 Axis;
        /// <summary>
        /// Chooses the renderer in ApplyTransition. Push and Cover both slide the neighbour in, and
        /// Push also moves the centre panel away.
        /// </summary>
        public TransitionStyle Transition;
        public Direction Direction = Direction.Right;

        /// <summary>
        /// Having a subscriber here changes how a drag ends. Without one, a release never animates:
        /// it only puts panels at rest and raises PanelsReset.
        /// </summary>
        public event EventHandler<SlideEventArgs> SlideCompleted;
        public event EventHandler<SlideEventArgs> SlideFinished;
        /// <summary>
        /// Raised after every rendered frame with the current progress, including the final ±1
        /// frame.
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressChanged;
        /// <summary>
        /// Raised only when a released drag snaps back, right after SlideCompleted with
        /// Direction.None.
        /// </summary>
        public event EventHandler<SlideEventArgs> SlideSettled;
        public event EventHandler<EventArgs> PanelsReset;

        private double DragDeltaX
        {
            // Displacement since pointer down, positive when the pointer moved right. The Y
            // version is positive when it moved down.
            get { return mCurrentPoint.X - mStartPoint.X; }
        }

        private double DragDeltaY
        {
            get { return mCurrentPoint.Y - mStartPoint.Y; }
        }

        public SlidePanel LeftPanel
        {
            get { return mLeft; }
        }

        public SlidePanel CenterPanel
        {
            get { return mCenter; }
        }

        public SlidePanel RightPanel
        {
            get { return mRight; }
        }

        /// <summary>
        /// Index du panneau visible
        /// </summary>
        public int ActiveIndex
        {
            // Works the index out from which slots are filled, not from panel states. No left and
            // no centre gives -1, a centre without a left gives 0, and any left panel gives 1.
            get
            {
                if (mLeft == null)
                {
                    if (mCenter == null)
                    {
                        return -1;
                    }
                    return 0;
                }
                return 1;
            }
            // Only changes the State of panels. The index counts filled slots, so 0 shows the left
            // panel if there is one and the centre otherwise. Values other than 0, 1 and 2 change
            // nothing.
            set
            {
                if (value == 0)
                {
                    if (mLeft != null)
                    {
                        mLeft.State = NodeState.Visible;
                        if (mCenter != null)
                        {
                            mCenter.State = NodeState.Hidden;
                        }
                        if (mRight != null)
                        {
                            mRight.State = NodeState.Hidden;
                        }
                    }
                    else
                    {
                        if (mCenter != null)
                        {
                            mCenter.State = NodeState.Visible;
                        }
                        if (mRight != null)
                        {
                            mRight.State = NodeState.Hidden;
                        }
                    }
                }
                // Index 1 means the centre when a left panel exists. Without a left panel, index 1
                // means the right panel, because it is then the second filled slot.
                if (value == 1)
                {
                    if (mLeft != null)
                    {
                        mLeft.State = NodeState.Hidden;
                        mCenter.State = NodeState.Visible;
                        if (mRight != null)
                        {
                            mRight.State = NodeState.Hidden;
                        }
                    }
                    else if (mRight != null)
                    {
                        mCenter.State = NodeState.Hidden;
                        mRight.State = NodeState.Visible;
                    }
                }
                if (value == 2)
                {
                    mLeft.State = NodeState.Hidden;
                    mCenter.State = NodeState.Hidden;
                    mRight.State = NodeState.Visible;
                }
            }
        }

        /// <summary>
        /// Initialiser les données
        /// </summary>
        public SlideCarousel(object pContext)
            : base(pContext)
        {
            mEventLog = new EventLog();
            mContext = pContext;
            mIsTimerHooked = false;
            mIsTimerUnhooked = false;
            // Gestures are hooked at construction, so drags act on the carousel as soon as it
            // exists.
            RegisterGestures();
        }

        private void OnTapped(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Début du glissement : mémoriser le point de départ
        /// </summary>
        private void OnDragStarted(object sender, PointerEventArgs e)
        {
            // Both points start at the pointer position, so the drag delta begins at zero.
            // Clearing the lock lets the new drag move progress again.
            mStartPoint = new Point() { X = e.X, Y = e.Y };
            mCurrentPoint = new Point() { X = e.X, Y = e.Y };
            mIsDragLocked = false;
        }

        /// <summary>
        /// Glissement en cours : calculer l'avancement
        /// </summary>
        private void OnDragMoved(object sender, DragEventArgs e)
        {
            if (!mIsDragLocked)
            {
                // Deltas are added to the current point rather than read as absolute positions.
                mCurrentPoint.X += e.DeltaX;
                mCurrentPoint.Y += e.DeltaY;
                double lLength = Axis == Orientation2.Horizontal ? Width : Height;
                double lDelta = Axis == Orientation2.Horizontal ? DragDeltaX : DragDeltaY;
                // The sign is taken before scaling, so the clamp below keeps the drag direction.
                int lSign = lDelta >= 0d ? 1 : -1;
                lDelta *= mDragFactor;
                // Example: width 400, drag of -120 scaled to -420. That reaches the length, so the
                // drag locks and the delta becomes -399.99, giving progress of about -0.99998.
                // Progress stays just short of ±1, and further moves are ignored until the next
                // pointer down.
                if (Math.Abs(lDelta) >= lLength)
                {
                    mIsDragLocked = true;
                    lDelta = (lLength - 0.01) * lSign;
                }
                mProgress = lDelta / lLength;
                ApplyTransition();
            }
        }

        /// <summary>
        /// Fin du glissement : terminer l'animation ou revenir au panneau courant
        /// </summary>
        private void OnDragEnded(object sender, EventArgs e)
        {
            // The delta is worked out again here, before the points are zeroed just below.
            double lLength = Axis == Orientation2.Horizontal ? Width : Height;
            double lDelta = Axis == Orientation2.Horizontal ? DragDeltaX : DragDeltaY;
            lDelta *= mDragFactor;
            mStartPoint.X = 0d;
            mStartPoint.Y = 0d;
            mCurrentPoint.X = 0d;
            mCurrentPoint.Y = 0d;
            // Moves on only past half the length. For example, on a width of 400 a 60-unit drag
            // scales to 210, which is more than 200. There must also be a neighbour on that side:
            // positive needs a left panel, negative needs a right panel. The animation continues
            // from the current progress with SlideCompleted as the final event.
            if (SlideCompleted != null && Math.Abs(lDelta) > lLength / 2d)
            {
                if (lDelta > 0d && mLeft != null || lDelta < 0d && mRight != null)
                {
                    BeginAnimation(true, mProgress);
                    return;
                }
            }
            // Snap back: progress returns to 0, every panel goes back to rest, and subscribers get
            // Direction.None.
            if (SlideCompleted != null)
            {
                mProgress = 0d;
                RefreshAllPanels();
                SlideCompleted(this, new SlideEventArgs(Direction.None));
                if (SlideSettled != null)
                {
                    SlideSettled(this, new SlideEventArgs(Direction.None));
                }
            }
            else
            {
                // With no SlideCompleted subscriber, the panels go back to rest and only
                // PanelsReset is raised.
                RefreshAllPanels();
                if (PanelsReset != null)
                {
                    PanelsReset(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Placer, remplacer ou retirer le panneau d'un emplacement
        /// </summary>
        public void SetPanel(Slot pSlot, SlidePanel pPanel)
        {
            // Each slot has three cases. A panel into a filled slot removes and disposes the old
            // one, then inserts the new one. A panel into an empty slot inserts it. Null clears
            // the slot. Null into an empty slot does nothing. Insertion indexes keep the child
            // order left, centre, right.
            switch (pSlot)
            {
                case Slot.Left:
                    // Replacing an existing slot removes and disposes the old panel, then inserts
                    // the new one in its place.
                    if (mLeft != null && pPanel != null)
                    {
                        SetPanel(pSlot, null);
                        SetPanel(pSlot, pPanel);
                    }
                    else if (mLeft == null && pPanel != null)
                    {
                        mLeft = pPanel;
                        // Neighbours use ZIndex 3 and the centre uses 2, so an incoming neighbour
                        // draws above the centre.
                        mLeft.ZIndex = 3;
                        InsertChild(0, mLeft);
                    }
                    else if (mLeft != null && pPanel == null)
                    {
                        RemoveChild(mLeft);
                        mLeft.Dispose();
                        mLeft = null;
                    }
                    break;
                case Slot.Center:
                    if (mCenter != null && pPanel != null)
                    {
                        SetPanel(pSlot, null);
                        SetPanel(pSlot, pPanel);
                    }
                    else if (mCenter == null && pPanel != null)
                    {
                        mCenter = pPanel;
                        mCenter.ZIndex = 2;
                        // The centre goes after the left panel when there is one. For example,
                        // with only a right panel present, the centre is inserted at 0 and ends up
                        // before it.
                        InsertChild(mLeft == null ? 0 : 1, mCenter);
                    }
                    else if (mCenter != null && pPanel == null)
                    {
                        RemoveChild(mCenter);
                        mCenter.Dispose();
                        mCenter = null;
                    }
                    break;
                case Slot.Right:
                    if (mRight != null && pPanel != null)
                    {
                        SetPanel(pSlot, null);
                        SetPanel(pSlot, pPanel);
                    }
                    else if (mRight == null && pPanel != null)
                    {
                        mRight = pPanel;
                        mRight.ZIndex = 3;
                        // The right panel goes after the centre: index 1 without a left panel,
                        // index 2 with one.
                        InsertChild(mLeft == null ? 1 : 2, mRight);
                    }
                    else if (mRight != null && pPanel == null)
                    {
                        RemoveChild(mRight);
                        mRight.Dispose();
                        mRight = null;
                    }
                    break;
                default:
                    return;
            }
        }

        public void RefreshIndex()
        {
            // Does nothing without a centre. Otherwise it shows the centre and hides the
            // neighbours, using index 1 when a left panel exists and 0 otherwise.
            if (mCenter != null)
            {
                ActiveIndex = mLeft == null ? 0 : 1;
            }
        }

        public void ClearPanels()
        {
            // Each slot is cleared through SetPanel, so every removed panel is also disposed.
            SetPanel(Slot.Right, null);
            SetPanel(Slot.Center, null);
            SetPanel(Slot.Left, null);
        }

        /// <summary>
        /// Remplacer les trois panneaux
        /// </summary>
        public void SetPanels(SlidePanel pLeft, SlidePanel pCenter, SlidePanel pRight)
        {
            ClearPanels();
            SetPanel(Slot.Left, pLeft);
            SetPanel(Slot.Center, pCenter);
            SetPanel(Slot.Right, pRight);
            // Chooses the visible panel from how many children exist after the reset. Three
            // children show the centre. One child shows that child. Two children show the centre
            // if a left panel was given, and otherwise index 0.
            if (Children.Count == 3)
            {
                ActiveIndex = 1;
                return;
            }
            if (Children.Count == 1)
            {
                ActiveIndex = 0;
                return;
            }
            if (Children.Count == 2)
            {
                ActiveIndex = pLeft == null ? 0 : 1;
            }
        }

        public bool ShiftToNext()
        {
            // Moves only the slot references, disposing the old left panel. The child list and
            // panel positions stay as they are. Returns false and changes nothing when there is no
            // right panel.
            bool lShifted = false;
            if (mRight != null)
            {
                if (mLeft != null)
                {
                    RemoveChild(mLeft);
                    mLeft.Dispose();
                    mLeft = null;
                }
                mLeft = mCenter;
                mCenter = mRight;
                mRight = null;
                lShifted = true;
            }
            return lShifted;
        }

        public bool ShiftToPrevious()
        {
            // Mirror of ShiftToNext: the old right panel is disposed and the others move one slot
            // to the right. Returns false without a left panel.
            bool lShifted = false;
            if (mLeft != null)
            {
                if (mRight != null)
                {
                    RemoveChild(mRight);
                    mRight.Dispose();
                    mRight = null;
                }
                mRight = mCenter;
                mCenter = mLeft;
                mLeft = null;
                lShifted = true;
            }
            return lShifted;
        }

        /// <summary>
        /// Remplacer le panneau de droite, en décalant les panneaux si demandé
        /// </summary>
        public void ReplaceRight(SlidePanel pPanel, bool pShift)
        {
            // A full carousel first drops and disposes its left panel to make room.
            if (Children.Count == 3)
            {
                RemoveChild(mLeft);
                mLeft.Dispose();
                mLeft = null;
            }
            // After the shift, mRight still points at the panel that is now the centre.
            if (pShift)
            {
                mLeft = mCenter;
                mCenter = mRight;
            }
            if (pPanel == null)
            {
                if (mRight != null)
                {
                    // In the shifted case, the old right panel is now the centre, so only the
                    // reference is cleared and it is neither removed nor disposed.
                    if (!pShift)
                    {
                        RemoveChild(mRight);
                        mRight.Dispose();
                    }
                    mRight = null;
                }
            }
            else
            {
                mRight = pPanel;
            }
            if (mRight != null)
            {
                // AddChild appends, so the right panel follows the centre in the child list.
                AddChild(mRight);
            }
            RefreshAllPanels();
        }

        /// <summary>
        /// Ajouter un panneau à gauche, en retirant celui de droite si le carrousel est plein
        /// </summary>
        public void PrependPanel(SlidePanel pPanel)
        {
            // A full carousel drops and disposes its right panel before the new panel goes in at
            // index 0.
            if (Children.Count == 3)
            {
                RemoveChild(mRight);
                mRight.Dispose();
                mRight = null;
            }
            if (pPanel != null)
            {
                InsertChild(0, pPanel);
            }
            // Slots are read back from child order. Example: with left and centre present, a new
            // panel gives the children new, old left, old centre. These become left, centre and
            // right, which shifts the carousel by one.
            if (Children.Count == 3)
            {
                mLeft = Children[0] as SlidePanel;
                mCenter = Children[1] as SlidePanel;
                mRight = Children[2] as SlidePanel;
            }
            else if (Children.Count == 2)
            {
                if (pPanel != null)
                {
                    mLeft = Children[0] as SlidePanel;
                    mCenter = Children[1] as SlidePanel;
                    if (mRight != null)
                    {
                        mRight.Dispose();
                        mRight = null;
                    }
                }
                else
                {
                    // No new panel and two children: any left panel is dropped, and the remaining
                    // children become centre and right.
                    if (mLeft != null)
                    {
                        RemoveChild(mLeft);
                        mLeft.Dispose();
                        mLeft = null;
                    }
                    mCenter = Children[0] as SlidePanel;
                    mRight = Children.Count > 1 ? Children[1] as SlidePanel : null;
                }
            }
            else if (Children.Count == 1)
            {
                // A single child becomes the centre, and leftover neighbour references are
                // disposed.
                if (mLeft != null)
                {
                    mLeft.Dispose();
                    mLeft = null;
                }
                mCenter = Children[0] as SlidePanel;
                if (mRight != null)
                {
                    mRight.Dispose();
                    mRight = null;
                }
            }
            RefreshAllPanels();
        }

        /// <summary>
        /// Terminer le changement de panneau dans la direction donnée
        /// </summary>
        public void CompleteSlide(Direction pDirection, SlidePanel pPanel)
        {
            // Direction.Right comes from negative progress, so the right panel becomes the centre.
            // A given panel takes the freed right slot through ReplaceRight with shifting.
            if (pDirection == Direction.Right)
            {
                if (pPanel != null)
                {
                    pPanel.ZIndex = 3;
                    ReplaceRight(pPanel, true);
                    return;
                }
                // No replacement panel: rotate the slots one step toward the left and put
                // everything at rest.
                if (mLeft != null)
                {
                    RemoveChild(mLeft);
                    mLeft.Dispose();
                    mLeft = null;
                }
                mLeft = mCenter;
                mCenter = mRight;
                mRight = null;
                RefreshAllPanels();
                return;
            }
            // Direction.Left comes from positive progress, so the left panel becomes the centre. A
            // given panel goes in on the left through PrependPanel, which drops the right panel
            // when the carousel is full.
            if (pDirection == Direction.Left)
            {
                if (pPanel != null)
                {
                    pPanel.ZIndex = 3;
                    PrependPanel(pPanel);
                    return;
                }
                if (mRight != null)
                {
                    RemoveChild(mRight);
                    mRight.Dispose();
                    mRight = null;
                }
                mRight = mCenter;
                mCenter = mLeft;
                mLeft = null;
                RefreshAllPanels();
            }
        }

        /// <summary>
        /// Lancer l'animation jusqu'à la fin du glissement
        /// </summary>
        public void BeginAnimation(bool pNotifyCompleted, double pProgress)
        {
            // The timer is created and hooked on first use. A running timer is not restarted, but
            // progress and the notify flag are still overwritten, so a second call redirects the
            // animation already in progress.
            if (mTimer == null)
            {
                mTimer = new TimerNotifier();
                mTimer.Label = "np";
                HookTimer();
            }
            mProgress = pProgress;
            mNotifyCompleted = pNotifyCompleted;
            if (!mTimer.IsRunning())
            {
                mTimer.Start(mTimerInterval);
            }
        }

        private void HookTimer()
        {
            if (mTimer != null && !mIsTimerHooked)
            {
                // Guarded by the flags, so the handler is attached only once per timer.
                mTimer.Ticked += new EventHandler<EventArgs>(OnTimerTick);
                mEventLog.Register("qp");
                mIsTimerHooked = true;
                mIsTimerUnhooked = false;
            }
        }

        private void UnhookTimer()
        {
            if (mTimer != null && mIsTimerHooked && !mIsTimerUnhooked)
            {
                // A new delegate with the same target and method removes the earlier subscription,
                // because delegate equality compares target and method.
                mTimer.Ticked -= new EventHandler<EventArgs>(OnTimerTick);
                mEventLog.Unregister("qp");
                mIsTimerUnhooked = true;
                mIsTimerHooked = false;
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // Moves progress one step further from zero in its current direction, for example from
            // -0.6 to -0.65. Progress of exactly 0 moves toward positive.
            int lSign = mProgress >= 0d ? 1 : -1;
            UpdateProgress(mProgress + mStep * lSign);
        }

        /// <summary>
        /// Mettre à jour l'avancement. Arrivé au bout, on arrête l'animation et on prévient les abonnés.
        /// </summary>
        public void UpdateProgress(double pProgress)
        {
            // Public, so callers can also drive the progress without the timer.
            mProgress = pProgress;
            int lSign = mProgress >= 0d ? 1 : -1;
            // Reaching ±1 clamps progress to exactly ±1, tears the timer down and draws the final
            // frame with the neighbour fully in. Progress is then reset to 0 before any event is
            // raised. Positive progress reports Direction.Left and negative reports
            // Direction.Right.
            if (Math.Abs(mProgress) >= 1d)
            {
                mProgress = lSign;
                if (mTimer != null)
                {
                    mTimer.Stop();
                    UnhookTimer();
                    mTimer.Dispose();
                    mTimer = null;
                }
                ApplyTransition();
                mProgress = 0d;
                // The flag set by BeginAnimation decides whether the end is reported as
                // SlideCompleted or as SlideFinished.
                if (mNotifyCompleted)
                {
                    if (SlideCompleted != null)
                    {
                        SlideCompleted(this, new SlideEventArgs(lSign > 0 ? Direction.Left : Direction.Right));
                    }
                }
                else if (SlideFinished != null)
                {
                    SlideFinished(this, new SlideEventArgs(lSign > 0 ? Direction.Left : Direction.Right));
                }
            }
            else
            {
                ApplyTransition();
            }
        }

        public void ResizeAll(double pX, double pY, double pWidth, double pHeight)
        {
            // Sets the carousel bounds, then gives every child the same width and height. Each
            // child is cast to SlidePanel.
            SetBounds(pX, pY, pWidth, pHeight);
            foreach (HybridViewBase lChild in Children)
            {
                (lChild as SlidePanel).SetSize(pWidth, pHeight);
            }
        }

        public void RefreshAllPanels()
        {
            // Returns all three slots to their rest layout. Empty slots are skipped.
            ResetPanel(Slot.Left);
            ResetPanel(Slot.Center);
            ResetPanel(Slot.Right);
        }

        public void RaiseCompleted(Direction pDirection)
        {
            // Only Direction.None does anything here: the neighbours go back to rest and
            // SlideCompleted is raised. The centre is left as it is.
            if (pDirection == Direction.None)
            {
                ResetPanel(Slot.Left);
                ResetPanel(Slot.Right);
                if (SlideCompleted != null)
                {
                    SlideCompleted(this, new SlideEventArgs(Direction.None));
                }
            }
        }

        /// <summary>
        /// Remettre un panneau à sa position, sa taille et sa visibilité de repos
        /// </summary>
        private void ResetPanel(Slot pSlot)
        {
            SlidePanel lPanel;
            // Any slot other than Center or Left is treated as the right slot.
            switch (pSlot)
            {
                case Slot.Center:
                    lPanel = mCenter;
                    break;
                case Slot.Left:
                    lPanel = mLeft;
                    break;
                default:
                    lPanel = mRight;
                    break;
            }
            if (lPanel != null)
            {
                // At rest the centre is visible with Speed 1 and the neighbours are hidden with
                // Speed 0. The transitions fill Speed with opacity values.
                if (pSlot == Slot.Center)
                {
                    lPanel.X = 0d;
                    lPanel.Y = 0d;
                    lPanel.State = NodeState.Visible;
                    lPanel.Speed = 1d;
                }
                else
                {
                    lPanel.State = NodeState.Hidden;
                    lPanel.X = 0d;
                    lPanel.Y = 0d;
                    lPanel.Speed = 0d;
                }
                lPanel.SetSize(Width, Height);
                // Restores the z-order set in SetPanel, with neighbours above the centre.
                lPanel.ZIndex = pSlot == Slot.Center ? 2 : 3;
                lPanel.Refresh();
            }
        }

        /// <summary>
        /// Transition par glissement : le panneau voisin entre par le bord
        /// </summary>
        private void ApplySlide()
        {
            if (mCenter != null)
            {
                double lLength = Axis == Orientation2.Horizontal ? Width : Height;
                // The centre fades as progress grows. For progress -0.3 the centre gets 0.7.
                double lCenterOpacity = 1d - Math.Abs(mProgress);
                // Dragging toward a missing neighbour keeps the centre at no less than 0.95, so it
                // barely fades.
                if (mProgress < 0d && mRight == null || mProgress > 0d && mLeft == null)
                {
                    if (lCenterOpacity < 0.95)
                    {
                        lCenterOpacity = 0.95;
                    }
                }
                double lOpacity = lCenterOpacity;
                // The neighbour never drops below 0.2. At progress -0.1 it gets max(0.2, 0.1) =
                // 0.2, and at -0.3 it gets 0.3.
                double lNeighbourOpacity = Math.Max(0.2, 1d - lOpacity);
                mCenter.Speed = lOpacity;
                // Distance the neighbour has come in. For example, width 400 and progress -0.25
                // give 100.
                double lOffset = Math.Abs(mProgress * lLength);
                if (mProgress < 0d)
                {
                    if (mLeft != null)
                    {
                        mLeft.State = NodeState.Hidden;
                    }
                    if (mRight != null)
                    {
                        mRight.State = NodeState.Visible;
                        mRight.Speed = lNeighbourOpacity;
                        if (Axis == Orientation2.Horizontal)
                        {
                            mRight.Y = 0d;
                            // The right panel sits at 400 - 100 = 300 and is clipped to its first
                            // 100 units, so only its leading edge shows.
                            mRight.X = Width - lOffset;
                            mRight.SetClip(0d, 0d, lOffset, Height);
                            if (Transition == TransitionStyle.Push)
                            {
                                mCenter.Y = 0d;
                                // Push moves the centre out by the same distance and clips it to
                                // the part still inside. Cover leaves the centre in place under
                                // the incoming panel.
                                mCenter.X = -lOffset;
                                mCenter.SetClip(lOffset, 0d, Width - lOffset, Height);
                            }
                        }
                        else
                        {
                            mRight.X = 0d;
                            mRight.Y = Height - lOffset;
                            mRight.SetClip(0d, 0d, Width, lOffset);
                            if (Transition == TransitionStyle.Push)
                            {
                                mCenter.X = 0d;
                                mCenter.Y = -lOffset;
                                mCenter.SetClip(0d, lOffset, Width, Height - lOffset);
                            }
                        }
                    }
                }
                else
                {
                    // The zero-progress case lands here, which places the left panel fully
                    // off-screen at -Width with a zero-width clip.
                    if (mRight != null)
                    {
                        mRight.State = NodeState.Hidden;
                    }
                    if (mLeft != null)
                    {
                        mLeft.State = NodeState.Visible;
                        mLeft.Speed = lNeighbourOpacity;
                        if (Axis == Orientation2.Horizontal)
                        {
                            mLeft.Y = 0d;
                            // The left panel enters from the left edge. With width 400 and offset
                            // 100 it sits at -300, and its clip shows its last 100 units.
                            mLeft.X = -Width + lOffset;
                            mLeft.SetClip(Width - lOffset, 0d, lOffset, Height);
                            if (Transition == TransitionStyle.Push)
                            {
                                mCenter.Y = 0d;
                                mCenter.X = lOffset;
                                mCenter.SetClip(0d, 0d, Width - lOffset, Height);
                            }
                        }
                        else
                        {
                            mLeft.Y = -Height + lOffset;
                            mLeft.X = 0d;
                            mLeft.SetClip(0d, Height - lOffset, Width, lOffset);
                            if (Transition == TransitionStyle.Push)
                            {
                                mCenter.X = 0d;
                                mCenter.Y = lOffset;
                                mCenter.SetClip(0d, 0d, Width, Height - lOffset);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Transition par fondu entre le panneau courant et le voisin
        /// </summary>
        private void ApplyFade()
        {
            if (mCenter != null)
            {
                // Same opacity rules as the slide transition, but no panel moves.
                double lCenterOpacity = 1d - Math.Abs(mProgress);
                if (mProgress < 0d && mRight == null || mProgress > 0d && mLeft == null)
                {
                    if (lCenterOpacity < 0.95)
                    {
                        lCenterOpacity = 0.95;
                    }
                }
                double lOpacity = lCenterOpacity;
                double lNeighbourOpacity = Math.Max(0.2, 1d - lOpacity);
                mCenter.Speed = lOpacity;
                if (mProgress < 0d)
                {
                    if (mLeft != null)
                    {
                        mLeft.State = NodeState.Hidden;
                    }
                    if (mRight != null)
                    {
                        mRight.State = NodeState.Visible;
                        mRight.Speed = lNeighbourOpacity;
                    }
                }
                else
                {
                    if (mRight != null)
                    {
                        mRight.State = NodeState.Hidden;
                    }
                    if (mLeft != null)
                    {
                        mLeft.State = NodeState.Visible;
                        mLeft.Speed = lNeighbourOpacity;
                    }
                }
            }
        }

        /// <summary>
        /// Transition par zoom : le panneau courant rétrécit et le voisin grandit
        /// </summary>
        private void ApplyZoom()
        {
            if (mCenter != null)
            {
                // The centre shrinks as progress grows. For progress -0.4 the scale is 0.6.
                double lScale = 1d - Math.Abs(mProgress);
                double lOpacity = lScale;
                double lNeighbourOpacity = Math.Max(0.2, 1d - lOpacity);
                // The 0.95 floor is applied after the opacities are computed, so it limits
                // shrinking but not fading.
                if (mProgress < 0d && mRight == null || mProgress > 0d && mLeft == null)
                {
                    if (lScale < 0.95)
                    {
                        lScale = 0.95;
                    }
                }
                mCenter.SetSize(Width * lScale, Height * lScale);
                if (Axis == Orientation2.Horizontal)
                {
                    // The centre is centred across the axis. With height 300 and scale 0.6 it is
                    // 180 high and sits at y 60.
                    mCenter.Y = (Height - mCenter.Height) / 2d;
                }
                else
                {
                    mCenter.X = (Width - mCenter.Width) / 2d;
                }
                mCenter.Speed = lOpacity;
                if (mProgress < 0d)
                {
                    if (Axis == Orientation2.Horizontal)
                    {
                        mCenter.X = 0d;
                    }
                    else
                    {
                        mCenter.Y = 0d;
                    }
                    if (mLeft != null)
                    {
                        mLeft.State = NodeState.Hidden;
                    }
                    if (mRight != null)
                    {
                        mRight.State = NodeState.Visible;
                        mRight.Speed = lNeighbourOpacity;
                        // The neighbour grows as the centre shrinks. With scale 0.6 the factor is
                        // 1 - 0.15 = 0.85, so on a 400 by 300 carousel the panel is 340 by 255. It
                        // sits at x 60 and y (300 - 255) / 4 = 11.25.
                        mRight.SetSize(Width * (1d - lScale / 4d), Height * (1d - lScale / 4d));
                        if (Axis == Orientation2.Horizontal)
                        {
                            mRight.Y = (Height - mRight.Height) / 4d;
                            mRight.X = Width - mRight.Width;
                        }
                        else
                        {
                            mRight.X = (Width - mRight.Width) / 4d;
                            mRight.Y = Height - mRight.Height;
                        }
                    }
                }
                else
                {
                    // Positive progress pins the centre to the far edge, leaving room for the left
                    // panel at the near edge.
                    if (Axis == Orientation2.Horizontal)
                    {
                        mCenter.X = Width - mCenter.Width;
                    }
                    else
                    {
                        mCenter.Y = Height - mCenter.Height;
                    }
                    if (mLeft != null)
                    {
                        mLeft.State = NodeState.Visible;
                        mLeft.Speed = lNeighbourOpacity;
                        mLeft.SetSize(Width * (1d - lScale / 4d), Height * (1d - lScale / 4d));
                        if (Axis == Orientation2.Horizontal)
                        {
                            mLeft.Y = (Height - mLeft.Height) / 4d;
                            mLeft.X = 0d;
                        }
                        else
                        {
                            mLeft.X = (Width - mLeft.Width) / 4d;
                            mLeft.Y = 0d;
                        }
                    }
                    if (mRight != null)
                    {
                        mRight.State = NodeState.Hidden;
                    }
                }
            }
        }

        /// <summary>
        /// Appliquer la transition choisie puis prévenir de l'avancement
        /// </summary>
        private void ApplyTransition()
        {
            // A style without a renderer draws nothing, but ProgressChanged is still raised.
            switch (Transition)
            {
                case TransitionStyle.Push:
                case TransitionStyle.Cover:
                    ApplySlide();
                    break;
                case TransitionStyle.Fade:
                    ApplyFade();
                    break;
                case TransitionStyle.Zoom:
                    ApplyZoom();
                    break;
            }
            if (ProgressChanged != null)
            {
                ProgressChanged(this, new ProgressEventArgs(mProgress));
            }
        }

        private void RegisterGestures()
        {
            // The gesture kinds are passed to UpdateAll first, then one handler is hooked for
            // each, with a label logged per subscription. PointerDown starts a drag, Dragged moves
            // it and GestureEnded ends it.
            List<CommandKind> lGestures = new List<CommandKind>();
            lGestures.Add(CommandKind.Tap);
            lGestures.Add(CommandKind.DragStart);
            lGestures.Add(CommandKind.DragMove);
            lGestures.Add(CommandKind.DragEnd);
            UpdateAll(lGestures);
            SingleTapped += new EventHandler<EventArgs>(OnTapped);
            mEventLog.Register("fqfp");
            PointerDown += new EventHandler<PointerEventArgs>(OnDragStarted);
            mEventLog.Register("rqfp");
            Dragged += new EventHandler<DragEventArgs>(OnDragMoved);
            mEventLog.Register("cqfp");
            GestureEnded += new EventHandler<EventArgs>(OnDragEnded);
            mEventLog.Register("dqfp");
        }

        private void UnregisterGestures()
        {
            // Removes the same four handlers and drops the same labels that RegisterGestures
            // added.
            SingleTapped -= new EventHandler<EventArgs>(OnTapped);
            mEventLog.Unregister("fqfp");
            PointerDown -= new EventHandler<PointerEventArgs>(OnDragStarted);
            mEventLog.Unregister("rqfp");
            Dragged -= new EventHandler<DragEventArgs>(OnDragMoved);
            mEventLog.Unregister("cqfp");
            GestureEnded -= new EventHandler<EventArgs>(OnDragEnded);
            mEventLog.Unregister("dqfp");
        }

        protected override void Dispose(bool disposing)
        {
            if (mDisposed)
            {
                return;
            }
            // Gestures and the timer are taken down before any panel is disposed, so no handler or
            // tick can draw a disposed panel. The event log is dumped at that point, once
            // everything has been unregistered.
            if (disposing)
            {
                UnregisterGestures();
                if (mTimer != null)
                {
                    mTimer.Stop();
                    UnhookTimer();
                    mTimer.Dispose();
                    mTimer = null;
                }
                ConsoleLogger.Log(mEventLog.Dump());
                if (mCenter != null)
                {
                    RemoveChild(mCenter);
                    mCenter.Dispose();
                    mCenter = null;
                }
                if (mRight != null)
                {
                    RemoveChild(mRight);
                    mRight.Dispose();
                    mRight = null;
                }
                if (mLeft != null)
                {
                    RemoveChild(mLeft);
                    mLeft.Dispose();
                    mLeft = null;
                }
            }
            mDisposed = true;
            base.Dispose(disposing);
        }
    }
}
