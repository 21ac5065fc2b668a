/*
 * Sets up a layout host that installs a NoOpHandler as its button rule, then resolves a
 * ConnectionMonitor from the session and registers itself with it. No other override adds
 * behavior: Refresh only calls the base, the void hooks are empty, and the async hooks finish once
 * an empty delegate runs on the current task scheduler.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DalraVel;
using DalraVel;
using DalraVel;
using DalraVel;

namespace DalraVel
{
	public class SessionHost : LayoutHost
	{
		public SessionHost(HostContext context, IRuntimeSession session) : base(context, session)
		{
			ButtonRule = new NoOpHandler(this);
			
			// The session, its Resolver and the resolved monitor must all be non-null, because
			// Register is called on the result without a check.
			Monitor = session.Resolver.Resolve<ConnectionMonitor>();
			Monitor.Register(this);
		}
		
		public override async Task StartAsync(bool resume)
		{
			// Awaiting the started empty task makes the method yield instead of completing
			// synchronously.
			await Task.Factory.StartNew(() => {});
		}
		
		public override void Stop()
		{
			
		}
		
		public override void Reset()
		{
		}
		
		public override void Flush()
		{
		}
		
		protected override void OnInitialize()
		{
		}
		
		public override void Refresh()
		{
			base.Refresh();
		}
		
		protected override Task ShutdownAsync()
		{
			// Returns the started task directly instead of awaiting it, so callers wait on the
			// same empty work.
			return Task.Factory.StartNew(() => {});
		}
		
		protected override Task ProcessAsync(ExecutionNode node, List<ExecutionNode> nodes)
		{
			return Task.Factory.StartNew(() => {});
		}
		
		protected override void OnDisconnected()
		{
		}
		
		protected override async Task InitializeAsync()
		{
			await Task.Factory.StartNew(() => {});
		}
		
		protected override async Task StopAsync()
		{
			await Task.Factory.StartNew(() => {});
		}
		
		protected override async Task PauseAsync()
		{
			await Task.Factory.StartNew(() => {});
		}
		
		protected override async Task ResumeAsync()
		{
			await Task.Factory.StartNew(() => {});
		}
		
		protected override async Task CloseAsync()
		{
			await Task.Factory.StartNew(() => {});
		}
		
		protected override void OnOpen()
		{
		}
		
		protected override void OnClose()
		{
		}
		
		protected override void OnError()
		{
		}
		
		protected override void OnTimeout()
		{
		}
		
		public override async Task HandleAsync(LabelItem button)
		{
			await Task.Factory.StartNew(() => {});
		}
		
		public override void OnSubscribed(NumericValue value)
		{
		}
		
		public override void OnUnsubscribed(NumericValue value)
		{
		}
		
		public override void OnMessageSent(object sender, EventInfo eventInfo)
		{
		}
		
		public override void OnMessageReceived(object sender, EventInfo eventInfo)
		{
		}
		
		protected override void ReleaseResources()
		{
		}
		
		protected override void Cleanup()
		{
		}
	}
}
