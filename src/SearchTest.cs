/*
 * Runs a series of control scenarios from RunAsync, each gated by Options.RunControlTests and by
 * its own flag in Options.Controls. Every scenario follows one pattern: a new ResultLog is
 * assigned to the inherited Context, and a loop then builds a control, usually from a freshly
 * filled spec object and Host.Activity. The loop drives a fixed sequence of calls on the control,
 * attaches it to and detaches it from Host.Root, and disposes it; afterwards the log is completed
 * and FlushMessages is called. Host.Root is cast with as to ContainerFrame at each attach and
 * detach, so it must be a ContainerFrame or those lines throw NullReferenceException. Most loops
 * run Version times, though two scaled-view loops run more.
 */
using DalraVel;

namespace DalraVel
{
    public class SearchTest : TestCaseBase
    {
        public SearchTest(BenchmarkOptions options, HostContext host)
            : base(options, host)
        {
        }

        /// <summary>
        /// Scenarios run in this order, one after another; the content renderer scenario is
        /// awaited, so text labels and utilities start only after all of its iterations finish.
        /// </summary>
        public override async System.Threading.Tasks.Task RunAsync()
        {
            if (Options.RunControlTests)
            {
                TestCardViews();
                TestChartSeriesGroups();
                TestSlidePanels();
                TestSlideCarousels();
                TestScaledChartViews();
                TestElementCollections();
                TestRangeSliders();
                TestSingleSliders();
                TestHelpPanels();
                await TestContentRenderersAsync();
                TestTextLabels();
                TestUtilities();
            }
        }

        /// <summary>
        /// Nothing is prepared; every scenario runs from RunAsync.
        /// </summary>
        public override void Prepare() { }

        /// <summary>
        /// Six phases, each with its own log, cover the different CardView constructor overloads
        /// and call sequences; all six are skipped together when Options.Controls.CardView is
        /// false.
        /// </summary>
        private void TestCardViews()
        {
            if (Options.Controls.CardView)
            {
                Context = new ResultLog("qgfm.gqqm-dll", Version);
                for (int n = 0; n < Version; n++)
                {
                    // Long overload; the third and fourth arguments are true and true here, true
                    // and false in the next phase, and false and true in the third.
                    CardView control = new CardView("lghm.png", (string)null, true, true, NodeState.Normal, false, HandleStyle.None, HandleKind.Standard, false, false, Host.Activity);
                    control.BuildLayers();
                    control.DebugName = "bnd-lghm";
                    // The first two arguments grow with n while the last two stay at Width; with
                    // Width 100 and n 3 the call is SetBounds(103, 103, 100, 100).
                    control.SetBounds(Width + n, Width + n, Width, Width);
                    (Host.Root as ContainerFrame).AddChild(control);
                    (Host.Root as ContainerFrame).RemoveChild(control);
                    control.Dispose();
                    control = null;
                }
                // Complete and FlushMessages close this phase's log before the next phase assigns
                // a new ResultLog to Context.
                Context.Complete();
                FlushMessages();

                Context = new ResultLog("qgfm.gqqm-ggl", Version);
                for (int n = 0; n < Version; n++)
                {
                    CardView control = new CardView("gghm.png", (string)null, true, false, NodeState.Normal, false, HandleStyle.None, HandleKind.Standard, false, false, Host.Activity);
                    control.BuildLayers();
                    control.DebugName = "bnd-gghm";
                    control.SetBounds(Width + n, Width + n, Width, Width);
                    (Host.Root as ContainerFrame).AddChild(control);
                    (Host.Root as ContainerFrame).RemoveChild(control);
                    control.Dispose();
                    control = null;
                }
                Context.Complete();
                FlushMessages();

                Context = new ResultLog("qgfm.gqqm-hgl", Version);
                for (int n = 0; n < Version; n++)
                {
                    CardView control = new CardView("hghm.png", (string)null, false, true, NodeState.Normal, false, HandleStyle.None, HandleKind.Standard, false, false, Host.Activity);
                    control.BuildLayers();
                    control.DebugName = "bnd-lghm";
                    control.SetBounds(Width + n, Width + n, Width, Width);
                    // ApplyState is called twice with the same image, and the two calls differ
                    // only in the fourth flag, false then true; both run before the control is
                    // attached.
                    control.ApplyState(true, true, false, false, "rfhm.png");
                    control.ApplyState(true, true, false, true, "rfhm.png");
                    (Host.Root as ContainerFrame).AddChild(control);
                    (Host.Root as ContainerFrame).RemoveChild(control);
                    control.Dispose();
                    control = null;
                }
                Context.Complete();
                FlushMessages();

                Context = new ResultLog("qgfm.gqqm-dgl", Version);
                for (int n = 0; n < Version; n++)
                {
                    // Shorter overload taking a second string and a HandleKind instead of the full
                    // flag list.
                    CardView control = new CardView("gghm.png", "lmmm-dgl", HandleKind.Standard, false, Host.Activity);
                    control.BuildLayers();
                    control.DebugName = "bnd-gghm";
                    control.SetBounds(Width + n, Width + n, Width, Width);
                    (Host.Root as ContainerFrame).AddChild(control);
                    (Host.Root as ContainerFrame).RemoveChild(control);
                    control.Dispose();
                    control = null;
                }
                Context.Complete();
                FlushMessages();

                Context = new ResultLog("qgfm.gqqm-phl", Version);
                for (int n = 0; n < Version; n++)
                {
                    CardView control = new CardView("hghm.png", "lmmm-phl", HandleKind.Standard, false, Host.Activity);
                    control.BuildLayers();
                    control.DebugName = "bnd-hghm";
                    // The first argument starts from Width * 2, unlike the other phases; with
                    // Width 100 and n 3 the first two arguments are 203 and 103.
                    control.SetBounds(Width * 2 + n, Width + n, Width, Width);
                    (Host.Root as ContainerFrame).AddChild(control);
                    // This phase drives the control after AddChild, so the highlight, chip,
                    // selection and badge calls all run while it is attached to Host.Root; both
                    // highlight bounds are the same 30 by 30 box at 0, 0.
                    control.PositionHighlight(new Bounds { Location = new Point { X = 0, Y = 0 }, Size = new Size { Width = 30, Height = 30 } }, new Bounds { Location = new Point { X = 0, Y = 0 }, Size = new Size { Width = 30, Height = 30 } }, NodeState.Normal, true);
                    // The chip is shown and hidden twice, ending hidden.
                    control.SetChipVisible(true);
                    control.SetChipVisible(false);
                    control.SetChipVisible(true);
                    control.SetChipVisible(false);
                    // The selection sequence includes repeated calls in the same state, Select
                    // twice and Deselect twice in a row, and it ends selected.
                    control.Select();
                    control.Deselect();
                    control.Select();
                    control.Select();
                    control.Deselect();
                    control.Deselect();
                    control.Select();
                    control.SetTopBadge(HandleStyle.Pill);
                    (Host.Root as ContainerFrame).RemoveChild(control);
                    control.Dispose();
                    control = null;
                }
                Context.Complete();
                FlushMessages();


                Context = new ResultLog("qgfm.gqqm-lhl", Version);
                for (int n = 0; n < Version; n++)
                {
                    // A new HeaderSpec is filled each iteration; these four fields are the only
                    // ones set before the spec is handed to the constructor.
                    HeaderSpec spec = new HeaderSpec();
                    spec.Lifetime = TimeInForce.Day;
                    spec.State = NodeState.Normal;
                    spec.Activation = Trigger.Release;
                    spec.Quality = RenderQuality.Medium;

                    CardView control = new CardView(spec, Host.Activity);
                    control.BuildLayers();
                    control.DebugName = "bnd";
                    // This phase sets no bounds and makes all its chip, badge, selection and
                    // highlight calls before AddChild, the reverse of the previous phase; the two
                    // highlight boxes here differ, 20 by 40 and 30 by 60.
                    control.SetChipVisible(true);
                    control.SetTopBadge(HandleStyle.Pill);
                    control.Select();
                    control.Deselect();
                    control.PositionHighlight(new Bounds { Location = new Point { X = 0, Y = 0 }, Size = new Size { Width = 20, Height = 40 } }, new Bounds { Location = new Point { X = 0, Y = 0 }, Size = new Size { Width = 30, Height = 60 } }, NodeState.Normal, true);

                    (Host.Root as ContainerFrame).AddChild(control);
                    (Host.Root as ContainerFrame).RemoveChild(control);
                    control.Dispose();
                    control = null;
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void TestChartSeriesGroups()
        {
            if (Options.Controls.ChartSeriesGroup)
            {
                Context = new ResultLog("qgfm.dqqm", Version);
                for (int n = 0; n < Version; n++)
                {
                    // Spec for the chart group, with a vertical orientation, a right anchor and a
                    // separate label state of Selected.
                    LimitOrderSpec spec = new LimitOrderSpec();
                    spec.Orientation = InputEvent.Vertical;
                    spec.Lifetime = TimeInForce.GoodTillCancel;
                    spec.Activation = Trigger.Release;
                    spec.State = NodeState.Normal;
                    spec.Anchor = AnchorKind.Right;
                    spec.LabelState = NodeState.Selected;

                    ChartSeriesGroup control = new ChartSeriesGroup(spec, Host.Activity);
                    // BuildSeries runs before DebugName and SetPosition, and SetPosition takes
                    // only the two n-offset coordinates.
                    control.BuildSeries();
                    control.DebugName = "dqqm";
                    control.SetPosition(Width + n, Width + n);
                    (Host.Root as ContainerFrame).AddChild(control);
                    (Host.Root as ContainerFrame).RemoveChild(control);
                    control.Dispose();
                    control = null;
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void TestSlidePanels()
        {
            if (Options.Controls.SlidePanel)
            {
                Context = new ResultLog("qgfm.hpqm", Version);
                for (int n = 0; n < Version; n++)
                {
                    // The panel is never attached to Host.Root; it only receives content and is
                    // then disposed.
                    SlidePanel control = new SlidePanel(Host.Activity);
                    // The index cycles from 0 through 19, and the added 20 leaves the remainder
                    // unchanged: n 23 gives 43 % 20 = 3 and the image mghm3.png.
                    int imageIndex = (n + 20) % 20;
                    control.Content = CreateChart(string.Format("mghm{0}.png", imageIndex));
                    control.Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void TestSlideCarousels()
        {
            if (Options.Controls.SlideCarousel)
            {
                Context = new ResultLog("qgfm.fpqm", Version);
                for (int n = 0; n < Version; n++)
                {
                    SlideCarousel control = new SlideCarousel(Host.Activity);
                    control.DebugName = "hqfp";
                    // The carousel is attached before its panels are cleared and set, so the panel
                    // changes and resizes happen while it is in Host.Root.
                    control.SetBounds(Width + n, Width + n, Width, Width);
                    (Host.Root as ContainerFrame).AddChild(control);
                    control.ClearPanels();
                    // With a bound of 1 the loop makes a single pass with i 0, so exactly one
                    // panel built from mghm0.png goes into Slot.Main.
                    for (int i = 0; i < 1; i++)
                    {
                        SlidePanel panel = new SlidePanel(Host.Activity);
                        panel.Content = CreateChart(string.Format("mghm{0}.png", i));
                        control.SetPanel(Slot.Main, panel);
                    }
                    // ResizeAll is called with the same bounds twice, once with the panel in place
                    // and once after ClearPanels.
                    control.ResizeAll(Width + n, Width + n, Width, Width);
                    control.ClearPanels();
                    control.ResizeAll(Width + n, Width + n, Width, Width);
                    (Host.Root as ContainerFrame).RemoveChild(control);
                    control.Dispose();
                    control = null;
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void TestScaledChartViews()
        {
            if (Options.Controls.ScaledChartView)
            {
                Context = new ResultLog("qgfm.rpqm-dgl", Version);
                // This loop runs Version * 2 times, so with Version 50 it builds 100 views.
                for (int n = 0; n < Version * 2; n++)
                {
                    // The rule is built inline on each iteration, and Initialize runs before any
                    // other call on the view.
                    ScaledChartView control = new ScaledChartView(new ConditionRule(OrderKind.Bid, OrderKind.Deal, HandleStyle.None), Host.Activity);
                    control.Initialize();
                    control.DebugName = "fmrp-dgl";
                    control.SetBounds(Width + n, Width + n, Width, Width);
                    (Host.Root as ContainerFrame).AddChild(control);
                    // While the view is attached, orientation alternates Horizontal, Vertical,
                    // Horizontal, Vertical, so each direction is entered twice and the view ends
                    // Vertical.
                    control.SetOrientation(InputEvent.Horizontal);
                    control.SetOrientation(InputEvent.Vertical);
                    control.SetOrientation(InputEvent.Horizontal);
                    control.SetOrientation(InputEvent.Vertical);

                    (Host.Root as ContainerFrame).RemoveChild(control);
                    control.Dispose();
                    control = null;
                }
                Context.Complete();
                FlushMessages();


                Context = new ResultLog("qgfm.rpqm-phl", Version);
                // Runs Version * 3 times, so Version 50 gives 150 views built from a TempSource
                // spec.
                for (int n = 0; n < Version * 3; n++)
                {
                    TempSource spec = new TempSource();
                    spec.Lifetime = TimeInForce.Day;
                    spec.State = NodeState.Selected;
                    spec.Activation = Trigger.None;
                    spec.SecondaryEvent = EventCode.Hold;
                    spec.Quality = RenderQuality.Highest;
                    spec.PrimaryEvent = EventCode.Tap;

                    ScaledChartView control = new ScaledChartView(spec, Host.Activity);
                    control.Initialize();
                    control.DebugName = "fmrp-phl";
                    control.SetBounds(Width + n, Width + n, Width, Width);
                    (Host.Root as ContainerFrame).AddChild(control);
                    control.SetOrientation(InputEvent.Horizontal);
                    control.SetOrientation(InputEvent.Vertical);
                    control.SetOrientation(InputEvent.Horizontal);
                    control.SetOrientation(InputEvent.Vertical);
                    (Host.Root as ContainerFrame).RemoveChild(control);
                    control.Dispose();
                    control = null;
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void TestElementCollections()
        {
            if (Options.Controls.ElementCollection)
            {
                Context = new ResultLog("qgfm.pnqm", Version);
                for (int n = 0; n < Version; n++)
                {
                    // Each collection gets its own new PresenterHolder and is disposed without
                    // being attached or used.
                    ElementCollection control = new ElementCollection(Host.Activity, new PresenterHolder());
                    control.Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void TestRangeSliders()
        {
            if (Options.Controls.RangeSlider)
            {
                Context = new ResultLog("qgfm.fmqm", Version);
                for (int n = 0; n < Version; n++)
                {
                    StopOrderSpec spec = new StopOrderSpec();
                    spec.Lifetime = TimeInForce.Day;
                    spec.State = NodeState.Selected;
                    spec.Activation = Trigger.Touch;
                    spec.PrimaryEvent = EventCode.Tap;
                    // Minimum 0, Maximum 10 and Step 2 are the same on every iteration.
                    spec.Minimum = 0;
                    spec.Maximum = 10;
                    spec.Step = 2;

                    RangeSlider control = new RangeSlider(spec, Host.Activity);
                    control.InitializeParts();
                    control.DebugName = "grbn";
                    // Unlike the other scenarios, the bounds do not move with n and the third
                    // argument is Width * 2; with Width 100 the call is SetBounds(100, 100, 200,
                    // 100).
                    control.SetBounds(Width, Width, Width * 2, Width);
                    control.SetBackgroundColor4(NamedColor.White);
                    control.StartPaint = ColorConverter.GetColor(NamedColor.Blue);
                    control.EndPaint = ColorConverter.GetColor(NamedColor.Gray);
                    // Orientation follows the parity of n and is set before attaching: n 0 gives
                    // Horizontal, n 1 Vertical and n 2 Horizontal again, so the two cases split
                    // the loop evenly when Version is even.
                    if (n % 2 == 0)
                        control.SetOrientation(InputEvent.Horizontal);
                    else
                        control.SetOrientation(InputEvent.Vertical);
                    (Host.Root as ContainerFrame).AddChild(control);
                    (Host.Root as ContainerFrame).RemoveChild(control);
                    control.Dispose();
                    control = null;
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void TestSingleSliders()
        {
            if (Options.Controls.SingleSlider)
            {
                Context = new ResultLog("qgfm.plqm", Version);
                for (int n = 0; n < Version; n++)
                {
                    DependencyItem spec = new DependencyItem();
                    spec.Lifetime = TimeInForce.ImmediateOrCancel;
                    spec.State = NodeState.Selected;
                    spec.Activation = Trigger.Release;
                    spec.PrimaryEvent = EventCode.Drag;


                    SingleSlider control = new SingleSlider(spec, Host.Activity);
                    control.BuildParts();
                    control.DebugName = "nflm";
                    // DisplayText and bounds are set before AddChild; the orientation and marker
                    // calls follow while the slider is attached.
                    control.DisplayText = "mbmm";
                    control.SetBounds(Width + n, Width + n, Width, Width);

                    (Host.Root as ContainerFrame).AddChild(control);

                    control.SetOrientation(InputEvent.Horizontal);
                    control.SetOrientation(InputEvent.Vertical);

                    // The marker is shown, suppression is turned on and off, the marker is
                    // refreshed while still shown and then hidden, so the slider ends with the
                    // marker hidden and not suppressed.
                    control.ShowMarker(true);
                    control.SetSuppressed(true);
                    control.SetSuppressed(false);
                    control.RefreshMarker();
                    control.ShowMarker(false);

                    (Host.Root as ContainerFrame).RemoveChild(control);
                    control.Dispose();
                    control = null;
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void TestHelpPanels()
        {
            if (Options.Controls.HelpPanel)
            {
                Context = new ResultLog("qgfm.mlqm", Version);
                for (int n = 0; n < Version; n++)
                {
                    // HelpPanel2 is not added itself; its Host member is what goes into and out of
                    // Host.Root, and the panel is disposed after that member is removed.
                    HelpPanel2 control = new HelpPanel2(Host.Activity, new Size(300, 300));
                    (Host.Root as ContainerFrame).AddChild(control.Host);
                    (Host.Root as ContainerFrame).RemoveChild(control.Host);
                    control.Dispose();
                    control = null;
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private async System.Threading.Tasks.Task TestContentRenderersAsync()
        {
            if (Options.Controls.ContentRenderer)
            {
                Context = new ResultLog("qgfm.rlqm", Version);
                for (int n = 0; n < Version; n++)
                {
                    ContentRenderer renderer = new ContentRenderer();
                    // AutoStart is turned off before InitializeAsync, so the setting is already in
                    // place when initialization runs.
                    renderer.AutoStart = false;
                    // CacheEnabled is set to false on every iteration before initialization, and
                    // nothing in this class sets it back.
                    ContentLoaders.CacheEnabled = false;
                    // The call is awaited inside the loop, so iterations run strictly one after
                    // another, each with a 300 by 300 bounds in Offscreen mode and the host's
                    // graphics device and resource cache.
                    await renderer.InitializeAsync(new Bounds(0, 0, 300, 300), RenderMode.Offscreen, Host.GraphicsDevice, Host.ResourceCache);
                    // Root is read and disposed only after the await has completed.
                    renderer.Root.Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void TestTextLabels()
        {
            if (Options.Controls.TextLabel)
            {
                Context = new ResultLog("qgfm.hqpm", Version);
                for (int n = 0; n < Version; n++)
                {
                    // The simplest scenario: a label built from Host.Activity with no further
                    // setup, attached, detached and disposed.
                    TextLabel control = new TextLabel(Host.Activity);
                    control.DebugName = "hqpm";
                    (Host.Root as ContainerFrame).AddChild(control);
                    (Host.Root as ContainerFrame).RemoveChild(control);
                    control.Dispose();
                    control = null;
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void TestUtilities()
        {
            if (Options.Controls.Utilities)
            {
                Context = new ResultLog("qgfm.cnfm", Version);
                for (int n = 0; n < Version; n++)
                {
                    // Compares two entries that differ only in their last argument, 1 and 2; the
                    // result is discarded, so each iteration only exercises the call.
                    Utilities.CompareDescending(new ResponseEntry(ResourceKind.Image, true, null, 1), new ResponseEntry(ResourceKind.Image, true, null, 2));

                }
                Context.Complete();
                FlushMessages();
            }
        }

    }
}
