namespace DalraVel
{
    using System;
    using System.Collections.Generic;

    using EventArgs = System.EventArgs;

    /// <summary>
    /// Shows the logo for 2000 ms, then hides it. While waiting, each gesture shows a waiting image
    /// for 1000 ms. Activation shows the final image and detaches the gestures. 2000 ms later the
    /// logo is removed and Finished is raised. Dispose releases the timer, the logo and the stage.
    /// </summary>
    public class SplashScreen : IDisposable
    {
        #region "Membres privés"

        /// <summary>
        /// Instance de <see cref="EventLog"/>.
        /// </summary>
        private EventLog eventLog = new EventLog();

        /// <summary>
        /// Fenêtre parente.
        /// </summary>
        private object parent;

        /// <summary>
        /// Conteneur du splashscreen.
        /// </summary>
        private ContainerFrame stage;

        /// <summary>
        /// Image du logo.
        /// </summary>
        private ImageCell logo;

        /// <summary>
        /// Etat actuel du splashscreen.
        /// </summary>
        private SplashState state;

        /// <summary>
        /// Temporisateur d'affichage de l'état actuel du splashscreen.
        /// </summary>
        private TimerNotifier timer;

        /// <summary>
        /// Valider l'état du splashscreen lorsqu'il atteint Affichage.
        /// </summary>
        private bool validated;

        /// <summary>
        /// Valeur déterminant si l'objet en cours a été supprimé.
        /// </summary>
        private bool disposed = false;

        #endregion

        /// <summary>
        /// Validation de la masquage du splashscreen.
        /// </summary>
        public event EventHandler<EventArgs> Finished;

        #region "Membres publics"

        /// <summary>
        /// Obtient les controls placés sur le splashscreen.
        /// </summary>
        public ContainerFrame Stage
        {
            get { return stage; }
        }

        /// <summary>
        /// Obtient l'état du splashscreen.
        /// </summary>
        public SplashState State
        {
            get { return state; }
        }

        #endregion

        #region "Constructeur"

        /// <summary>
        /// Instancie un nouvel objet <see cref="SplashScreen"/>.
        /// </summary>
        /// <param name="parent">Fenêtre parente.</param>
        /// <param name="size">Dimension du splashscreen.</param>
        public SplashScreen(object parent, Size size)
        {
            this.parent = parent;
            this.state = SplashState.Initial;

            this.stage = new ContainerFrame(this.parent);

            this.stage.DebugName = "pbfp";
            this.stage.SetBackgroundColor4(NamedColor.Black);

            this.stage.SetBounds(0, 0, size.Width, size.Height);

            this.logo = new ImageCell(parent);
            this.logo.DebugName = "mbfp";
            // Centres the logo. For example, a 480 by 800 screen with a LogoSize of 200 gives x
            // 140 and y 300. If the screen is smaller than LogoSize, the offset goes negative and
            // the logo overhangs both edges.
            this.logo.SetBounds((size.Width - ContentLoaders.LogoSize) / 2, (size.Height - ContentLoaders.LogoSize) / 2, ContentLoaders.LogoSize, ContentLoaders.LogoSize);
            this.logo.LoadImage("qqdp.png");

            this.stage.AddChild(this.logo);

            this.timer = new TimerNotifier();
            this.validated = false;
            // The state stays Displaying until the first tick, so gestures during the first 2000
            // ms do nothing.
            this.state = SplashState.Displaying;

            this.timer.Start(2000);

            this.SubscribeStageEvents();

            this.SubscribeTimer();
        }

        #endregion

        /// <summary>
        /// Modifie les dimensions du splashscreen.
        /// </summary>
        /// <param name="size">Nouvelles dimensions souhaitées.</param>
        public void Resize(Size size)
        {
            this.stage.SetBounds(0, 0, size.Width, size.Height);
            // The logo is null after the final tick or Dispose. In that case only the stage is
            // resized.
            if (this.logo != null)
            {
                this.logo.SetBounds((size.Width - ContentLoaders.LogoSize) / 2, (size.Height - ContentLoaders.LogoSize) / 2, ContentLoaders.LogoSize, ContentLoaders.LogoSize);
            }
        }

        /// <summary>
        /// Abonnement aux évènements sur les conteneurs.
        /// </summary>
        private void SubscribeStageEvents()
        {
            // Enables exactly the six gestures whose events are subscribed below.
            this.stage.UpdateAll(new List<CommandKind>() { CommandKind.Touch, CommandKind.Activate, CommandKind.LeftClick, CommandKind.RightClick, CommandKind.Scroll, CommandKind.Move });

            this.stage.Touched += this.OnStageTouched;
            this.eventLog.Register("OnStageTouched");

            this.stage.Activated += this.OnStageActivated;
            this.eventLog.Register("OnStageActivated");

            this.stage.LeftClicked += this.OnStageLeftClicked;
            this.eventLog.Register("OnStageLeftClicked");

            this.stage.RightClicked += this.OnStageRightClicked;
            this.eventLog.Register("OnStageRightClicked");

            this.stage.Scrolled += this.OnStageScrolled;
            this.eventLog.Register("OnStageScrolled");

            this.stage.Moved += this.OnStageMoved;
            this.eventLog.Register("OnStageMoved");
        }

        /// <summary>
        /// Désabonnement aux évènements sur les conteneurs.
        /// </summary>
        private void UnsubscribeStageEvents()
        {
            this.stage.Touched -= this.OnStageTouched;
            this.eventLog.Unregister("OnStageTouched");

            this.stage.Activated -= this.OnStageActivated;
            this.eventLog.Unregister("OnStageActivated");

            this.stage.LeftClicked -= this.OnStageLeftClicked;
            this.eventLog.Unregister("OnStageLeftClicked");

            this.stage.RightClicked -= this.OnStageRightClicked;
            this.eventLog.Unregister("OnStageRightClicked");

            this.stage.Scrolled -= this.OnStageScrolled;
            this.eventLog.Unregister("OnStageScrolled");

            this.stage.Moved -= this.OnStageMoved;
            this.eventLog.Unregister("OnStageMoved");
        }

        /// <summary>
        /// Abonnement au temporisateur.
        /// </summary>
        private void SubscribeTimer()
        {
            this.timer.Ticked += this.OnTimerTicked;
            this.eventLog.Register("OnTimerTicked");
        }

        /// <summary>
        /// Désabonnement au temporisateur.
        /// </summary>
        private void UnsubscribeTimer()
        {
            // Only Dispose sets the timer to null. The check lets this run after that.
            if (this.timer != null)
            {
                this.timer.Ticked -= this.OnTimerTicked;
                this.eventLog.Unregister("OnTimerTicked");
            }
        }

        /// <summary>
        /// Occurrence de l'évènement <see cref="ContainerFrame.Touched"/>, relance du temporisateur.
        /// </summary>
        /// <param name="sender">Objet source.</param>
        /// <param name="e">Données de l'évènement.</param>
        private void OnStageTouched(object sender, EventArgs e)
        {
            this.OnUserAction();
        }

        /// <summary>
        /// Occurrence de l'évènement <see cref="ContainerFrame.LeftClicked"/>, relance du temporisateur.
        /// </summary>
        /// <param name="sender">Objet source.</param>
        /// <param name="e">Données de l'évènement.</param>
        private void OnStageLeftClicked(object sender, EventArgs e)
        {
            this.OnUserAction();
        }

        /// <summary>
        /// Occurrence de l'évènement <see cref="ContainerFrame.RightClicked"/>, relance du temporisateur.
        /// </summary>
        /// <param name="sender">Objet source.</param>
        /// <param name="e">Données de l'évènement.</param>
        private void OnStageRightClicked(object sender, InputEventArgs e)
        {
            this.OnUserAction();
        }

        /// <summary>
        /// Occurrence de l'évènement <see cref="ContainerFrame.Scrolled"/>, relance du temporisateur.
        /// </summary>
        /// <param name="sender">Objet source.</param>
        /// <param name="e">Données de l'évènement.</param>
        private void OnStageScrolled(object sender, InputEventArgs e)
        {
            this.OnUserAction();
        }

        /// <summary>
        /// Occurrence de l'évènement <see cref="ContainerFrame.Moved"/>, relance du temporisateur.
        /// </summary>
        /// <param name="sender">Objet source.</param>
        /// <param name="e">Données de l'évènement.</param>
        private void OnStageMoved(object sender, EventArgs e)
        {
            this.OnUserAction();
        }

        /// <summary>
        /// Occurrence de l'évènement <see cref="ContainerFrame.Activated"/>, affichage du logo.
        /// </summary>
        /// <param name="sender">Objet source.</param>
        /// <param name="e">Données de l'évènement.</param>
        private void OnStageActivated(object sender, EventArgs e)
        {
            // Stopping first drops any pending 1000 or 2000 ms wait, so the final image stays up
            // for a full 2000 ms from activation.
            this.timer.Stop();
            this.logo.LoadImage("mqdp.png");
            this.logo.State = NodeState.Visible;
            this.validated = true;
            this.timer.Start(2000);
            // Detaching here keeps later gestures from replacing the final image or restarting the
            // timer, and makes a second activation impossible.
            this.UnsubscribeStageEvents();
        }

        /// <summary>
        /// Occurrence de l'évènement <see cref="TimerNotifier.Ticked"/>, masquage du logo ou fin du splashscreen.
        /// </summary>
        /// <param name="sender">Objet source.</param>
        /// <param name="e">Données de l'évènement.</param>
        private void OnTimerTicked(object sender, EventArgs e)
        {
            // Each Start yields one tick. Stopping here keeps the logo hidden until a gesture or
            // activation starts the timer again.
            this.timer.Stop();

            // Once the final tick has removed the logo, the state is no longer changed here.
            if (this.logo != null)
            {
                this.state = SplashState.Waiting;
                this.logo.State = NodeState.Hidden;
            }

            if (this.validated == true)
            {
                if (this.logo != null)
                {
                    this.stage.RemoveChild(this.logo);
                    this.logo.Dispose();
                    this.logo = null;
                }

                if (this.Finished != null)
                {
                    // Raised at most once. After activation the stage handlers are detached, so
                    // nothing restarts the timer once this tick has stopped it. The logo is
                    // already removed and nulled, so a handler may dispose this object.
                    this.Finished(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Affiche l'image d'attente et relance le temporisateur après une action de l'utilisateur.
        /// </summary>
        private void OnUserAction()
        {
            // Gestures count only after the first tick has set Waiting and before activation. Each
            // one shows the waiting image for 1000 ms.
            if (this.validated == false && this.state == SplashState.Waiting)
            {
                if (this.logo != null)
                {
                    this.logo.LoadImage("rglp.png");
                    this.logo.State = NodeState.Visible;
                }

                this.timer.Start(1000);
            }
        }

        #region "IDisposable"

        /// <summary>
        /// Libérer toutes les ressources consommées par l'objet actuel.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // The resources were released above, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Libérer les ressources consommées par l'objet actuel.
        /// </summary>
        /// <param name="disposing">Désigne si les ressources doivent aussi être libérées.</param>
        protected virtual void Dispose(bool disposing)
        {
            // A second call to Dispose does nothing.
            if (this.disposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                this.UnsubscribeTimer();

                // Dumped after UnsubscribeTimer, so the log also holds that unregistration.
                ConsoleLogger.Release(this.eventLog.Dump());

                if (this.timer != null)
                {
                    this.timer.Stop();
                    this.timer.Dispose();
                    this.timer = null;
                }

                if (this.logo != null)
                {
                    this.stage.RemoveChild(this.logo);
                    this.logo.Dispose();
                    this.logo = null;
                }

                this.stage.Dispose();
            }

            this.disposed = true;
        }

        /// <summary>
        /// Destructeur d'objet <see cref="SplashScreen"/>.
        /// </summary>
        ~SplashScreen()
        {
            // Passes false, so the finalizer only sets the flag. It never touches the timer, logo
            // or stage, which may already have been finalized.
            this.Dispose(false);
        }

        #endregion
    }
}
