/*
 * Provides a scene host whose constructor installs a NoOpStateHandler as its Rules, resolves a
 * ContainerService from the session and attaches itself to it. Every lifecycle, input and item
 * override either does nothing or awaits an empty delegate started with Task.Factory.StartNew.
 * Those async members therefore finish on a later continuation without changing any state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// A rule that leaves every change batch untouched in both Apply and LoadAsync.
	/// </summary>
	public class NoOpStateHandler : ButtonRuleBase
	{

        public NoOpStateHandler(LayoutHost layoutHost)	:base (layoutHost)
        {        
        }

        public override void Apply(ChangeBatch<ListItem> changes)
        {

        }

        public override async Task LoadAsync(ChangeBatch<ListItem> changes, bool refresh)
        {

            await Task.Factory.StartNew(
               () =>
               {

               });

        }
	}



	public class SceneController : LayoutHost
	{
		/// <summary>
		/// The `as` cast yields null if Rules is later replaced by a rule of another type.
		/// </summary>
		private NoOpStateHandler Handler
		{ 
			get { return Rules as NoOpStateHandler; } 
		}

		public SceneController (HostContext context, IRuntimeSession session) : base (context, session)
		{
            // Rules is assigned first, so Handler returns this instance instead of null from here
            // on.
            Rules = new NoOpStateHandler (this);
            // Both session and its Resolver are dereferenced, so a null for either makes the
            // constructor throw.
            Container = session.Resolver.Resolve<ContainerService>();
            Container.Attach (this);
		}

		public override async Task ActivateAsync (bool animated)
		{

            // The animated flag is not read.
            await Task.Factory.StartNew(
                () =>
                {

                });

		}

		public override void Deactivate ()
		{
		}

		public override void Refresh ()
		{
		}

		public override void Reset ()
		{
		}

		protected override void OnEnter ()
		{
		}
        public override void Update()
        {
            // Adds nothing to the base behaviour.
            base.Update();           
        }

		protected override Task ConnectAsync ()
		{
			// The started task is returned directly instead of being awaited.
			return Task.Factory.StartNew (() => {
			});
		}

        /// <summary>
        /// Neither node nor nodes is read.
        /// </summary>
        protected override Task ResolveAsync(ExecutionNode node, List<ExecutionNode> nodes)
        {
            return Task.Factory.StartNew(() =>
            {

            });
        }


        protected override void Suspend()
        {
        }

        protected override async Task SaveAsync()
        {

            await Task.Factory.StartNew(
               () =>
               {

               });
        }

		protected override async Task LoadAsync ()
		{
            await Task.Factory.StartNew(
               () =>
               {

               });
		}

		protected override async Task UnloadAsync ()
		{
            await Task.Factory.StartNew(
               () =>
               {

               });
		}

		protected override async Task StartAsync ()
		{

            await Task.Factory.StartNew(
               () =>
               {

               });

		}

		protected override async Task StopAsync ()
		{

            await Task.Factory.StartNew(
               () =>
               {

               });

		}

		protected override void OnShow()
		{
		}

		protected override void OnHide()
		{
		}
        protected override void OnFocus()
        {
        }

        protected override void OnBlur()
        {
        }

        /// <summary>
        /// The item is not read.
        /// </summary>
        public override async Task ProcessItemAsync(LabelItem item)
        {

            await Task.Factory.StartNew(
               () =>
               {

               });

        }

        public override void BindItem(NumericValue item)
        {

        }


        public override void UnbindItem (NumericValue item)
		{
		}

        public override void HandleInput(object sender, EventInfo info)
        {

        }

        public override void HandleRelease(object sender, EventInfo info)
        {

        }

        protected override void Validate()
        {
        }

        protected override void Rebuild()
        {

        }
	}
}
