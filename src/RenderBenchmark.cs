/*
 * Runs a render benchmark in two stages: one warm-up render through a ContentRenderer stored as
 * the shared host context, then a fixed sequence of test groups. The warm-up and groups run only
 * when the all-tests switch is on, and each group also checks its own flag in Options.Switches.
 * Each group replaces the inherited Context with a new ResultLog, repeats its loop body Version
 * times, then calls Complete and FlushMessages. The state block and render target come from the
 * constructor and are shared by the render calls. The host context is set in RunAsync before any
 * group runs, and most wrappers receive it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalraVel
{
    /// <summary>
    /// Test case whose Options, Version, Context and FlushMessages members come from its base
    /// class, not from this class.
    /// </summary>
    public class RenderBenchmark : TestCaseBase
    {
        #region variables

        /// <summary>
        /// Created once in the constructor. Every RenderAsync call and every ResourceSlot in this
        /// class receives this same instance.
        /// </summary>
        private StateBlock stateBlock;
        /// <summary>
        /// Built with a null first argument and 32. Both RenderAsync call sites render into this
        /// one shared target.
        /// </summary>
        private RenderTarget renderTarget;
        /// <summary>
        /// Assigned only in RunAsync, before the first group is called. Every group therefore
        /// receives the ContentRenderer created there.
        /// </summary>
        private HostContext hostContext;
        #endregion

        #region constructors

        /// <summary>
        /// Hands options and host to the base class. The host argument is not copied into
        /// hostContext, which stays null until RunAsync.
        /// </summary>
        public RenderBenchmark(BenchmarkOptions options, HostContext host)
            : base(options, host)
        {
            stateBlock = new DefaultStateBlock();
            renderTarget = new SurfaceTarget(null, 32);
        }

        #endregion

        #region public methods

        /// <summary>
        /// Does nothing unless AllTestSwitch is set. ContentRendererTests is the only awaited
        /// group; the rest are synchronous, so they run strictly in the listed order.
        /// </summary>
        public override async Task RunAsync()
        {
            if (Options.AllTestSwitch)
            {
                // ContentRenderer is assigned to the HostContext field, so the same object renders
                // here and is later passed to the wrappers.
                hostContext = new ContentRenderer();
                // This single render over bounds 0,0 to 300,300 finishes before any group starts.
                await hostContext.RenderAsync(new Bounds(0d, 0d, 300d, 300d), RenderMode.Full, renderTarget, stateBlock);
                await ContentRendererTests();
                ResourceSlotTests();
                ScenePresenterTests();
                GeometryTests();
                BaselineTests();
                SceneRendererTests();
                SurfaceTargetTests();
                StateBlockTests();
                ElementTests();
                ResourceTests();
                TextureTests();
                ShapeRendererTests();
                FontTests();
                DisplayTests();
            }
        }

        /// <summary>
        /// Empty, so no setup runs beyond what the constructor does.
        /// </summary>
        public override void Prepare()
        {
        }

        #endregion

        #region private methods

        /// <summary>
        /// Sets origin (100,100), a frame at (300,300) sized 600 by 600, and a size of 600 by 600.
        /// It returns the same instance, so a builder can be arranged and passed to a wrapper in
        /// one expression.
        /// </summary>
        private static SceneDescription Arrange(SceneDescription scene)
        {
            scene.SetOrigin(new Point { X = 100d, Y = 100d });
            scene.SetFrame(new Point { X = 300d, Y = 300d }, new Size { Width = 600d, Height = 600d });
            scene.SetSize(new Size { Width = 600d, Height = 600d });
            return scene;
        }

        private async Task ContentRendererTests()
        {
            if (Options.Switches.ContentRenderer)
            {
                // Each group replaces Context with a fresh log before its loop. FlushMessages must
                // follow Complete so that this group's result is written before the next group
                // overwrites Context.
                Context = new ResultLog("nfpp.nfpp", Version);

                Int32 testCounter = 0;
                // If Version is zero or negative, the body never runs, but Complete and
                // FlushMessages still run after it.
                while (testCounter < Version)
                {
                    // A new renderer on each pass renders into the shared target and is disposed
                    // before the next pass starts.
                    ContentRenderer renderer = new ContentRenderer();
                    await renderer.RenderAsync(new Bounds(0d, 0d, 300d, 300d), RenderMode.Full, renderTarget, stateBlock);
                    renderer.Dispose();

                    testCounter++;
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void ResourceSlotTests()
        {
            if (Options.Switches.ResourceSlot)
            {
                Context = new ResultLog("nfpp.npnp", Version);

                for (int testCounter = 0; testCounter < Version; testCounter++)
                {
                    // The slot gets a fresh source, the shared state block and null. It is
                    // disposed immediately, together with a ScopedCounter.
                    new ResourceSlot(new ResourceSource(), stateBlock, null).Dispose();
                    new ScopedCounter().Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void ScenePresenterTests()
        {
            if (Options.Switches.ScenePresenter)
            {
                Context = new ResultLog("nfpp.cmgp", Version);

                for (int testCounter = 0; testCounter < Version; testCounter++)
                {
                    // The scene is arranged and built before the wrapper and presenter take it.
                    // Both of them receive the shared hostContext.
                    SceneDescription scene = Arrange(new SceneBuilder());
                    scene.Build();
                    ScenePresenter presenter = new ScenePresenter(new SceneWrapper(scene, hostContext), hostContext);
                    presenter.Dispose();
                    presenter = null;

                    PresenterHolder holder = new PresenterHolder();
                    holder.Attach(presenter);
                    holder.Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void GeometryTests()
        {
            if (Options.Switches.Geometry)
            {
                Context = new ResultLog("nfpp.fpfp", Version);

                for (int testCounter = 0; testCounter < Version; testCounter++)
                {
                    // Covers a holder that owns an attached wrapper. It then covers an empty
                    // holder and wrappers disposed on their own, including the parameterless
                    // wrapper.
                    ResourceHolder holder = new ResourceHolder();
                    holder.Attach(new GeometryWrapper(new Geometry(), hostContext));
                    holder.Dispose();

                    new ResourceHolder().Dispose();
                    new GeometryWrapper(new Geometry(), hostContext).Dispose();
                    new GeometryWrapper().Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void BaselineTests()
        {
            if (Options.Switches.Baseline)
            {
                Context = new ResultLog("nfpp.gbrp", Version);

                for (int testCounter = 0; testCounter < Version; testCounter++)
                {
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void SceneRendererTests()
        {
            if (Options.Switches.SceneRenderer)
            {
                Context = new ResultLog("nfpp.pppn", Version);

                for (int testCounter = 0; testCounter < Version; testCounter++)
                {
                    new EmptyResource().Dispose();

                    // Instead of calling Build, this group gives the scene four empty item lists
                    // as its content before the renderer wraps it.
                    SceneDescription scene = Arrange(new SceneBuilder());
                    scene.SetContent(new List<IDocumentItem>(), new List<IDocumentItem>(), new List<IDocumentItem>(), new List<IDocumentItem>());
                    new SceneRenderer(new SceneWrapper(scene, hostContext), hostContext).Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void SurfaceTargetTests()
        {
            if (Options.Switches.SurfaceTarget)
            {
                Context = new ResultLog("nfpp.cngn", Version);

                for (int testCounter = 0; testCounter < Version; testCounter++)
                {
                    // Only ToString is called, so these targets are created and dropped without
                    // Dispose.
                    new SurfaceTarget(null, 64).ToString();
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void StateBlockTests()
        {
            if (Options.Switches.StateBlock)
            {
                Context = new ResultLog("nfpp.lmcn", Version);

                for (int testCounter = 0; testCounter < Version; testCounter++)
                {
                    // Each pass creates a new default state block, separate from the shared
                    // stateBlock field, and only calls ToString on it.
                    new DefaultStateBlock().ToString();
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void ElementTests()
        {
            if (Options.Switches.Elements)
            {
                Context = new ResultLog("nfpp.qcrn", Version);

                for (int testCounter = 0; testCounter < Version; testCounter++)
                {
                    new ElementBase().Dispose();
                    // The third argument is true here. The batched wrappers built further down use
                    // CreateWrappers instead of this constructor.
                    new ElementWrapper(new ElementSource(), hostContext, true).Dispose();

                    List<ElementSource> sources = new List<ElementSource>();
                    sources.Add(new ElementSource());
                    // CreateWrappers turns the one-element source list into wrappers. Each wrapper
                    // is disposed before the list is emptied.
                    List<ElementWrapper> wrappers = ElementBatcher.CreateWrappers(sources, hostContext);
                    foreach (ElementWrapper wrapper in wrappers)
                    {
                        wrapper.Dispose();
                    }
                    // Removing element 0 shifts the remaining items down until Count reaches zero.
                    // With three wrappers, the loop removes the head three times.
                    while (wrappers.Count > 0)
                    {
                        wrappers.Remove(wrappers[0]);
                    }
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void ResourceTests()
        {
            if (Options.Switches.Resources)
            {
                Context = new ResultLog("nfpp.bqqm", Version);

                for (int testCounter = 0; testCounter < Version; testCounter++)
                {
                    // Each resource type is built and disposed in turn. Only the wrapper and
                    // element types receive hostContext.
                    new LineElement(new Brush(), hostContext).Dispose();
                    new ResourceFactory().Dispose();
                    new ResourceCache().Dispose();
                    new ImageWrapper(new ImageSource(), hostContext).Dispose();
                    new ColorHolder().Dispose();
                    new TextWrapper(new TextSource2(), hostContext).Dispose();
                    new StrokeHolder().Dispose();
                    new PathWrapper(new PathSource(), hostContext).Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void TextureTests()
        {
            if (Options.Switches.Textures)
            {
                Context = new ResultLog("nfpp.mpfm", Version);

                for (int testCounter = 0; testCounter < Version; testCounter++)
                {
                    // Load takes the host context, then Unload and Dispose follow in that order on
                    // the same holder.
                    TextureHolder texture = new TextureHolder();
                    texture.Load(hostContext);
                    texture.Unload();
                    texture.Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void ShapeRendererTests()
        {
            if (Options.Switches.ShapeRenderer)
            {
                Context = new ResultLog("nfpp.bpdm", Version);

                for (int testCounter = 0; testCounter < Version; testCounter++)
                {
                    new BrushHolder().Dispose();

                    SceneDescription scene = Arrange(new SceneBuilder());
                    scene.Build();
                    // The renderer receives both the wrapper and the same built scene the wrapper
                    // holds.
                    new ShapeRenderer(new SceneWrapper(scene, hostContext), scene).Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void FontTests()
        {
            if (Options.Switches.Fonts)
            {
                Context = new ResultLog("nfpp.pgdm", Version);

                for (int testCounter = 0; testCounter < Version; testCounter++)
                {
                    FontHolder holder = new FontHolder();
                    holder.Attach(new FontWrapper(new FontSource(), hostContext));
                    holder.Dispose();

                    new FontWrapper(new FontSource(), hostContext).Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }

        private void DisplayTests()
        {
            if (Options.Switches.Displays)
            {
                Context = new ResultLog("nfpp.rhdm", Version);

                for (int testCounter = 0; testCounter < Version; testCounter++)
                {
                    // Each display type follows one pattern. An arranged builder is wrapped, the
                    // wrapper is handed to a display and ToString is called, and then the wrapper
                    // is disposed. A second wrapper is then created and disposed with no display,
                    // and holder types are disposed in between.
                    RenderWrapper shapeWrapper = new ShapeWrapper(Arrange(new ShapeBuilder()), hostContext);
                    new ShapeDisplay(shapeWrapper).ToString();
                    shapeWrapper.Dispose();
                    new SceneWrapper(Arrange(new ShapeBuilder()), hostContext).Dispose();

                    new MaskHolder().Dispose();
                    new OpacityHolder().Dispose();

                    RenderWrapper clipWrapper = new ClipWrapper(Arrange(new ClipBuilder()), hostContext);
                    new ClipDisplay(clipWrapper).ToString();
                    clipWrapper.Dispose();
                    new ClipWrapper(Arrange(new ClipBuilder()), hostContext).Dispose();

                    new FilterHolder().Dispose();

                    // Both effect wrappers in this pass are built with EffectKind.Shadow.
                    RenderWrapper effectWrapper = new EffectWrapper(Arrange(new EffectBuilder(EffectKind.Shadow)), hostContext);
                    new EffectDisplay(effectWrapper).ToString();
                    effectWrapper.Dispose();
                    new EffectWrapper(Arrange(new EffectBuilder(EffectKind.Shadow)), hostContext).Dispose();

                    new LayoutHolder().Dispose();

                    RenderWrapper sceneWrapper = new SceneWrapper(Arrange(new SceneBuilder()), hostContext);
                    // GradientDisplay is given a SceneWrapper here, while GradientPainter further
                    // down is given a GradientWrapper.
                    new GradientDisplay(sceneWrapper).ToString();
                    sceneWrapper.Dispose();
                    new SceneWrapper(Arrange(new SceneBuilder()), hostContext).Dispose();

                    new StyleHolder().Dispose();

                    RenderWrapper gradientWrapper = new GradientWrapper(Arrange(new GradientBuilder()), hostContext);
                    new GradientPainter(gradientWrapper).ToString();
                    gradientWrapper.Dispose();
                    new GradientWrapper(Arrange(new GradientBuilder()), hostContext).Dispose();

                    new ThemeHolder().Dispose();

                    // Transform builders are arranged the same way as the others, so every wrapper
                    // here sees identical origin, frame and size.
                    RenderWrapper transformWrapper = new TransformWrapper(Arrange(new TransformBuilder()), hostContext);
                    new TransformDisplay(transformWrapper).ToString();
                    transformWrapper.Dispose();
                    new TransformWrapper(Arrange(new TransformBuilder()), hostContext).Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }

        #endregion
    }
}
