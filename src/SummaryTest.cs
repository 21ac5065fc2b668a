/*
 * Runs a fixed sequence of optional workloads during Prepare, each switched on by its own flag
 * under Options.Summary and all gated by Options.SummaryEnabled. Each workload follows the same
 * pattern: it assigns a new ResultLog with its own key and Version to Context, repeats one
 * operation Version times, then calls Context.Complete followed by FlushMessages. Context is
 * shared and replaced by each workload in turn. RunAsync does no work.
 */
using System;
using System.Threading.Tasks;

namespace DalraVel
{
	public class SummaryTest : TestCaseBase
	{
		public SummaryTest(BenchmarkOptions options, HostContext host) : base(options, host)
		{
		}

		/// <summary>
		/// Awaits an already-completed task, so all of this test's work happens in Prepare.
		/// </summary>
		public override async Task RunAsync()
		{
			await Task.FromResult<bool>(true);
		}

		public override void Prepare()
		{
			// Master switch: when false, none of the per-workload flags below are read.
			bool enabled = Options.SummaryEnabled;
			if (enabled)
			{
				this.MeasureTypeMapCreation();
				this.MeasureProbeCreation();
				this.MeasureViewCreation();
				this.MeasureTestCreation();
				this.MeasureEmptyLoop();
				this.MeasureSceneRendering();
			}
		}

		private void MeasureTypeMapCreation()
		{
			bool enabled = Options.Summary.TypeMapCreation;
			if (enabled)
			{
				// Context is replaced here, so this log covers only the loop below, up to
				// Complete.
				this.Context = new ResultLog("mqr.lmcn", this.Version);
				// The loop runs Version times; with Version 3, num takes 0, 1 and 2. If Version is
				// zero or negative, the body never runs, but the log is still created, completed
				// and flushed.
				int num = 0;
				bool flag = num < this.Version;
				while (flag)
				{
					TypeMapFactory typeMapFactory = new TypeMapFactory();
					// A new factory is made on each pass, and ToString is called on the created
					// map so that the result is used.
					typeMapFactory.Create<ExportOperation>().ToString();
					num++;
					flag = (num < this.Version);
				}
				this.Context.Complete();
				this.FlushMessages();
			}
		}

		private void MeasureProbeCreation()
		{
			bool enabled = Options.Summary.ProbeCreation;
			if (enabled)
			{
				this.Context = new ResultLog("mqr.mfpm", this.Version);
				int num = 0;
				bool flag = num < this.Version;
				while (flag)
				{
					new EmptyProbe().ToString();
					num++;
					flag = (num < this.Version);
				}
				this.Context.Complete();
				this.FlushMessages();
			}
		}

		private void MeasureViewCreation()
		{
			bool enabled = Options.Summary.ViewCreation;
			if (enabled)
			{
				this.Context = new ResultLog("mqr.fnnm", this.Version);
				int num = 0;
				bool flag = num < this.Version;
				while (flag)
				{
					// The view id joins a new Guid, a colon and the Grid layout name, so every
					// pass gets a distinct id. The view is initialized and then disposed within
					// the same pass.
					ChartView chartView = new ChartView(Guid.NewGuid().ToString() + ":" + LayoutMode.Grid.ToString(), Host.Activity);
					chartView.Initialize();
					chartView.Dispose();
					// The node spans 100 to 110 ms, and its parent and group ids are -1.
					TimelineClipView clipView = new TimelineClipView(Guid.NewGuid().ToString(), new NodeInfo
					{
						Index = 0,
						Start = TimeSpan.FromMilliseconds(100.0),
						End = TimeSpan.FromMilliseconds(110.0),
						ParentId = -1,
						GroupId = -1,
						Layer = 0,
						Label = ""
					}, new ViewOptions(), Host.Activity);
					clipView.BuildTracks();
					clipView.Dispose();
					num++;
					flag = (num < this.Version);
				}
				this.Context.Complete();
				this.FlushMessages();
			}
		}

		private void MeasureTestCreation()
		{
			bool enabled = Options.Summary.TestCreation;
			if (enabled)
			{
				this.Context = new ResultLog("mqr.lmmm", this.Version);
				int num = 0;
				bool flag = num < this.Version;
				while (flag)
				{
					// Each pass constructs nine test cases with the default options plus one
					// TestRunner, calling only ToString on each.
					new SummaryTest(TestRunner.DefaultOptions, Host).ToString();
					new RenderBenchmark(TestRunner.DefaultOptions, Host).ToString();
					new ConnectionTest(TestRunner.DefaultOptions, Host).ToString();
					new ReportTest(TestRunner.DefaultOptions, Host).ToString();
					new FilterTest(TestRunner.DefaultOptions, Host).ToString();
					new TestRunner(Host).ToString();
					new ExportTest(TestRunner.DefaultOptions, Host).ToString();
					new ChartTest(TestRunner.DefaultOptions, Host).ToString();
					new SearchTest(TestRunner.DefaultOptions, Host).ToString();
					new GridTest(TestRunner.DefaultOptions, Host).ToString();
					num++;
					flag = (num < this.Version);
				}
				this.Context.Complete();
				this.FlushMessages();
			}
		}

		private void MeasureEmptyLoop()
		{
			bool enabled = Options.Summary.EmptyLoop;
			if (enabled)
			{
				this.Context = new ResultLog("mqr.gflm", this.Version);
				int num = 0;
				bool flag = num < this.Version;
				while (flag)
				{
					// The body only advances the counter, so this workload repeats the bare loop
					// with no other operation.
					num++;
					flag = (num < this.Version);
				}
				this.Context.Complete();
				this.FlushMessages();
			}
		}

		private void MeasureSceneRendering()
		{
			bool enabled = Options.Summary.SceneRendering;
			if (enabled)
			{
				this.Context = new ResultLog("mqr.bpdm", this.Version);
				int num = 0;
				bool flag = num < this.Version;
				while (flag)
				{
					// A fresh builder is used on each pass: it moves to the origin, adds a 600 by
					// 600 rectangle at 400,400, sets a 600 by 600 size and is closed before being
					// wrapped.
					SceneBuilder builder = new SceneBuilder();
					builder.MoveTo(new Point
					{
						X = 0.0,
						Y = 0.0
					});
					builder.AddRectangle(new Point
					{
						X = 400.0,
						Y = 400.0
					}, new Size
					{
						Width = 600.0,
						Height = 600.0
					});
					builder.SetSize(new Size
					{
						Width = 600.0,
						Height = 600.0
					});
					builder.Close();
					RenderWrapper wrapper = new SceneWrapper(builder, Host);
					// The renderer is disposed before the wrapper it was given.
					new ShapeRenderer(wrapper, builder).Dispose();
					wrapper.Dispose();
					num++;
					flag = (num < this.Version);
				}
				this.Context.Complete();
				this.FlushMessages();
			}
		}
	}
}
