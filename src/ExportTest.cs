/*
 * Two test cases that build and tear down UI objects against a shared host. ExportTest does all
 * its work in RunAsync and ChartTest does all its work in Prepare. Each group is gated by an
 * option flag and uses the same sequence: assign a new ResultLog to the inherited Context with a
 * key and Version, run Version iterations, call Context.Complete, then FlushMessages. In every
 * iteration, objects are created, attached to Host.Root, driven or subscribed, then detached and
 * disposed. Because Context is reassigned by each group, groups must run one after another, never
 * interleaved.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalraVel
{
  public class ExportTest : TestCaseBase
  {
    /// <summary>
    /// Has no state of its own; both arguments go straight to the base class.
    /// </summary>
    public ExportTest(BenchmarkOptions nnr, HostContext ppqm) : base(nnr, ppqm)
    {
    }

    /// <summary>
    /// Groups run in this fixed order. Each one replaces Context with a new ResultLog and flushes
    /// after Complete. An exception rethrown by the export in TestTimelinesAsync stops every group
    /// after it.
    /// </summary>
    public override async Task RunAsync()
    {
      // When RunExportTests is false, no group runs and Context keeps whatever value it had.
      if (Options.RunExportTests)
      {
        TestResourceSlots();
        TestLocationView();
        TestPointPicker();
        // This is the only awaited group, so TestGeometry replaces Context only after the export
        // call inside has finished.
        await TestTimelinesAsync();
        TestGeometry();
        TestSplashScreen();
        TestPanelSettings();
        TestFonts();
}
    }

    /// <summary>
    /// Left empty because ExportTest does all its work in RunAsync.
    /// </summary>
    public override void Prepare()
    {
    }

    /// <summary>
    /// Runs four sub-runs, each under its own ResultLog key: a full panel drive on a fresh
    /// resource, a bare create-and-dispose, a longer drive on shared sample resources, and binding
    /// through TrackBinder.
    /// </summary>
    private void TestResourceSlots()
    {
      if (Options.Export.Resources)
      {
        // Version serves both as the iteration count and as the second ResultLog argument.
        Context = new ResultLog("rpfm.npnp-1", Version);
        for (var i = 0; i < Version; i++)
        {
          var resource = ContentLoaders.CreateResource(new Size { Width = 500, Height = 500 }, HandlePosition.Star, false, ElementStyle.StarIcon, DisplayStyle.Yellow, ContentLoaders.TextSample(2), 1);
          var slot = new ResourceSlot(resource, Writer, Host.Activity);
          // If slot.mpfm is not a ChartSeriesView, panel is null and the Parent assignment below
          // throws NullReferenceException.
          var panel = slot.mpfm as ChartSeriesView;
          // panel.Element must be a ContainerFrame. Otherwise `as` yields null, and SetSize on
          // the next line throws NullReferenceException.
          panel.Parent = Host.Root;
          (panel.Element as ContainerFrame).SetSize(100, 100);
          // Attachment is switched on and off twice. After the caption change it is switched off
          // again while it is already off.
          panel.ToggleAttachment(true);
          panel.ToggleAttachment(false);
          panel.ToggleAttachment(true);
          panel.ToggleAttachment(false);
          resource.Caption = ContentLoaders.TextSample(1);
          panel.ToggleAttachment(false);
          panel.Text = "bgl";
          // Each slot is disposed within its own iteration, so no slot outlives the loop pass that
          // made it.
          slot.Dispose();
        }
        Context.Complete();

        FlushMessages();

        Context = new ResultLog("rpfm.npnp-2", Version);
        for (var i = 0; i < Version; i++)
        {
          var slot = new ResourceSlot(ContentLoaders.CreateResource(new Size { Width = 500, Height = 500 }, HandlePosition.Star, false, ElementStyle.StarIcon, DisplayStyle.Yellow, ContentLoaders.TextSample(2), 1), Writer, Host.Activity);
          // No cast is made here, so this sub-run does not require mpfm to be a ChartSeriesView.
          slot.mpfm.Parent = Host.Root;
          slot.Dispose();
        }
        Context.Complete();

        FlushMessages();

        Context = new ResultLog("rpfm.npnp-3", Version);
        for (var i = 0; i < Version; i++)
        {
          // i % 4 cycles through indices 0,1,2,3,0,…; for example, i=6 picks index 2. Resources
          // needs at least four entries.
          var resource = ContentLoaders.SampleChart.Resources[i % 4];
          var slot = new ResourceSlot(resource, Writer, Host.Activity);
          var panel = slot.mpfm as ChartSeriesView;
          panel.Parent = Host.Root;
          (panel.Element as ContainerFrame).SetSize(100, 100);
          panel.ToggleAttachment(true);
          panel.ToggleAttachment(false);
          resource.Caption = ContentLoaders.TextSample(1);
          panel.ToggleAttachment(false);
          panel.Text = "rgl";
          // Arrangement is stepped through five values, and the last assignment, M11, is the one
          // left in place.
          panel.Arrangement = TextAlignment.M01;
          panel.Arrangement = TextAlignment.M02;
          panel.Arrangement = TextAlignment.M00;
          panel.Arrangement = TextAlignment.M10;
          panel.Arrangement = TextAlignment.M11;
          // Visibility ends true and highlight ends false before Relayout, RefreshTrack and the
          // opacity change.
          panel.SetVisible(true);
          panel.SetVisible(false);
          panel.SetVisible(true);
          panel.SetHighlighted(true);
          panel.SetHighlighted(false);
          panel.Relayout();
          panel.RefreshTrack();
          panel.SetOpacity(0.5);
          slot.Dispose();
        }
        Context.Complete();

        FlushMessages();

        Context = new ResultLog("rpfm.dlnp", Version);
        for (var i = 0; i < Version; i++)
        {
          var slot = new ResourceSlot(ContentLoaders.SampleChart.Resources[i % 4], Writer, Host.Activity);
          var slots = new List<ResourceSlot>();
          slots.Add(slot);

          // Attach receives a one-slot list. Its result is indexed and shrunk with RemoveAt, so it
          // must be a mutable indexed list.
          var panels = TrackBinder.Attach(slots, Host.Root);
          // Takes the first panel, removes it, then disposes it, repeating until the list is
          // empty. Count() here is the LINQ extension.
          while (panels.Count() > 0)
          {
            var panel = panels[0] as ChartSeriesView;
            panels.RemoveAt(0);
            panel.Dispose();
            panel = null;
          }
        }
        Context.Complete();

        FlushMessages();
      }
    }

    /// <summary>
    /// Adds the map to Host.Root, sets its ZIndex and subscribes OnFinished. It then removes the
    /// map and unsubscribes before disposing, so no handler is left on a disposed view.
    /// </summary>
    private void TestLocationView()
    {
      if (Options.Export.LocationView)
      {
        Context = new ResultLog("rpfm.fhmp", Version);
        for (var i = 0; i < Version; i++)
        {
          var view = new LocationView(Host.Activity, ContentLoaders.SampleChart.Model.Region.Size);
          Host.Root.AddChild(view.Map);
          view.Map.ZIndex = 11011;
          view.Finished += OnFinished;
          Host.Root.RemoveChild(view.Map);
          view.Finished -= OnFinished;
          view.Dispose();
          view = null;
        }
        Context.Complete();

        FlushMessages();
      }
    }

    private void TestPointPicker()
    {
      if (Options.Export.PointPicker)
      {
        Context = new ResultLog("rpfm.qrlp", Version);
        for (var i = 0; i < Version; i++)
        {
          // The nested conditional maps i % 4 to Runner0–Runner3. For example, i=6 gives 2, which
          // selects Runner2.
          var scene = ContentLoaders.CreateScene(i % 4 == 0 ? EffectKind.Runner0 : i % 4 == 1 ? EffectKind.Runner1 : i % 4 == 2 ? EffectKind.Runner2 : EffectKind.Runner3);
          // Each scene is tied to the default catalog entry through its Uid and Number.
          scene.SourceUid = ContentLoaders.Catalog.Default.Uid;
          scene.LayerId = ContentLoaders.Catalog.Default.Number;

          var picker = new PointPicker(Host.Activity, ContentLoaders.SampleChart.Model.Region.Size.Clone(), scene);
          Host.Root.AddChild(picker.Map);
          picker.Map.ZIndex = 11008;
          // Both events are subscribed and then removed, in the same order, before the map is
          // detached.
          picker.Accepted += OnFinished;
          picker.Rejected += OnFinished;
          picker.Accepted -= OnFinished;
          picker.Rejected -= OnFinished;
          Host.Root.RemoveChild(picker.Map);
          picker.Dispose();
          picker = null;
        }
        Context.Complete();

        FlushMessages();
      }
    }

    /// <summary>
    /// Has two logged phases. Between them, one export runs and is not counted in either log.
    /// </summary>
    private async Task TestTimelinesAsync()
    {
      if (Options.Export.Timeline)
      {
        Context = new ResultLog("rpfm.cmgp-rhgp", Version);
        // A single PointSpec is created once, outside the loop, and used as both StartPoint and
        // EndPoint of every schedule.
        var pointSpec = new PointSpec { Color = ColorConverter.GetColor(NamedColor.Ten), Easing = Easing.UsePrint, Anchor = AnchorKind.Start };
        for (var i = 0; i < Version; i++)
          {
          // Kind alternates by parity: even i gives TwoDirPlus and odd i gives N.
          var page = new PageModel
            {
            Key = "qcmn",
            Header = new HeaderSpec { ShowTitle = false, ShowBorder = false, IsVisible = false, IsDirty = true, Quality = RenderQuality.Q4 },
            Kind = (i % 2 == 0 ? MediaKind.TwoDirPlus : MediaKind.N)
            };
          var schedule = new ScheduleModel
            {
            Parent = null,
            Region = new Bounds { Size = new Size { Width = 100, Height = 100 } },
            Scale = ScaleConstants.Normal,
            IsLocked = false,
            Rate = 11.11,
            HorizontalRatio = 0.5,
            VerticalRatio = 0.5,
            StartPoint = pointSpec,
            EndPoint = pointSpec
            };

          // The same page is passed directly and is also used by CreatePage together with the
          // schedule.
          var timeline = new TimelineControl(page, ContentLoaders.CreatePage(schedule, page, EffectKind.Q14), Host.Activity);
          // Initialize runs before the scroll offset is set and before the timeline is added to
          // the root.
          timeline.Initialize();
          timeline.SetScrollOffset(500);
          Host.Root.AddChild(timeline);
          // All six handlers are attached only while the timeline is in the tree. The same six are
          // removed after RemoveChild and before Dispose.
          timeline.HeaderChanged += OnFinished;
          timeline.PageChanged += OnFinished;
          timeline.LeftPanelChanged += OnFinished;
          timeline.RightPanelChanged += OnFinished;
          timeline.ScrollChanged += OnFinished;
          timeline.ItemsChanged += OnFinished;
          Host.Root.RemoveChild(timeline);
          timeline.HeaderChanged -= OnFinished;
          timeline.PageChanged -= OnFinished;
          timeline.LeftPanelChanged -= OnFinished;
          timeline.RightPanelChanged -= OnFinished;
          timeline.ScrollChanged -= OnFinished;
          timeline.ItemsChanged -= OnFinished;
          timeline.Dispose();
          timeline = null;
        }
        Context.Complete();

        FlushMessages();

        // Built once, after the first log is completed. The group holds fourteen items: twelve
        // HeaderSpec and two TempSource.
        var exportSchedule = new ScheduleModel
        {
          Group = new GroupModel
          {
            Items = new List<IDirtyState>
            {
              new HeaderSpec{ Quality = RenderQuality.Q0, IsVisible = true },
              new HeaderSpec{ Quality = RenderQuality.Q1, IsVisible = true },
              new HeaderSpec{ Quality = RenderQuality.Q5, IsVisible = true },
              new TempSource { Quality = RenderQuality.Q2, StartEvent = EventCode.Q4, EndEvent = EventCode.Q3 },
              new HeaderSpec{ Quality = RenderQuality.Q7, IsVisible = true },
              new HeaderSpec{ Quality = RenderQuality.Q6, IsVisible = true },
              new HeaderSpec{ Quality = RenderQuality.Q11, State =NodeState.Once },
              new HeaderSpec{ Quality = RenderQuality.Q10, IsVisible = true },
              new HeaderSpec{ Quality = RenderQuality.Q3, State =NodeState.Once },
              new HeaderSpec{ Quality = RenderQuality.Q12, State =NodeState.Once },
              new TempSource { Quality = RenderQuality.Q2, StartEvent = EventCode.Q4, EndEvent = EventCode.Q0 },
              new HeaderSpec{ Quality = RenderQuality.Q9, IsVisible = true },
              new HeaderSpec{ Quality = RenderQuality.Q13 },
              new HeaderSpec{ Quality = RenderQuality.Q8 }
            }
          }
        };

        var canvasSize = new Size { Width = 500, Height = 300 };
        var elementSize = 200;
        exportSchedule.CanvasSize = canvasSize.Clone();
        // The region is inset by Margin on every side. Its origin is (Margin, Margin) and its size
        // is (500 − 2·Margin) × (300 − 2·Margin).
        exportSchedule.Region = new Bounds {
          Location = new Point { X = ContentLoaders.Margin,Y =ContentLoaders.Margin },
          Size = new Size { Width = canvasSize.Width - 2 * ContentLoaders.Margin, Height = canvasSize.Height - 2 * ContentLoaders.Margin }
        };

        // The element and both resources are sized from the inset region with elementSize 200. The
        // resources differ only in handle position.
        exportSchedule.Elements = new List<ElementSource> { ContentLoaders.CreateElement(exportSchedule.Region.Size, TimeInForce.N, true, elementSize) };
        exportSchedule.Resources = new List<ResourceSource>{
                ContentLoaders.CreateResource(exportSchedule.Region.Size, HandlePosition.M, true,ElementStyle.Arrows, DisplayStyle.Default, null, elementSize),
                ContentLoaders.CreateResource(exportSchedule.Region.Size, HandlePosition.Star, true,ElementStyle.Arrows, DisplayStyle.Default, null, elementSize)
            };
        exportSchedule.Rate = 11.11;
        exportSchedule.StartPoint = new PointSpec { Color = ColorConverter.GetColor(NamedColor.Ten), Easing = Easing.UsePrint, Anchor = AnchorKind.Start };
        exportSchedule.EndPoint = new PointSpec { Color = ColorConverter.GetColor(NamedColor.Ten), Easing = Easing.UsePrint, Anchor = AnchorKind.Start };
        // ExportAsync receives this freshly created list, and nothing is added to it before the
        // call.
        exportSchedule.Timelines = new List<TimelineModel>();

        try
        {
          await Writer.Create<ExportOperation>().ExportAsync(EffectKind.Q1, exportSchedule.Timelines);
        }
        catch (Exception ex)
        {
          // The full exception text is logged first. The bare throw then keeps the original stack
          // trace.
          ConsoleLogger.Error(ex.ToString());
          throw;
        }

        // Runs only after a successful export and marks every element non-interactive.
        foreach (ElementSource element in exportSchedule.Elements)
        {
          element.IsInteractive = false;
        }

        Context = new ResultLog("rpfm.cmgp-clgp", Version);
        // The loop body is empty, so this log records Version iterations that do no work.
        for (var i = 0; i < Version; i++)
        {
        }
        Context.Complete();

        FlushMessages();
      }
    }

    private void TestGeometry()
    {
      if (Options.Export.Geometry)
      {
        Context = new ResultLog("rpfm.fpfp", Version);
        for (var i = 0; i < Version; i++)
        {
          // Guid.NewGuid gives each Geometry a distinct Uid. Its region is 5·Margin wide and
          // Margin high inside an 800×800 viewport.
          var wrapper = new GeometryWrapper(new Geometry
          {
            Uid = Guid.NewGuid().ToString(),
            Model = new ItemModel
            {
              Region = new Bounds
              {
                Trigger = InputEvent.P1,
                Location = new Point { X = 0, Y = 0},
                Size = new Size { Width = ContentLoaders.Margin * 5, Height = ContentLoaders.Margin },
                Limit = new Size { Width = 800, Height = 800 }.Extent,
              },
              ViewportSize = new Size { Width = 800, Height = 800 },
            },
            Media = ContentLoaders.IconPath(EffectKind.Runner1.ToString()),
            LayerId = 1000,
            Content = ContentLoaders.CreateContent(new Size { Width = 300, Height = 64 }, 2000)
          }, Host);
          // The frame is added and removed immediately, with nothing else done in between.
          Host.Root.AddChild(wrapper.Element.Frame as ContainerFrame);
          Host.Root.RemoveChild(wrapper.Element.Frame as ContainerFrame);
          wrapper.Dispose();
          wrapper = null;
        }
        Context.Complete();

        FlushMessages();
      }
    }

    /// <summary>
    /// Follows the same add, ZIndex, subscribe, remove, unsubscribe and dispose order as
    /// TestLocationView, but uses Stage.
    /// </summary>
    private void TestSplashScreen()
    {
      if (Options.Export.Splash)
      {
        Context = new ResultLog("rpfm.pbfp", Version);
        for (var i = 0; i < Version; i++)
        {
          var splash = new SplashScreen(Host.Activity, ContentLoaders.SampleChart.Model.Region.Size);
          Host.Root.AddChild(splash.Stage);
          splash.Stage.ZIndex = 11010;
          splash.Finished += OnFinished;
          Host.Root.RemoveChild(splash.Stage);
          splash.Finished -= OnFinished;
          splash.Dispose();
          splash = null;
        }
        Context.Complete();

        FlushMessages();
      }
    }

    private void TestPanelSettings()
    {
      if (Options.Export.Panels)
      {
        var items = new List<IDocumentItem> { new PageItem { Amount = decimal.One, Code = "fbc", Quantity = 1 } };

        // Groups = { … } has no new, so the language calls Add on the Groups collection the
        // PanelSettings already holds. That collection must not be null.
        var settings = new PanelSettings
        {
          Groups =
          {
            new ItemGroup{
              // The first group holds four PageItems whose Amount and Quantity run 1 to 4. The
              // second group repeats the same four codes, in the same order, as ContentSource
              // items.
              Kind = NodeKind2._0,
              Items = new List<IDocumentItem>
              {
                new PageItem{ Amount = decimal.One, Code = "rbc", Quantity = 1 },
                new PageItem{ Amount = new decimal(2), Code = "bbc", Quantity = 2 },
                new PageItem{ Amount = new decimal(3), Code = "qqr", Quantity = 3 },
                new PageItem{ Amount = new decimal(4), Code = "pqr", Quantity = 4 }
              }
            },
            new ItemGroup{
              Kind = NodeKind2._2,
              Items = new List<IDocumentItem>
              {
                new ContentSource{ Code = "rbc" },
                new ContentSource{ Code = "bbc" },
                new ContentSource{ Code = "qqr" },
                new ContentSource{ Code = "pqr" }
              }
            }
          },
          Group = new GroupModel
          {
            Items = new List<IDirtyState>
            {
              new HeaderSpec{ Quality = RenderQuality.Q14 },
              new HeaderSpec{ Quality = RenderQuality.Q15 },
              new TempSource {  Quality = RenderQuality.Q2, StartEvent = EventCode.Q4, EndEvent = EventCode.Q1 },
              new HeaderSpec{ Quality = RenderQuality.Q20 }
            }
          }
        };

        var canvasSize = new Size { Width = 300, Height = 300 };
        var elementSize = 100;
        settings.CanvasSize = canvasSize.Clone();
        // Uses the same Margin inset as the export schedule, on a 300×300 canvas. With elementSize
        // 100, the region is (300 − 2·Margin) square.
        settings.Region = new Bounds
        {
          Location = new Point { X = ContentLoaders.Margin, Y = ContentLoaders.Margin },
          Size = new Size { Width = canvasSize.Width - 2 * ContentLoaders.Margin, Height = canvasSize.Height - 2 * ContentLoaders.Margin }
        };

        settings.Elements = new List<ElementSource> { ContentLoaders.CreateElement(settings.Region.Size, TimeInForce.N, true, elementSize) };
        settings.Resources = new List<ResourceSource>{
                ContentLoaders.CreateResource(settings.Region.Size, HandlePosition.M, true,ElementStyle.Arrows, DisplayStyle.Default,null, elementSize),
                ContentLoaders.CreateResource(settings.Region.Size, HandlePosition.Star, true,ElementStyle.Arrows, DisplayStyle.Default, null, elementSize)
            };

        // Here elements are made interactive, while the export group sets the same flag to false.
        foreach (ElementSource element in settings.Elements)
        {
          element.IsInteractive = true;
        }

        Context = new ResultLog("rpfm.pppn", Version);
        // The loop body is empty, so this log covers Version iterations that do no work.
        for (var i = 0; i < Version; i++)
        {
        }
        Context.Complete();

        FlushMessages();
      }
    }

    private void TestFonts()
    {
      if (Options.Export.Fonts)
      {
        Context = new ResultLog("rpfm.pgdm", Version);
        for (var i = 0; i < Version; i++)
        {
          // CreateBounds receives 50, 50, 500 and 300 in that order, and the text size is 200.
          var fontSource = new FontSource { Region = ContentLoaders.CreateBounds(50, 50, 500, 300), TextSize = 200 };
          var wrapper = new FontWrapper(fontSource, Host);
          Host.Root.AddChild(wrapper.Element.Frame as BorderedFrame2);
          Host.Root.RemoveChild(wrapper.Element.Frame as BorderedFrame2);
          wrapper.Dispose();
        }
        Context.Complete();

        FlushMessages();
      }
    }
	}

  /// <summary>
  /// All work runs in Prepare, gated first by RunChartTests and then by one Chart flag per group.
  /// RunAsync does nothing.
  /// </summary>
  public class ChartTest : TestCaseBase
  {
    public ChartTest(BenchmarkOptions nnr, HostContext ppqm) : base(nnr, ppqm)
    {
    }

    public override async Task RunAsync()
    {
      // Task.FromResult returns a task that has already completed, so the await continues at once.
      await Task.FromResult(true);
    }

    public override void Prepare()
    {
      if (Options.RunChartTests)
      {
        TestElements();
        TestLines();
        TestImages();
        TestTexts();
        TestPaths();
      }
    }

    private void TestElements()
    {
      if (Options.Chart.Elements)
      {
        Context = new ResultLog("qcrn.qcrn", Version);
        for (var i = 0; i < Version; i++)
        {
          // The wrapper is built with true as its third argument and disposed on the same line, so
          // each iteration holds it only briefly.
          var wrapper = new ElementWrapper(ContentLoaders.CreateElement(new Size { Width = 500, Height = 500 }, TimeInForce.N, false, 100), Host, true); wrapper.Dispose();
        }
        Context.Complete();

        FlushMessages();
      }
    }
    private void TestLines()
    {
      if (Options.Chart.Lines)
      {
        Context = new ResultLog("qcrn.pqh", Version);
        for (var i = 0; i < Version; i++)
        {
          // No reference is kept; each LineElement is disposed in the same expression that creates
          // it.
          new LineElement(ContentLoaders.CreateLine(new Size { Width = 300, Height = 300 }), Host).Dispose();
        }
        Context.Complete();

        FlushMessages();
      }
    }
    private void TestImages()
    {
      if (Options.Chart.Images)
      {
        Context = new ResultLog("qcrn.nbnn", Version);
        for (var i = 0; i < Version; i++)
        {
          new ImageWrapper(ContentLoaders.CreateImage(new Size { Width = 300, Height = 300 }), Host).Dispose();
        }
        Context.Complete();

        FlushMessages();
      }
    }
    private void TestTexts()
    {
      if (Options.Chart.Texts)
      {
        Context = new ResultLog("qcrn.gbnm", Version);
        for (var i = 0; i < Version; i++)
        {
          new TextWrapper(ContentLoaders.CreateText(new Size { Width = 300, Height = 300 }), Host).Dispose();
        }
        Context.Complete();

        FlushMessages();
      }
    }
    private void TestPaths()
    {
      if (Options.Chart.Paths)
      {
        Context = new ResultLog("qcrn.cnmm", Version);
        for (var i = 0; i < Version; i++)
        {
          new PathWrapper(ContentLoaders.CreatePath(new Size { Width = 300, Height = 300 }), Host).Dispose();
        }
        Context.Complete();

        FlushMessages();
      }
    }
  }
}
