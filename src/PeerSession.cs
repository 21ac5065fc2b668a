/*
 * A LayoutHost that, when constructed, creates its own PeerHandle as Link and registers itself
 * with the PeerRegistry resolved from the runtime session. Its lifecycle, I/O and event overrides
 * do no work of their own. The synchronous ones are empty and the asynchronous ones complete once
 * an empty task has run, while OnTick defers to the base class.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalraVel
{
	public class PeerSession : LayoutHost
    {
        /// <summary>
        /// Typed view of the inherited Link; null if Link is not a PeerHandle.
        /// </summary>
        private PeerHandle Handle
        {
            get { return Link as PeerHandle; }
        }

        public PeerSession( HostContext context, IRuntimeSession session ) : base( context, session )
        {
            // Link is set before Attach, so the registry receives a session whose handle already
            // exists.
            Link = new PeerHandle( this );

            Registry= session.Resolver.Resolve<PeerRegistry>();
            Registry.Attach( this );
        }

        public override async Task ConnectAsync( Boolean force )
        {
            await Task.Factory.StartNew( () =>
            {
            } );
        }

        public override void OnStart()
        {
        }

        public override void OnStop()
        {
        }

        public override void OnPause()
        {
        }

        protected override void OnResume()
        {
        }

        /// <summary>
        /// The only override here that delegates to the base implementation.
        /// </summary>
        public override void OnTick()
        {
            base.OnTick();
        }

        protected override Task LoadAsync()
        {
            return Task.Factory.StartNew( () =>
            {
            } );
        }

        /// <summary>
        /// Neither the node nor the node list is read, and the task completes as soon as its empty
        /// body runs.
        /// </summary>
        protected override Task SendAsync( ExecutionNode node, List<ExecutionNode> nodes )
        {
            return Task.Factory.StartNew( () =>
            {
            } );
        }

        protected override void OnReset()
        {
        }

        protected override async Task SaveAsync()
        {
            await Task.Factory.StartNew( () =>
            {
            } );
        }

        protected override async Task FlushAsync()
        {
            await Task.Factory.StartNew( () =>
            {
            } );
        }

        protected override async Task CloseAsync()
        {
            await Task.Factory.StartNew( () =>
            {
            } );
        }

        protected override async Task ReadAsync()
        {
            await Task.Factory.StartNew( () =>
            {
            } );
        }

        protected override async Task WriteAsync()
        {
            await Task.Factory.StartNew( () =>
            {
            } );
        }

        protected override void OnEnter()
        {
        }

        protected override void OnExit()
        {
        }

        protected override void OnFocus()
        {
        }

        protected override void OnBlur()
        {
        }

        public override async Task HandleMessageAsync( LabelItem item )
        {
            await Task.Factory.StartNew( () =>
            {
            } );
        }

        public override void OnAccept( NumericValue value )
        {
        }

        public override void OnRelease( NumericValue value )
        {
        }

        public override void OnPacket( Object sender, EventInfo args )
        {
        }

        public override void OnError( Object sender, EventInfo args )
        {
        }

        protected override void OnClosed()
        {
        }

        protected override void OnTimeout()
        {
        }
    }
}
