using System;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// Auto-scroll controller: a browser fills the viewport, and each tick while a page has
	/// finished loading scrolls down one screen, less the overlap.
	/// </summary>
	public class PlaybackController : ModuleBase, IPlaybackHandler, IFillListener, IBarListener, IStateListener, IDisposable, IPlaybackController
	{
		#region Fields
		private bool handlersAttached;
		private bool handlersDetached;
		BrowserView browser; 
		#endregion
		
		private ClipWrapper Clip{get {return Host as ClipWrapper;}}
		private ClipBuilder Builder{get {return Host.Model as ClipBuilder;}}
		enum PendingAction : int {Idle = 0, Starting = 1, Seeking = 2, Stopping = 3}
		#region Constructors and setup
		public PlaybackController()
		{
		}
		public override void Initialize(RenderWrapper wrapper)
		{
			handlersAttached = false;
			handlersDetached = false;
			base.Initialize(wrapper);
			
			browser = new BrowserView(wrapper.Renderer.Context);
			browser.DebugName = "grfm-hrcp";
			// Index 0 puts the browser first among the frame's children.
			Frame.InsertChild(0,browser);
			
			UpdateBounds();
			AttachHandlers();
		}
		
		protected override void ResetView()
		{
			Session.Presenter.Apply(null);
		}
		protected override async Task ProcessTick(){
			if(Session.IsRunning)
			{
				// Only the Seeking state, set when a page has finished loading, scrolls; Starting
				// and Stopping make the tick do nothing.
				if (pendingAction == PendingAction.Seeking) {
					await browser.YieldToUi();
					
					// At the end when scroll top plus viewport height divided by zoom reaches the
					// scaled content height; for example 900 + 800/2 against 1300 gives 0, which
					// counts as the end.
					if((int)(browser.ScrollOffset.Y + ((DebugItem)Session).Viewport.Height/browser.ZoomLevel - browser.ScaledContentHeight)>=0)
					{
						if(((SceneDescription)Builder).EndMode==ScrollEndMode.Restart)
						{
							await browser.ScrollToAsync(0,0);
						}
						else if(((SceneDescription)Builder).EndMode == ScrollEndMode.Advance)
						{
							// Advance loads the next item; any end mode other than Restart or
							// Advance completes the host.
							await this.Clip.LoadAsync(Session.GetNextItem(), false);
						}
						else
						{
							Host.Complete();
						}
					}
					else
					{
						// Steps down by the viewport height less ScrollOverlap, divided by zoom,
						// so part of the previous screen stays visible; at zoom 2 with height 800
						// and overlap 100 the step is 350.
						await browser.ScrollToAsync((int)browser.ScrollOffset.X,
						                            (int)(browser.ScrollOffset.Y + (((DebugItem)Session).Viewport.Height - ScrollOverlap)/browser.ZoomLevel));
					}
				}
			}
			else {
				ShowFailure();
			}
		}

        public override Task BeginAction(ISurfaceOptions options)
        {
            return Task.Factory.StartNew(() => {
            });
        }

        public override void EndAction(ISurfaceOptions options)
        {
        }

        public override async Task HandleStart(ArcOptions args)
        {
            await base.HandleStart(args);
        }

        public override async Task HandleInput(ArcOptions args)
        {
            await base.HandleInput(args);
            if (((IDirtyState)args).Mode == FlipMode.ScrollPosition)
            {
                // Slider values are applied only once tracking ends, not during the drag.
                if (!args.IsTracking)
                {
                    double val = args.Value;
                    await browser.ScrollToPercentAsync(val);
                }
            }
            else if (((IDirtyState)args).Mode == FlipMode.FontScale && !args.IsTracking)
            {
                int pct = (int)args.Value;
                if (pct != Builder.FontScale)
                {
                    Builder.FontScale = pct;
                    // The browser may apply a different scale than asked for; when its integer
                    // part differs, that value is kept and committed.
                    double scale = await browser.SetFontScale(pct);
                    if ((int)Builder.FontScale != (int)scale)
                    {
                        Builder.FontScale = scale;
                        Clip.Changes.Commit(null);
                    }
                }
            }
        }
		
		
		public override void HandlePointerDown(ChangedEventArgs args)
		{
		base.HandlePointerDown(args);
		}
		public override void HandlePointerMove(ChangedEventArgs args)
		{
		}
		public override void HandlePointerUp(ChangedEventArgs args)
		{
			if(args.Kind==FlipMode.Menu)
				ToggleMenu();
		}
		public override void HandleDrag(ChangedEventArgs args)
		{
		}
		public override void HandleDrop(ChangedEventArgs args)
		{
		}
		public override void HandleWheel(ChangedEventArgs args)
		{
		}
		public override void HandleGesture(ActionNode node, ChangedEventArgs args)
		{
			base.HandleGesture(node, args);
		}
		/// <summary>
		/// Size and align the browser to the viewport.
		/// </summary>
		public override void UpdateBounds()
		{
			if(null!=browser)
				browser.SetBounds(((DebugItem)Session).Viewport.Left, ((DebugItem)Session).Viewport.Top, ((DebugItem)Session).Viewport.Width, ((DebugItem)Session).Viewport.Height);
			
		}
		#endregion
		
		/// <summary>
		/// Handlers attached during Initialize are removed here, so scroll, page and error events
		/// stop updating state from this point.
		/// </summary>
		public override void Activate()
		{
			ActivateCore();
			DetachHandlers();
		}
		public override void Suspend()
		{
			SuspendCore();
		}
		public override void Resume()
		{
			ResumeCore();
		}
		public double GetPercent()
        {
            return GetScrollPercent();
        }
		
		public async Task SeekToPercent(double positionInPercent)
		{
            await browser.ScrollToPercentAsync(positionInPercent);
		}
		/// <summary>
		/// Starting shows the browser (Normal) and stopping sets it Inactive.
		/// </summary>
		public	override void	StartPlayback ()
		{
			browser.State = NodeState.Normal;
			StartCore();
		}
		public override void	StopPlayback ()
		{
			browser.State = NodeState.Inactive;
			StopCore();
		}
		public override void	OnTick ()
		{
			
		}
		public override Task WaitForReady()
		{
            return Task.Factory.StartNew(() => { });
		}
		#region abstracts
		public override void	OnBufferEmpty ()
		{
		}
		#endregion//abstracts
		public async Task LoadMedia(ContentSource source, double position)
        {
            if (source != null)
            {
                try
                {
                    await browser.LoadContentAsync(source, position, Builder.FontScale);
                    source.HasError = false;
                }
                catch (Exception x)
                {
                    ConsoleLogger.Error(string.Format("hbcp rqgn bpgp:{0}", x.ToString()));
                    source.HasError = true;
                }

                if (source.HasError == true)
                    ShowFailure();
                else
                {
                    browser.State = NodeState.Normal;
                    SetErrorVisible(false);
                    SetRetryVisible(false);
                }
            }
            else
            {
                ShowFailure();
            }
        }
		public void Noop()
		{
		}
		public void ApplyRate()
		{
			browser.Speed=Builder.PlaybackRate;
		}
		/// <summary>
		/// Forward calls GoForwardIfPossible, Backward calls GoBackIfPossible, and the playing and
		/// stopped checks report CanGoBack and CanGoForward.
		/// </summary>
		public void StepForward()		{browser.GoForwardIfPossible();}
		public void StepBackward()		{browser.GoBackIfPossible();}
		public bool IsPlaying() {return browser.CanGoBack(); }
		public bool IsStopped()	{return browser.CanGoForward(); }
		
		/// <summary>
		/// Scroll top as a percentage of scaled content height; zero content height gives infinity
		/// or NaN.
		/// </summary>
		private double GetScrollPercent()
		{
				return 
					browser.ScrollOffset.Y *100d/ browser.ScaledContentHeight;
		}
		/// <summary>
		/// Also completes the host, so any failure ends the current item.
		/// </summary>
		private void ShowFailure()
		{
			browser.State = NodeState.Inactive;
			SetErrorVisible(true);
			SetRetryVisible(true);
			Host.Complete();
		}
		/// <summary>
		/// The flags make repeated attach or detach calls no-ops; each subscription is registered
		/// under a tag so Report can list what remains.
		/// </summary>
		private void AttachHandlers()
		{
			if (!handlersAttached)
			{
				if (browser != null)
				{
					browser.ScrollChanged += new System.EventHandler<System.EventArgs>(OnScrollChanged);		Subscriptions.Register("mnl");
					browser.PageStarted += new System.EventHandler<System.EventArgs>(OnPageStarted);		Subscriptions.Register("nnl");
					browser.PageFinished += new System.EventHandler<System.EventArgs>(OnPageFinished);		Subscriptions.Register("qnl");
					browser.ReceivedError += new System.EventHandler<System.EventArgs>(OnReceivedError);		Subscriptions.Register("pnl");
					browser.TouchStarted += new System.EventHandler<System.EventArgs>(OnTouchStarted);		Subscriptions.Register("bpl");
				}
				handlersAttached = true;
				handlersDetached = false;
			}
		}
		private void DetachHandlers()
		{
			if (handlersAttached && !handlersDetached)
			{
				if (browser != null)
				{
					browser.ScrollChanged -= new System.EventHandler<System.EventArgs>(OnScrollChanged);			Subscriptions.Unregister("mnl");
					browser.PageStarted -= new System.EventHandler<System.EventArgs>(OnPageStarted);		Subscriptions.Unregister("nnl");
					browser.PageFinished -= new System.EventHandler<System.EventArgs>(OnPageFinished);		Subscriptions.Unregister("qnl");
					browser.ReceivedError -= new System.EventHandler<System.EventArgs>(OnReceivedError);		Subscriptions.Unregister("pnl");
					browser.TouchStarted -= new System.EventHandler<System.EventArgs>(OnTouchStarted);		Subscriptions.Unregister("bpl");

				}
				handlersDetached = true;
				handlersAttached = false;
			}
		}

		/// <summary>
		/// Every scroll updates progress and publishes a fresh change batch.
		/// </summary>
		private void OnScrollChanged(object sender, System.EventArgs e)
		{
			Session.Progress = GetScrollPercent();
				ChangeBatch<IDirtyState> batch = new ChangeBatch<IDirtyState>();
				Clip.Changes.Fill(batch);
				PublishChanges(batch);
		}
		private void OnPageStarted(object sender, System.EventArgs e)
		{
            pendingAction = PendingAction.Starting;
		}
		private void OnPageFinished(object sender, System.EventArgs e)
		{
            pendingAction = PendingAction.Seeking;
		}
		private void OnReceivedError(object sender, System.EventArgs e)
		{
            pendingAction = PendingAction.Stopping;
		}

		private void OnTouchStarted(object sender, System.EventArgs e)
		{
			Host.NotifyInteraction();
		}
		
		private PendingAction pendingAction;

			#region IDisposable Members

			/// <summary>
			/// To detect redundant calls
			/// </summary>
			private bool disposed = false;

			/// <summary>
			/// Handlers are detached before the browser is disposed, and the subscription report is
			/// logged in between.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				if(disposed) return;
				if (disposing)
				{
					DetachHandlers();
					
					ConsoleLogger.Log(Subscriptions.Dump());
					
					if (browser != null) {
						Frame.RemoveChild(browser);
						browser.Dispose();
					}
				}
				disposed = true;
				base.Dispose( disposing );
			}


			#endregion

	}
	
	/// <summary>
	/// Single shared theme, created once when the class is first used.
	/// </summary>
	public static class Defaults
	{
		#region Members
		public static Theme Instance{get{return instance;}}
		static readonly Theme instance=new Theme(DisplayFormat.SD_640_480,false);
		#endregion
	}
}
