/*
 * Abstract base for a screen that builds its own scene group on the RenderWrapper's renderer and
 * runs that group's layout, layering, gestures and timers. Initialize must run first: it stores
 * the context that every property reads, creates the group, board image layer and optional
 * backdrop, and attaches the board node, controller, player panels and restart button the context
 * supplies. It then lays everything out and hooks the gesture and timer handlers. Three
 * TimerNotifiers drive the periodic work: one cycles frames, one ticks every 50 ms to move the
 * nested ProgressTimer and its bar, and one fires a single HUD tick. Each hook has a pair of flags
 * and an entry in subscriptionLog, so it is removed at most once, and Dispose unhooks before it
 * disposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Threading.Tasks;

namespace DalraVel
{
	public abstract class ScreenBase : IRenderable, IUpdatable, IInteractive, IDisposable
	{
		protected EventLog pendingSubscriptions;

		protected RenderWrapper context;

		protected BorderedFrame backdrop;

		protected ContainerFrame sceneGroup;

		protected ContainerFrame highlightLayer;

		protected ImageCell boardLayer;

		/// <summary>
		/// Holds one name per hooked handler. Register is called as a handler is added and
		/// Unregister as it is removed, and Dispose passes the log's Dump to ConsoleLogger.Release.
		/// </summary>
		private EventLog subscriptionLog;

		/// <summary>
		/// Each subscription has a subscribed/unsubscribed flag pair. Subscribe sets the first and
		/// clears the second, and Unsubscribe acts only when subscribed is set and unsubscribed is
		/// clear, so repeated calls neither double-add nor double-remove handlers.
		/// </summary>
		private bool eventsSubscribed;

		private bool eventsUnsubscribed;

		private bool hudTimerSubscribed;

		private bool hudTimerUnsubscribed;

		private bool progressTickerSubscribed;

		private bool progressTickerUnsubscribed;

		private bool restartSubscribed;

		private bool restartUnsubscribed;

		protected List<PlayerPanel> playerPanels;

		protected ScreenController controller;

		protected HybridViewBase boardNode;

		protected HybridViewBase rightPanelNode;

		protected HybridViewBase leftPanelNode;

		/// <summary>
		/// Set on pointer down from the press point and scene size, then passed unchanged with
		/// every drag delta until the next press.
		/// </summary>
		private ViewState hitZone;

		private HybridViewBase controllerNode;

		private CardView restartButton;

		private BusyIndicator busyIndicator;

		private BorderedFrame focusFrame;

		protected TimerNotifier frameTimer;

		protected SlideCarousel infoDisplay;

		/// <summary>
		/// Set true when RefreshVisuals switches the HUD with rmrn(true); the next qualifying HUD
		/// tick switches it back and clears this flag.
		/// </summary>
		private bool hudPending;

		private TimerNotifier hudTimer;

		/// <summary>
		/// Fires OnAdvanceTick; AdvanceFrame restarts it with a delay that shrinks as session.fph
		/// grows.
		/// </summary>
		private TimerNotifier advanceTimer;

		/// <summary>
		/// While set, OnProgressTick returns early, so the ticker keeps running but neither the
		/// progress value nor the bar changes.
		/// </summary>
		private bool progressPaused;

		private ProgressTimer progressTimer;

		private BorderedFrame progressBar;

		private TimerNotifier progressTicker;

		private bool disposed;

		/// <summary>
		/// Builds a new ViewState2 from the session on every read, so DisplayLevel, DisplayLevelMax
		/// and RefreshStatus each construct their own instance.
		/// </summary>
		private ViewState2 viewState
		{
			get
			{
				return new ViewState2(session);
			}
		}

		/// <summary>
		/// Reads context.Model, so it throws until Initialize has assigned context.
		/// </summary>
		protected SceneDescription session
		{
			get
			{
				return context.Model;
			}
		}

		/// <summary>
		/// Null unless both links of the nrpp chain exist and the object at the end is a
		/// DataPlotPresenter.
		/// </summary>
		protected DataPlotPresenter replay
		{
			get
			{
				if (context.nrpp != null && context.nrpp.lnfp != null)
				{
					return context.nrpp.lnfp.mpfm as DataPlotPresenter;
				}
				return null;
			}
		}

		protected Hud hud
		{
			get
			{
				if (context.bcpn != null)
				{
					return context.bcpn.mpfm;
				}
				return null;
			}
		}

		public string SessionLabel
		{
			get
			{
				return context.Model.Title;
			}
		}

		public EffectKind SessionKind
		{
			get
			{
				return context.Model.frgm;
			}
		}

		public object Group
		{
			get
			{
				return sceneGroup;
			}
		}

		public int DisplayLevel
		{
			get
			{
				return viewState.rmfm;
			}
		}

		public object ReplayHandle
		{
			get
			{
				if (replay != null)
				{
					return replay.SeriesObject;
				}
				return null;
			}
		}

		public int DisplayLevelMax
		{
			get
			{
				return viewState.pmfm;
			}
		}

		public object ReplayTarget
		{
			get
			{
				return replay;
			}
		}

		/// <summary>
		/// ContentLoaders.bcf is an int, so the division truncates before the result becomes
		/// double: a bcf of 45 gives 22, not 22.5.
		/// </summary>
		protected double HalfCellSize
		{
			get
			{
				return ContentLoaders.bcf / 2;
			}
		}

		protected ScreenBase()
		{
		}

		/// <summary>
		/// Every flag is cleared and context is assigned before anything reads session, because
		/// session goes through context.Model.
		/// </summary>
		public virtual void Initialize(RenderWrapper wrapper)
		{
			subscriptionLog = new EventLog();
			pendingSubscriptions = new EventLog();
			eventsSubscribed = false;
			eventsUnsubscribed = false;
			hudTimerSubscribed = false;
			hudTimerUnsubscribed = false;
			progressTickerSubscribed = false;
			progressTickerUnsubscribed = false;
			restartSubscribed = false;
			restartUnsubscribed = false;
			context = wrapper;
			sceneGroup = new ContainerFrame(context.Renderer.Context);
			sceneGroup.DebugName = session.frgm.ToString() + "-fmfm";
			sceneGroup.SetBackgroundColor3(session.gph.Color);
			sceneGroup.Speed = 1.0;
			sceneGroup.State = session.Visibility;
			sceneGroup.Label = session.Title;
			boardLayer = new ImageCell(context.Renderer.Context);
			boardLayer.DebugName = "mdfm";
			boardLayer.Speed = 0.3;
			// Loads session.mmrp into the board layer; the layer stays disabled and only
			// SetBoardVisible changes its state.
			SetBoardMode(false);
			boardLayer.Enabled = false;
			sceneGroup.AddChild(boardLayer);
			// The board node exists only when context.bcpn is set; it comes from the context, so
			// Dispose removes it without disposing it.
			if (context.bcpn != null)
			{
				boardNode = (context.bcpn.mpfm.mpfm as HybridViewBase);
				boardNode.Label = session.Title;
				sceneGroup.AddChild(boardNode);
			}
			// Passes reorder false because ApplyZOrder runs below, after the backdrop is added
			// too.
			UpdateControllers(false);
			if (session.fncp)
			{
				backdrop = new BorderedFrame(context.Renderer.Context);
				backdrop.DebugName = "dmfm";
				backdrop.Enabled = false;
				backdrop.SetFillColor(NamedColor.Transparent);
				sceneGroup.AddChild(backdrop);
			}
			// Runs after every child is added so each one gets its layer.
			ApplyZOrder();
			StartBackdrop();
			// Created before SubscribeEvents because that method hooks its Ticked event only when
			// the timer already exists.
			advanceTimer = new TimerNotifier();
			advanceTimer.Label = "pdm:" + session.frgm;
			context.Renderer.fnqp(session);
			RefreshVisuals();
			LayoutVisuals();
			// Last step, so no gesture or tick handler can fire before the layout is in place.
			SubscribeEvents();
		}

		/// <summary>
		/// Builds the restart card from the session image and starts it hidden. Attaching fades its
		/// fill to the accent color and detaching fades it to neutral, both at weight 0.15.
		/// UpdateRestartButton decides when it shows.
		/// </summary>
		private void CreateRestartButton()
		{
			restartButton = new CardView(session.mmrp, null, false, false, NodeState.Visible, false, HandleStyle.None, HandleKind.Button, false, false, context.Renderer.Context);
			restartButton.BuildLayers();
			restartButton.DebugName = "rb";
			restartButton.State = NodeState.Hidden;
			restartButton.OnAttach(new Effect
			{
				Fill = new PointSpec
				{
					Color = ColorConverter.GetColor(NamedColor.Accent),
					Easing = Easing.Linear
				},
				Opacity = 1.0,
				Weight = 0.15
			}, true);
			restartButton.OnDetach(new Effect
			{
				Fill = new PointSpec
				{
					Color = ColorConverter.GetColor(NamedColor.Neutral),
					Easing = Easing.Linear
				},
				Opacity = 1.0,
				Weight = 0.15
			}, true);
			sceneGroup.AddChild(restartButton);
			// The badge is set only after the card is a child of the scene group.
			restartButton.SetTopBadge(HandleStyle.Restart);
		}

		private void ApplyControllerZIndex()
		{
			if (controllerNode != null)
			{
				controllerNode.ZIndex = 4;
			}
		}

		/// <summary>
		/// Layers from back to front: board layer 2, highlights 3, controller 4, player panels at
		/// ViewState2.qgnp, right panel 7 (set in AttachRightPanel), backdrop 8, board node 9,
		/// restart button 10.
		/// </summary>
		private void ApplyZOrder()
		{
			boardLayer.ZIndex = 2;
			if (highlightLayer != null)
			{
				highlightLayer.ZIndex = 3;
			}
			ApplyControllerZIndex();
			if (playerPanels != null)
			{
				foreach (PlayerPanel panel in playerPanels)
				{
					(panel.Element as HybridViewBase).ZIndex = ViewState2.qgnp;
				}
			}
			if (backdrop != null)
			{
				backdrop.ZIndex = 8;
			}
			boardNode.ZIndex = 9;
			if (restartButton != null)
			{
				restartButton.ZIndex = 10;
			}
		}

		/// <summary>
		/// Unhooks the handlers and stops the timers but leaves them alive, so StartProgress or
		/// AdvanceFrame can start them again later; Dispose is what releases them.
		/// </summary>
		protected void DisposeTimers()
		{
			UnsubscribeEvents();
			UnsubscribeProgress();
			UnsubscribeHudTimer();
			if (advanceTimer != null)
			{
				advanceTimer.Stop();
			}
			if (progressTicker != null)
			{
				progressTicker.Stop();
			}
			if (hudTimer != null)
			{
				hudTimer.Stop();
			}
		}

		/// <summary>
		/// Resizes the group and children to the session frame. The backdrop, controller, side
		/// panels, result state and highlights are left alone while session.lrpn is set, which is
		/// the span between a board pointer down and its release.
		/// </summary>
		protected void RefreshVisuals()
		{
			sceneGroup.SetBounds(session.Layout.Frame);
			context.bcpn.mpfm.gmfn();
			if (playerPanels != null)
			{
				foreach (PlayerPanel panel in playerPanels)
				{
					panel.Relayout();
				}
			}
			LayoutBoardLayer();
			LayoutRestartButton();
			if (!context.Model.lrpn)
			{
				if (backdrop != null)
				{
					backdrop.SetBounds(0.0, 0.0, session.Layout.Frame.Size.Width, session.Layout.Frame.Size.Height);
					backdrop.SetStrokeWidth((session.nlbp ? 0 : 0));
				}
				if (controller != null)
				{
					controller.rlfn();
				}
				if (!ContentLoaders.bfbp && context.Model.llbp)
				{
					context.nrpp.lnfp.gnqp(true, true, true);
				}
				bool leftReady = context.bmgp != null && context.bmgp.mpfm != null;
				if (leftReady)
				{
					context.bmgp.mpfm.LayoutPanels();
				}
				bool rightReady = context.mppn != null && context.mppn.mpfm != null;
				if (rightReady)
				{
					context.mppn.mpfm.LayoutPanels();
				}
				// Result mode needs both the model flag and a ready panel on the same side. For
				// example, mlgp true with no left panel but dppn true with a right panel still
				// gives true. False makes ApplyResult restore visibility from session.hrrn.
				bool showResult = ((context.Model.mlgp && leftReady) || (context.Model.dppn && rightReady));
				ApplyResult(showResult);
				ClearHighlights();
			}
			// Switches the HUD with rmrn(true) and starts a 50 ms timer whose single tick switches
			// it back. If a timer already exists, only hudPending is set again and that pending
			// tick does the work.
			if (ContentLoaders.hfqm.ldmn && !session.plbp && hud != null)
			{
				hud.rmrn(true);
				context.nngm(true);
				hudPending = true;
				if (hudTimer == null)
				{
					hudTimer = new TimerNotifier();
					hudTimer.Label = "bdm:" + session.frgm;
					SubscribeHudTimer();
					hudTimer.Start(50.0);
				}
			}
		}

		protected void LayoutVisuals()
		{
			// Same geometry as RefreshVisuals but through ResetBounds. The board layer is a bcf
			// square centered in the frame: an 800x600 frame with bcf 40 puts it at (380, 280).
			sceneGroup.ResetBounds(session.Layout.Frame);
			context.bcpn.mpfm.lfg();
			if (playerPanels != null)
			{
				foreach (PlayerPanel panel in playerPanels)
				{
					panel.ApplyBounds();
				}
			}
			if (boardLayer != null)
			{
				boardLayer.ResetBounds((session.Layout.Frame.Size.Width - ContentLoaders.bcf) / 2.0, (session.Layout.Frame.Size.Height - ContentLoaders.bcf) / 2.0, (double)ContentLoaders.bcf, (double)ContentLoaders.bcf);
			}
			if (restartButton != null)
			{
				// The restart button is a bcf square whose left edge sits one cell in from the
				// frame's left, at y 0.
				restartButton.ResetBounds((double)ContentLoaders.bcf, 0.0, (double)ContentLoaders.bcf, (double)ContentLoaders.bcf);
			}
			if (!context.Model.lrpn)
			{
				if (backdrop != null)
				{
					backdrop.ResetBounds(0.0, 0.0, session.Layout.Frame.Size.Width, session.Layout.Frame.Size.Height);
				}
			}
		}

		/// <summary>
		/// Returns true, stopping the given timer if there is one, when there is no session or
		/// session.qrbp is set. Every tick handler and StartProgress checks it first.
		/// </summary>
		protected bool ShouldSkipUpdate(TimerNotifier timer)
		{
			if (session == null || session.qrbp)
			{
				if (timer != null)
				{
					timer.Stop();
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Hides both side panels and, only while session.hrrn is Visible, passes false to
		/// controller.lrr. UnmuteAudio is the mirror image with true.
		/// </summary>
		public void MuteAudio()
		{
			if (session.hrrn == NodeState.Visible && controller != null)
			{
				controller.lrr(false);
			}
			if (context.bmgp != null && context.bmgp.mpfm != null)
			{
				context.bmgp.mpfm.SetVisible(false);
			}
			if (context.mppn != null && context.mppn.mpfm != null)
			{
				context.mppn.mpfm.SetVisible(false);
			}
		}

		protected abstract void ResetBoard();

		public void UnmuteAudio()
		{
			if (session.hrrn == NodeState.Visible && controller != null)
			{
				controller.lrr(true);
			}
			if (context.bmgp != null && context.bmgp.mpfm != null)
			{
				context.bmgp.mpfm.SetVisible(true);
			}
			if (context.mppn != null && context.mppn.mpfm != null)
			{
				context.mppn.mpfm.SetVisible(true);
			}
		}

		public void SyncVisibility()
		{
			sceneGroup.State = context.Model.Visibility;
		}

		/// <summary>
		/// Awaits each command before starting the next, so commands apply strictly in list order,
		/// and an exception stops the rest.
		/// </summary>
		public async Task ApplyCommands(List<CommandItem> commands)
		{
			foreach (CommandItem item in commands)
			{
				await ApplyCommandAsync(item);
			}
		}

		public abstract Task ApplyCommandAsync(CommandItem command);

		public abstract void ApplyCommand(CommandItem command);

		/// <summary>
		/// Entering Progress mode with session.prg set restarts progress without resuming from
		/// session.hrg. The awaited empty task only completes after a thread-pool hop.
		/// </summary>
		public virtual async Task OnStateEnterAsync(ArcOptions spec)
		{
			if (spec.Mode == EventCode.Progress && session.prg)
			{
				StartProgress(false);
			}
			await Task.Factory.StartNew(delegate
			{
			});
		}

		public virtual async Task OnStateExitAsync(ArcOptions spec)
		{
			// Same as entering, except a state that sets gmhn does not touch progress on exit.
			if (spec.Mode == EventCode.Progress && !spec.gmhn && session.prg)
			{
				StartProgress(false);
			}
			await Task.Factory.StartNew(delegate
			{
			});
		}

		/// <summary>
		/// Releasing an Animate input starts frame cycling through AdvanceFrame; OnInputReceived
		/// stopped the timer when the input began.
		/// </summary>
		public virtual void OnInputReleased(InputEvent2 e)
		{
			if (e.Mode == EventCode.Animate)
			{
				AdvanceFrame();
			}
		}

		/// <summary>
		/// For Animate, the advance timer stops, and unless this is undo or redo the result of
		/// session.gph.nmc() goes into session.pnh. AdvanceFrame later writes pnh.nmc() back to gph
		/// when cycling ends.
		/// </summary>
		public virtual void OnInputReceived(LimitOrderSpec order, InputEvent2 e)
		{
			switch (e.Mode)
			{
			case EventCode.Animate:
				advanceTimer.Stop();
				if (e.chbn != EventCode.Undo && e.chbn != EventCode.Redo)
				{
					session.pnh = session.gph.nmc();
					SyncViewport();
				}
				break;
			case EventCode.Primary:
				OnPrimaryAction(true);
				break;
			case EventCode.Secondary:
				OnSecondaryAction(true);
				break;
			}
		}

		public abstract void OnPointerDown(InputEvent2 e);

		public abstract void OnPointerUp(InputEvent2 e);

		public abstract void OnPointerMove(InputEvent2 e);

		public abstract void OnPointerEnter(InputEvent2 e);

		public abstract void OnPointerLeave(InputEvent2 e);

		/// <summary>
		/// Pushes the maximum level into the model and uses the current level as the group's
		/// ZIndex; both values come from separate ViewState2 instances.
		/// </summary>
		public virtual void RefreshStatus()
		{
			context.Model.fpfp.mncm = viewState.pmfm;
			sceneGroup.ZIndex = viewState.rmfm;
			if (replay != null)
			{
				replay.AssignFormatter();
			}
		}

		public virtual void OnProgressChanged(double progress)
		{
		}

		public virtual void OnLayoutChanged(Direction direction)
		{
		}

		public virtual void OnFrameUpdated()
		{
		}

		/// <summary>
		/// Each of the three blocks reads ContentLoaders.bfbp. When it is false, the restart
		/// button, controller node and player panels are created if missing; when true, they are
		/// torn down. Calling it repeatedly with the same flag does nothing new. Only the restart
		/// button is disposed: the controller node is just removed, and panels are detached by
		/// clearing Parent.
		/// </summary>
		public virtual void UpdateControllers(bool reorder)
		{
			if (!ContentLoaders.bfbp)
			{
				if (restartButton == null)
				{
					CreateRestartButton();
					restartButton.Refresh();
					restartButton.LayoutDescription();
					LayoutRestartButton();
					UpdateRestartButton();
					SubscribeRestart();
				}
			}
			else if (restartButton != null)
			{
				UnsubscribeRestart();
				sceneGroup.RemoveChild(restartButton);
				restartButton.Dispose();
				restartButton = null;
			}
			if (!ContentLoaders.bfbp)
			{
				if (controllerNode == null && context.nrpp != null && context.nrpp.lbpp != null)
				{
					controller = (context.nrpp.lbpp as ScreenController);
					controllerNode = (controller.mpfm as HybridViewBase);
					sceneGroup.AddChild(controllerNode);
					// The controller node gets its layer right away, even when reorder is false.
					ApplyControllerZIndex();
				}
			}
			else if (controller != null)
			{
				sceneGroup.RemoveChild(controllerNode);
				controllerNode = null;
				controller = null;
			}
			if (!ContentLoaders.bfbp)
			{
				if (playerPanels == null)
				{
					playerPanels = TrackBinder.Attach(context.fnnp, sceneGroup);
				}
			}
			else if (playerPanels != null)
			{
				foreach (PlayerPanel panel in playerPanels)
				{
					sceneGroup.RemoveChild(panel.Element as HybridViewBase);
					panel.Parent = null;
				}
				playerPanels = null;
			}
			// New children added above get their layers only when the caller asks for a full
			// reorder.
			if (reorder)
			{
				ApplyZOrder();
			}
		}

		/// <summary>
		/// With bfbp false the queue goes to the controller, which must then be non-null; otherwise
		/// it goes to context.cbrn.
		/// </summary>
		public void QueueChange(ChangeQueue<IDirtyState> queue)
		{
			if (!ContentLoaders.bfbp)
			{
				controller.hchn(queue);
				return;
			}
			context.cbrn.mpfm.SyncFromSnapshot(queue);
		}

		/// <summary>
		/// Builds the frame and indicator lazily as a pair keyed on busyIndicator, sizing and
		/// styling them before the indicator is added after the frame. Later calls only make the
		/// indicator visible again.
		/// </summary>
		public void ShowFocusOverlay()
		{
			if (busyIndicator == null)
			{
				focusFrame = new BorderedFrame(context.Renderer.Context);
				focusFrame.DebugName = "rfn";
				sceneGroup.AddChild(focusFrame);
				busyIndicator = new BusyIndicator(context.Renderer.Context);
				busyIndicator.DebugName = "bfn";
				LayoutFocusOverlay();
				StyleFocusOverlay();
				sceneGroup.AddChild(busyIndicator);
			}
			busyIndicator.IsVisible = true;
			busyIndicator.State = NodeState.Visible;
		}

		/// <summary>
		/// Disposes both overlay parts, so the next ShowFocusOverlay builds fresh ones.
		/// </summary>
		public void HideFocusOverlay()
		{
			if (busyIndicator != null)
			{
				sceneGroup.RemoveChild(focusFrame);
				focusFrame.Dispose();
				focusFrame = null;
				sceneGroup.RemoveChild(busyIndicator);
				busyIndicator.Dispose();
				busyIndicator = null;
			}
		}

		/// <summary>
		/// Leaves the ticker running; OnProgressTick sees progressPaused and returns, so the bar
		/// stays hidden and frozen.
		/// </summary>
		public void PauseTimers()
		{
			progressPaused = true;
			if (progressBar != null)
			{
				progressBar.State = NodeState.Hidden;
			}
		}

		/// <summary>
		/// Resets progress to zero on resume rather than continuing from where the pause left it.
		/// </summary>
		public void ResumeTimers()
		{
			progressPaused = false;
			if (progressTimer != null)
			{
				progressTimer.Reset();
			}
			if (progressBar != null)
			{
				progressBar.State = NodeState.Visible;
			}
		}

		/// <summary>
		/// With session.prg set and a positive duration gbg, progress runs from resume point to
		/// end. For gbg 20 and hrg 0.25 with resume true, Restart sets the end 15 s ahead and the
		/// start 5 s back, so progress reads 0.25. Without resume, a reused timer keeps whatever
		/// progress it last held, and a new one starts at 0. Otherwise the ticker, timer and bar
		/// are all released.
		/// </summary>
		public void StartProgress(bool resume)
		{
			if (ShouldSkipUpdate(null))
			{
				return;
			}
			if (session.prg && session.gbg > 0.0)
			{
				if (progressTimer == null)
				{
					progressTimer = new ProgressTimer();
				}
				progressTimer.Duration = session.gbg;
				if (resume)
				{
					progressTimer.SetProgress(session.hrg);
				}
				progressTimer.Restart();
				if (progressTicker == null)
				{
					progressTicker = new TimerNotifier();
					progressTicker.Label = "hp:" + session.frgm;
					SubscribeProgress();
				}
				// Starting only when idle keeps a running ticker from being restarted; the return
				// just ends the method.
				if (!progressTicker.IsRunning())
				{
					progressTicker.Start(50.0);
					return;
				}
			}
			else
			{
				UnsubscribeProgress();
				progressTimer = null;
				if (progressTicker != null)
				{
					progressTicker.Stop();
					progressTicker.Dispose();
					progressTicker = null;
				}
				if (progressBar != null)
				{
					sceneGroup.RemoveChild(progressBar);
					progressBar.Dispose();
					progressBar = null;
				}
			}
		}

		/// <summary>
		/// Adds the left panel only when it is not already a child. An Underlay session inserts it
		/// at index 0 so it comes first in child order; any other session appends it. Its layer
		/// comes from viewState.pggp.
		/// </summary>
		public void AttachLeftPanel()
		{
			leftPanelNode = (context.bmgp.mpfm.Container as HybridViewBase);
			if (sceneGroup.Children.IndexOf(leftPanelNode) < 0)
			{
				if (context.Model.frgm == EffectKind.Underlay)
				{
					sceneGroup.InsertChild(0, leftPanelNode);
				}
				else
				{
					sceneGroup.AddChild(leftPanelNode);
				}
				leftPanelNode.ZIndex = viewState.pggp;
			}
		}

		public void DetachLeftPanel()
		{
			sceneGroup.RemoveChild(leftPanelNode);
			leftPanelNode = null;
		}

		/// <summary>
		/// The right panel sits at layer 7, above the player panels and below the backdrop at 8.
		/// </summary>
		public void AttachRightPanel()
		{
			if (context.mppn != null)
			{
				rightPanelNode = (context.mppn.mpfm.Container as HybridViewBase);
				if (sceneGroup.Children.IndexOf(rightPanelNode) < 0)
				{
					sceneGroup.AddChild(rightPanelNode);
					rightPanelNode.ZIndex = 7;
				}
			}
		}

		public void DetachRightPanel()
		{
			sceneGroup.RemoveChild(rightPanelNode);
			rightPanelNode = null;
		}

		/// <summary>
		/// Board mode (session.plbp) shows the board node and disables the side panels, controller
		/// and player panels; leaving it hides the node and enables them all. A side panel is
		/// touched only while it is a child of the group.
		/// </summary>
		public void UpdateInteractivity()
		{
			boardNode.State = (session.plbp ? NodeState.Visible : NodeState.Hidden);
			if (sceneGroup.Children.IndexOf(leftPanelNode) >= 0)
			{
				leftPanelNode.Enabled = !session.plbp;
			}
			if (sceneGroup.Children.IndexOf(rightPanelNode) >= 0)
			{
				rightPanelNode.Enabled = !session.plbp;
			}
			if (controllerNode != null)
			{
				controllerNode.Enabled = !session.plbp;
			}
			if (playerPanels != null)
			{
				foreach (PlayerPanel panel in playerPanels)
				{
					(panel.Element as HybridViewBase).Enabled = !session.plbp;
				}
			}
		}

		public void UpdateCursor(Bounds from, Bounds to, NodeState state, bool animate)
		{
			if (replay != null)
			{
				replay.SetLayout(from, to, state, animate);
			}
		}

		public void SetBoardVisible(bool visible)
		{
			boardLayer.State = ((!visible) ? NodeState.Hidden : NodeState.Visible);
		}

		/// <summary>
		/// False loads the session's image; true loads the image ContentLoaders.dmh() returns.
		/// </summary>
		public void SetBoardMode(bool alternate)
		{
			string image;
			if (!alternate)
			{
				image = session.mmrp;
			}
			else
			{
				image = ContentLoaders.dmh();
			}
			boardLayer.LoadImage(image);
		}

		/// <summary>
		/// Visible attaches the controller and player panels and any other state detaches them.
		/// RefreshPanels then pushes session.chfp into shared panels.
		/// </summary>
		public void ApplyVisibility(NodeState state)
		{
			if (controller != null)
			{
				controller.lrr(state == NodeState.Visible);
			}
			if (playerPanels != null)
			{
				foreach (PlayerPanel panel in playerPanels)
				{
					panel.ToggleAttachment(state == NodeState.Visible);
				}
			}
			RefreshPanels();
		}

		public void SyncViewport()
		{
			sceneGroup.SetBackgroundColor2(session.gph.Color, session.cnh);
		}

		/// <summary>
		/// When session.fph is 0, cycling ends: the timer stops, gph is restored from pnh if one
		/// was saved, and the background is repainted. Otherwise gph steps once and the timer
		/// restarts after (1.01 - fph) seconds: fph 0.5 gives 510 ms, and fph 1.0 gives 10 ms.
		/// </summary>
		public void AdvanceFrame()
		{
			if (!ShouldSkipUpdate(advanceTimer))
			{
				if (session.fph == 0.0)
				{
					advanceTimer.Stop();
					if (session.pnh != null)
					{
						session.gph = session.pnh.nmc();
					}
					SyncViewport();
				}
				else
				{
					advanceTimer.Stop();
					session.gph.fnhn();
					advanceTimer.Start((1.01 - session.fph) * 1000.0);
				}
			}
		}

		public void ApplyResult(bool hasResult)
		{
			if (hasResult)
			{
				if (controllerNode != null)
				{
					// Assumes the controller node is a ContainerFrame whose children are all
					// ScrollPanels; each one is hidden while the result shows.
					foreach (HybridViewBase item in (controllerNode as ContainerFrame).Children)
					{
						(item as ScrollPanel).State = NodeState.Hidden;
					}
				}
				if (playerPanels != null)
				{
					foreach (PlayerPanel panel in playerPanels)
					{
						panel.SetAttached(true);
					}
				}
			}
			else
			{
				ApplyVisibility(session.hrrn);
			}
		}

		/// <summary>
		/// Requires the restart button to exist. Its layer is set to 10 again each time it becomes
		/// visible.
		/// </summary>
		public void UpdateRestartButton()
		{
			if (session.mbmp)
			{
				restartButton.State = NodeState.Visible;
				restartButton.ZIndex = 10;
			}
			else
			{
				restartButton.State = NodeState.Hidden;
			}
		}

		public void StartBackdrop()
		{
			if (replay != null)
			{
				replay.ResetPane();
			}
			if (backdrop != null)
			{
				backdrop.SetStrokeColor(ContentLoaders.qrc.pmqm, 1.0);
			}
		}

		/// <summary>
		/// The controller always receives the call. Side-panel layout and the overlay and
		/// progress-bar styling, which read context.gdlp and hdlp, are redone only when forced or
		/// when the session is visible.
		/// </summary>
		public void OnPrimaryAction(bool force)
		{
			if (controller != null)
			{
				controller.lmb(force);
			}
			if (force || session.Visibility == NodeState.Visible)
			{
				if (context.bmgp != null && context.bmgp.mpfm != null)
				{
					context.bmgp.mpfm.ApplyLeftLayout();
				}
				if (context.mppn != null && context.mppn.mpfm != null)
				{
					context.mppn.mpfm.ApplyLeftLayout();
				}
				StyleFocusOverlay();
				StyleProgressBar();
			}
		}

		public void OnSecondaryAction(bool force)
		{
			if (controller != null)
			{
				controller.nlb(force);
			}
			if (force || session.Visibility == NodeState.Visible)
			{
				if (context.bmgp != null && context.bmgp.mpfm != null)
				{
					context.bmgp.mpfm.ApplyTopLayout();
				}
				if (context.mppn != null && context.mppn.mpfm != null)
				{
					context.mppn.mpfm.ApplyTopLayout();
				}
				StyleFocusOverlay();
				StyleProgressBar();
			}
		}

		/// <summary>
		/// Does nothing unless forced. It resets the session to ViewState.Default, rebuilds layers
		/// through the subclass, then resets the controller and panel widths, and re-centers the
		/// focus overlay only if it is showing.
		/// </summary>
		public void OnReset(bool force)
		{
			if (force)
			{
				session.hnpp(ViewState.Default);
				RefreshLayers();
				if (controller != null)
				{
					controller.rmb();
				}
				if (context.bmgp != null && context.bmgp.mpfm != null)
				{
					context.bmgp.mpfm.ApplyWidths();
				}
				if (context.mppn != null && context.mppn.mpfm != null)
				{
					context.mppn.mpfm.ApplyWidths();
				}
				if (busyIndicator != null)
				{
					LayoutFocusOverlay();
				}
			}
		}

		public void ShowLayers()
		{
			if (playerPanels != null)
			{
				foreach (PlayerPanel panel in playerPanels)
				{
					panel.fbb();
				}
			}
			if (controller != null)
			{
				controller.fbb();
			}
			if (context.bmgp != null && context.bmgp.mpfm != null)
			{
				context.bmgp.mpfm.ResetColors();
			}
			if (context.mppn != null && context.mppn.mpfm != null)
			{
				context.mppn.mpfm.ResetColors();
			}
			if (restartButton != null)
			{
				restartButton.Refresh();
			}
		}

		public void HideLayers()
		{
			if (controller != null)
			{
				controller.lqqp();
			}
			if (context.bmgp != null && context.bmgp.mpfm != null)
			{
				context.bmgp.mpfm.ResetFonts();
			}
			if (context.mppn != null && context.mppn.mpfm != null)
			{
				context.mppn.mpfm.ResetFonts();
			}
			if (restartButton != null)
			{
				restartButton.LayoutDescription();
			}
		}

		public void ClearLayers()
		{
			if (controller != null)
			{
				controller.fcqp();
			}
			if (context.bmgp != null && context.bmgp.mpfm != null)
			{
				context.bmgp.mpfm.ClearCells();
			}
			if (context.mppn != null && context.mppn.mpfm != null)
			{
				context.mppn.mpfm.ClearCells();
			}
		}

		/// <summary>
		/// Finds the rectangle that must stay visible and stores in session.fnqn how far its bottom
		/// reaches below the anchor's top, then moves the scene or the replay series up by that
		/// much. Example: a target at y 500 with height 120 ends at 620; with the anchor at 580,
		/// fnqn is 40. When ContentLoaders.hfqm.bqgn is set, it returns before fnqn is cleared.
		/// </summary>
		public void PositionScene(Bounds anchor)
		{
			if (ContentLoaders.hfqm.bqgn)
			{
				return;
			}
			session.fnqn = 0.0;
			Bounds target = null;
			bool offsetReplay = false;
			if (anchor != null)
			{
				// For a SessionController, the group's first child must be a BrowserView. Its
				// document rectangle is moved into scene coordinates by adding the group and
				// browser offsets.
				if (this is SessionController)
				{
					BrowserView browser = sceneGroup.Children[0] as BrowserView;
					target = browser.GetCurrentDocument();
					if (target != null)
					{
						target.Location.X += sceneGroup.X + browser.X;
						target.Location.Y += sceneGroup.Y + browser.Y;
					}
				}
				// The right panel's first value is tried before the left one, and the left panel
				// is consulted only when the right one is missing.
				if (target == null)
				{
					if (context.mppn != null && context.mppn.mpfm != null)
					{
						target = context.mppn.mpfm.FirstValue;
					}
					else if (context.bmgp != null && context.bmgp.mpfm != null)
					{
						target = context.bmgp.mpfm.FirstValue;
					}
				}
				if (target == null && controller != null)
				{
					target = controller.rpmp;
					if (target != null)
					{
						// Only a target taken from the controller can shift the replay series
						// instead of the whole scene, and only when session.llbp is set.
						offsetReplay = session.llbp;
					}
				}
				if (target != null)
				{
					double bottom = target.Location.Y + target.Size.Height;
					double anchorTop = anchor.Location.Y;
					double overlap = bottom - anchorTop;
					// A zero or negative overlap leaves fnqn at 0, which restores the unshifted
					// positions below.
					if (overlap > 0.0)
					{
						session.fnqn = overlap;
					}
				}
			}
			if (session.fnqn == 0.0)
			{
				sceneGroup.Y = session.Layout.Frame.Location.Y;
				if (session.llbp)
				{
					(replay.SeriesObject as HybridViewBase).Y = session.fpfp.Layout.Frame.Location.Y;
				}
			}
			else if (offsetReplay)
			{
				sceneGroup.Y = session.Layout.Frame.Location.Y;
				(replay.SeriesObject as HybridViewBase).Y = session.fpfp.Layout.Frame.Location.Y - session.fnqn;
			}
			else
			{
				sceneGroup.Y = session.Layout.Frame.Location.Y - session.fnqn;
				if (session.llbp)
				{
					(replay.SeriesObject as HybridViewBase).Y = session.fpfp.Layout.Frame.Location.Y;
				}
			}
		}

		public void UpdateInfoDisplay()
		{
			if (infoDisplay != null)
			{
				// Horizontal axes take their transition from mccp and all other axes from dbhm.
				infoDisplay.Axis = context.Model.dbhp;
				infoDisplay.Transition = ((context.Model.dbhp == LineStyle.Horizontal) ? context.Model.mccp : context.Model.dbhm);
			}
		}

		public void RefreshPanels()
		{
			if (playerPanels != null)
			{
				foreach (PlayerPanel panel in playerPanels)
				{
					// Only panels whose position is Shared receive the session's chfp value and
					// re-evaluate their visibility.
					if (panel.Model.rphn == HandlePosition.Shared)
					{
						panel.Model.dhfp = session.chfp;
						panel.UpdateVisibility();
					}
				}
			}
		}

		/// <summary>
		/// Centers a bcf square frame with an indicator 80% of its size inside it. For an 800x600
		/// frame with bcf 50, the frame sits at (375, 275) and the 40-unit indicator at (380, 280).
		/// </summary>
		private void LayoutFocusOverlay()
		{
			if (busyIndicator != null)
			{
				int size = ContentLoaders.bcf;
				double innerSize = (double)size * 0.8;
				focusFrame.SetBounds((session.Layout.Frame.Size.Width - size) / 2.0, (session.Layout.Frame.Size.Height - size) / 2.0, size, size);
				busyIndicator.SetBounds((session.Layout.Frame.Size.Width - innerSize) / 2.0, (session.Layout.Frame.Size.Height - innerSize) / 2.0, innerSize, innerSize);
			}
		}

		/// <summary>
		/// Fill and animation speed come from context.gdlp and stroke from context.hdlp. Corner
		/// radius and stroke width are each style weight scaled by ContentLoaders.Scale and then by
		/// the matching unit.
		/// </summary>
		private void StyleFocusOverlay()
		{
			if (busyIndicator != null)
			{
				focusFrame.SetFillColor(context.gdlp.Fill.Color, context.gdlp.Opacity);
				focusFrame.SetStrokeColor(context.hdlp.Fill.Color, context.hdlp.Opacity);
				busyIndicator.SetTint(context.hdlp.Fill.Color);
				focusFrame.Speed = context.gdlp.Opacity;
				focusFrame.SetCornerRadius(ContentLoaders.Scale(context.gdlp.Weight) * ContentLoaders.CornerUnit, ContentLoaders.Scale(context.gdlp.Weight) * ContentLoaders.CornerUnit);
				focusFrame.SetStrokeWidth(ContentLoaders.Scale(context.hdlp.Weight) * ContentLoaders.StrokeUnit);
			}
		}

		private void LayoutBoardLayer()
		{
			if (boardLayer != null)
			{
				boardLayer.SetBounds((session.Layout.Frame.Size.Width - ContentLoaders.bcf) / 2.0, (session.Layout.Frame.Size.Height - ContentLoaders.bcf) / 2.0, (double)ContentLoaders.bcf, (double)ContentLoaders.bcf);
			}
		}

		private void LayoutRestartButton()
		{
			if (restartButton != null)
			{
				restartButton.SetBounds((double)ContentLoaders.bcf, 0.0, (double)ContentLoaders.bcf, (double)ContentLoaders.bcf);
				restartButton.ResizeWithLayout(false);
			}
		}

		private void StyleProgressBar()
		{
			if (progressBar != null)
			{
				progressBar.SetFillColor(context.gdlp.Fill.Color, context.gdlp.Opacity);
				progressBar.SetStrokeColor(context.hdlp.Fill.Color, context.hdlp.Opacity);
				progressBar.Speed = context.gdlp.Opacity;
				progressBar.SetCornerRadius(ContentLoaders.Scale(context.gdlp.Weight) * ContentLoaders.CornerUnit, ContentLoaders.Scale(context.gdlp.Weight) * ContentLoaders.CornerUnit);
				progressBar.SetStrokeWidth(ContentLoaders.Scale(context.hdlp.Weight) * ContentLoaders.StrokeUnit);
			}
		}

		/// <summary>
		/// Draws a bar HalfCellSize tall and half that wide at the left of session.crdp, its top
		/// moving down the track with progress, and shrinks it so it never runs past the track's
		/// end. With Top 100, Height 400 and bar 20: progress 0.5 gives top 300 and full height;
		/// 0.97 gives top 488 and overflow 8, so height 12; 1.0 gives height 0.
		/// </summary>
		private void LayoutProgressBar()
		{
			if (progressBar != null)
			{
				double barHeight = HalfCellSize;
				double barWidth = barHeight / 2.0;
				double trackHeight = session.crdp.Height;
				double lastStart = session.crdp.Top + trackHeight - barHeight;
				double barTop = session.crdp.Top + trackHeight * progressTimer.Progress;
				double reach = barTop;
				double overflow = barTop - lastStart;
				// This compares the absolute top, not the distance from the track's top. With Top
				// 0 and progress 0.025, the top is 10, so the height becomes 10.
				if (reach <= barHeight)
				{
					barHeight = (int)reach;
				}
				else if (overflow > 0.0)
				{
					if (overflow > barHeight)
					{
						overflow = barHeight;
					}
					barHeight -= (int)overflow;
				}
				progressBar.SetBounds(session.crdp.Left, barTop, barWidth, barHeight);
			}
		}

		/// <summary>
		/// Does nothing while the events are already hooked. The board node is first told which six
		/// gesture kinds to report, then each handler is added and logged. The restart button uses
		/// its own flags, so it can be hooked here or later from UpdateControllers.
		/// </summary>
		private void SubscribeEvents()
		{
			if (!eventsSubscribed)
			{
				if (context.bcpn != null)
				{
					boardNode.UpdateAll(new List<CommandKind>
					{
						CommandKind.Tap,
						CommandKind.DoubleTap,
						CommandKind.LongPress,
						CommandKind.Drag,
						CommandKind.DragStart,
						CommandKind.DragEnd
					});
					boardNode.SingleTapped += OnBoardTapped;
					subscriptionLog.Register("hql");
					boardNode.DoubleTapped += OnBoardDoubleTapped;
					subscriptionLog.Register("pql");
					boardNode.LongPressed += OnBoardLongPressed;
					subscriptionLog.Register("gql");
					boardNode.Dragged += OnBoardDragged;
					subscriptionLog.Register("mql");
					boardNode.PointerDown += OnBoardPointerDown;
					subscriptionLog.Register("lql");
					boardNode.GestureReleased += OnBoardReleased;
					subscriptionLog.Register("nql");
				}
				SubscribeRestart();
				if (advanceTimer != null)
				{
					advanceTimer.Ticked += OnAdvanceTick;
					subscriptionLog.Register("ndm");
				}
				eventsSubscribed = true;
				eventsUnsubscribed = false;
			}
		}

		private void SubscribeRestart()
		{
			if (restartButton != null && !restartSubscribed)
			{
				restartButton.SingleTapped += OnRestartTapped;
				subscriptionLog.Register("bb");
				restartSubscribed = true;
				restartUnsubscribed = false;
			}
		}

		private void UnsubscribeRestart()
		{
			if (restartButton != null && restartSubscribed && !restartUnsubscribed)
			{
				restartButton.SingleTapped -= OnRestartTapped;
				subscriptionLog.Unregister("bb");
				restartUnsubscribed = true;
				restartSubscribed = false;
			}
		}

		private void UnsubscribeEvents()
		{
			if (eventsSubscribed && !eventsUnsubscribed)
			{
				// Checks boardNode rather than context.bcpn, but the effect is the same, because
				// Initialize sets boardNode exactly when bcpn is non-null.
				if (boardNode != null)
				{
					boardNode.SingleTapped -= OnBoardTapped;
					subscriptionLog.Unregister("hql");
					boardNode.DoubleTapped -= OnBoardDoubleTapped;
					subscriptionLog.Unregister("pql");
					boardNode.LongPressed -= OnBoardLongPressed;
					subscriptionLog.Unregister("gql");
					boardNode.Dragged -= OnBoardDragged;
					subscriptionLog.Unregister("mql");
					boardNode.PointerDown -= OnBoardPointerDown;
					subscriptionLog.Unregister("lql");
					boardNode.GestureReleased -= OnBoardReleased;
					subscriptionLog.Unregister("nql");
				}
				UnsubscribeRestart();
				if (advanceTimer != null)
				{
					advanceTimer.Ticked -= OnAdvanceTick;
					subscriptionLog.Unregister("ndm");
				}
				eventsUnsubscribed = true;
				eventsSubscribed = false;
			}
		}

		private void SubscribeProgress()
		{
			if (progressTicker != null && !progressTickerSubscribed)
			{
				progressTicker.Ticked += OnProgressTick;
				subscriptionLog.Register("fp");
				progressTickerSubscribed = true;
				progressTickerUnsubscribed = false;
			}
		}

		private void UnsubscribeProgress()
		{
			if (progressTicker != null && progressTickerSubscribed && !progressTickerUnsubscribed)
			{
				progressTicker.Ticked -= OnProgressTick;
				subscriptionLog.Unregister("fp");
				progressTickerUnsubscribed = true;
				progressTickerSubscribed = false;
			}
		}

		private void SubscribeHudTimer()
		{
			if (hudTimer != null && !hudTimerSubscribed)
			{
				hudTimer.Ticked += OnHudTimerTick;
				subscriptionLog.Register("qcm");
				hudTimerSubscribed = true;
				hudTimerUnsubscribed = false;
			}
		}

		private void UnsubscribeHudTimer()
		{
			if (hudTimer != null && hudTimerSubscribed && !hudTimerUnsubscribed)
			{
				hudTimer.Ticked -= OnHudTimerTick;
				subscriptionLog.Unregister("qcm");
				hudTimerUnsubscribed = true;
				hudTimerSubscribed = false;
			}
		}

		/// <summary>
		/// Runs every 50 ms as an async void handler. When EndTime passes, the ticker stops while
		/// the subclass's WaitForBoardAsync finishes, then progress resets and ticking resumes. The
		/// fields are checked for null again after the await because Dispose or StartProgress may
		/// have released them meanwhile.
		/// </summary>
		private async void OnProgressTick(object sender, object e)
		{
			if (progressTimer == null || progressPaused || ShouldSkipUpdate(progressTicker))
			{
				return;
			}
			if (DateTime.Now >= progressTimer.EndTime)
			{
				progressTicker.Stop();
				await WaitForBoardAsync();
				if (progressTimer != null)
				{
					progressTimer.Reset();
				}
				if (progressTicker != null)
				{
					progressTicker.Start(50.0);
				}
			}
			else if (progressBar == null)
			{
				progressBar = new BorderedFrame(context.Renderer.Context);
				progressBar.DebugName = "gp";
				sceneGroup.AddChild(progressBar);
				StyleProgressBar();
			}
			if (progressTimer != null)
			{
				// Stores the new fraction in session.hrg, which StartProgress(true) later reads to
				// resume from.
				progressTimer.Advance();
				session.hrg = progressTimer.Progress;
				LayoutProgressBar();
			}
		}

		protected abstract Task WaitForBoardAsync();

		/// <summary>
		/// Tick of the advance timer; the step itself is the subclass's ResetBoard, followed by a
		/// background repaint.
		/// </summary>
		private void OnAdvanceTick(object sender, EventArgs e)
		{
			if (!ShouldSkipUpdate(null))
			{
				ResetBoard();
				SyncViewport();
			}
		}

		/// <summary>
		/// Acts once: it unhooks and disposes its own timer before switching the HUD back. With
		/// hudTimer null again, a later RefreshVisuals can start a new round.
		/// </summary>
		private void OnHudTimerTick(object sender, EventArgs e)
		{
			if (!ShouldSkipUpdate(null) && hudPending)
			{
				UnsubscribeHudTimer();
				hudPending = false;
				hudTimer.Stop();
				hudTimer.Dispose();
				hudTimer = null;
				context.nngm(true);
				hud.rmrn(false);
			}
		}

		private void OnRestartTapped(object sender, EventArgs e)
		{
			context.gbmp();
		}

		private void OnBoardTapped(object sender, EventArgs e)
		{
			if (!context.rblp())
			{
				context.nngm(true);
			}
		}

		private void OnBoardDoubleTapped(object sender, EventArgs e)
		{
			if (!ContentLoaders.mpcm)
			{
				context.qqgp();
			}
		}

		private void OnBoardLongPressed(object sender, EventArgs e)
		{
			context.nngm(true);
		}

		/// <summary>
		/// Setting lrpn makes RefreshVisuals and LayoutVisuals leave the backdrop, controller and
		/// panels alone until release. The hit zone is measured against the scene's origin and size
		/// with bcf as the cell size.
		/// </summary>
		private void OnBoardPointerDown(object sender, PointerEventArgs e)
		{
			session.lrpn = true;
			PauseInput();
			hitZone = Utilities.GetHitZone(e, new Point(sceneGroup.X, sceneGroup.Y), session.Layout.Frame.Size, ContentLoaders.bcf);
		}

		private void OnBoardDragged(object sender, DragEventArgs e)
		{
			context.hfhn(e.DeltaX, e.DeltaY, e.Factor, hitZone);
		}

		/// <summary>
		/// Clears the drag flag and resumes input before context.gfhn runs, undoing
		/// OnBoardPointerDown in reverse order.
		/// </summary>
		private void OnBoardReleased(object sender, EventArgs e)
		{
			session.lrpn = false;
			ResumeInput();
			context.gfhn();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Handlers are unhooked before the timers are disposed. controllerNode and boardNode come
		/// from context, so they are only removed, never disposed, here. Panels are let go by
		/// clearing Parent. The finalizer path only sets the flag.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					UnsubscribeEvents();
					UnsubscribeHudTimer();
					UnsubscribeProgress();
					// Runs after the three unsubscribe calls, so the dump holds only names that
					// were still registered after unhooking.
					ConsoleLogger.Release(subscriptionLog.Dump());
					if (advanceTimer != null)
					{
						advanceTimer.Stop();
						advanceTimer.Dispose();
						advanceTimer = null;
					}
					if (hudTimer != null)
					{
						hudTimer.Stop();
						hudTimer.Dispose();
						hudTimer = null;
					}
					if (progressTicker != null)
					{
						progressTicker.Stop();
						progressTicker.Dispose();
						progressTicker = null;
					}
					if (progressBar != null)
					{
						sceneGroup.RemoveChild(progressBar);
						progressBar.Dispose();
						progressBar = null;
					}
					// The board layer and restart button are owned here, so unlike the board and
					// controller nodes they are disposed as well as removed.
					sceneGroup.RemoveChild(boardLayer);
					boardLayer.Dispose();
					if (restartButton != null)
					{
						sceneGroup.RemoveChild(restartButton);
						restartButton.Dispose();
					}
					if (playerPanels != null)
					{
						foreach (PlayerPanel panel in playerPanels)
						{
							sceneGroup.RemoveChild(panel.Element as HybridViewBase);
							panel.Parent = null;
						}
					}
					if (controllerNode != null)
					{
						sceneGroup.RemoveChild(controllerNode);
					}
					if (backdrop != null)
					{
						sceneGroup.RemoveChild(backdrop);
						backdrop.Dispose();
					}
					if (boardNode != null)
					{
						sceneGroup.RemoveChild(boardNode);
					}
					// Must run before sceneGroup.Dispose, because it removes its two children from
					// that group.
					HideFocusOverlay();
					sceneGroup.Dispose();
				}
				disposed = true;
			}
		}

		/// <summary>
		/// Only Dispose(false) runs here, so none of the managed cleanup above happens when a
		/// screen is finalized without an explicit Dispose.
		/// </summary>
		~ScreenBase()
		{
			Dispose(false);
		}

		public abstract void ClearHighlights();

		public abstract void SaveCheckpoint();

		public abstract void RefreshLayers();

		public abstract void LayoutLayers();

		public abstract void PauseInput();

		public abstract void ResumeInput();

		public abstract void UpdateInfo();

		public abstract Task SettleAsync();

		public abstract void RebuildScene();

		/// <summary>
		/// Maps wall-clock time to a fraction of Duration seconds. Restart fixes the end time from
		/// the remaining fraction and then sets the start exactly Duration seconds before that end,
		/// so progress read afterwards picks up from the same point.
		/// </summary>
		private class ProgressTimer
		{
			private double progress;

			private DateTime startTime;

			private DateTime endTime;

			public const double DefaultDuration = 50.0;

			/// <summary>
			/// Seconds for one full run; Advance divides by it, and StartProgress assigns it only a
			/// positive session.gbg.
			/// </summary>
			public double Duration;

			private double ElapsedSeconds
			{
				get
				{
					return DateTime.Now.Subtract(startTime).TotalSeconds;
				}
			}

			public DateTime EndTime
			{
				get
				{
					return endTime;
				}
			}

			public double Progress
			{
				get
				{
					return progress;
				}
			}

			public void Reset()
			{
				progress = 0.0;
				Restart();
			}

			/// <summary>
			/// Clamps progress to the range 0 to 1 before computing the end time. Progress 0.4 with
			/// Duration 10 puts the end 6 s from now and the start 4 s back.
			/// </summary>
			public void Restart()
			{
				DateTime now = DateTime.Now;
				if (progress <= 0.0)
				{
					progress = 0.0;
				}
				if (progress > 1.0)
				{
					progress = 1.0;
				}
				endTime = now.AddSeconds(Duration * (1.0 - progress));
				UpdateStartTime();
			}

			/// <summary>
			/// Does not clamp, so a read past EndTime would exceed 1. OnProgressTick avoids this by
			/// resetting once EndTime has passed.
			/// </summary>
			public void Advance()
			{
				progress = ElapsedSeconds / Duration;
			}

			public void SetProgress(double value)
			{
				progress = value;
			}

			/// <summary>
			/// Recomputes progress immediately, so the value reflects the new start and end right
			/// after Restart.
			/// </summary>
			private void UpdateStartTime()
			{
				startTime = endTime.AddSeconds(-Duration);
				Advance();
			}
		}
	}
}
