/*
 * Exercises six builder types during Prepare rather than RunAsync: each enabled builder is created
 * once, given the same scene setup by ConfigureScene, and then used to construct and immediately
 * dispose Version wrapper objects. A fresh ResultLog is assigned to the inherited Context before
 * each loop and completed after it, followed by FlushMessages, so every builder gets its own log.
 * Both Options.RunBuilderTests and the builder's own flag in Options.Builders must be true for
 * that builder to run.
 */
using DalraVel;

namespace DalraVel
{
    public class GridTest : TestCaseBase
    {
        public GridTest(BenchmarkOptions options, HostContext host)
            : base(options, host)
        {
        }

        /// <summary>
        /// Returns an already completed task; all of this test's work happens in Prepare.
        /// </summary>
        public override async System.Threading.Tasks.Task RunAsync()
        {
            await System.Threading.Tasks.Task.FromResult(true);
        }

        public override void Prepare()
        {
            // The six builders run in this fixed order, and each one skips itself when its flag in
            // Options.Builders is false, so any subset can be enabled.
            if (Options.RunBuilderTests)
            {
                TestShapes();
                TestClips();
                TestEffects();
                TestScenes();
                TestGradients();
                TestTransforms();
            }
        }

        private void TestShapes()
        {
            if (Options.Builders.Shapes)
            {
                ShapeBuilder builder = new ShapeBuilder();
                // The builder is configured once and then shared by every wrapper created in the
                // loop below.
                ConfigureScene(builder, Host);
                Context = new ResultLog("pbfm.gcgp", Version);
                // Runs Version times; with Version at zero or below no wrapper is created, but the
                // log is still created and completed.
                for (int n = 0; n < Version; n++)
                {
                    // Each wrapper is disposed as soon as it is built, so none is kept past its
                    // own iteration.
                    new ShapeWrapper(builder, Host).Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }
        private void TestClips()
        {
            if (Options.Builders.Clips)
            {
                ClipBuilder builder = new ClipBuilder();
                ConfigureScene(builder, Host);
                Context = new ResultLog("pbfm.gbcp", Version);
                for (int n = 0; n < Version; n++)
                {
                    new ClipWrapper(builder, Host).Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }
        private void TestEffects()
        {
            if (Options.Builders.Effects)
            {
                // Only the Overlay effect kind is exercised.
                EffectBuilder builder = new EffectBuilder(EffectKind.Overlay);
                ConfigureScene(builder, Host);
                Context = new ResultLog("pbfm.phnn", Version);
                for (int n = 0; n < Version; n++)
                {
                    new EffectWrapper(builder, Host).Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }
        private void TestScenes()
        {
            if (Options.Builders.Scenes)
            {
                SceneBuilder builder = new SceneBuilder();
                ConfigureScene(builder, Host);
                Context = new ResultLog("pbfm.qcgn", Version);
                for (int n = 0; n < Version; n++)
                {
                    new SceneWrapper(builder, Host).Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }
        private void TestGradients()
        {
            if (Options.Builders.Gradients)
            {
                GradientBuilder builder = new GradientBuilder();
                ConfigureScene(builder, Host);
                Context = new ResultLog("pbfm.bdlm", Version);
                for (int n = 0; n < Version; n++)
                {
                    new GradientWrapper(builder, Host).Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }
        private void TestTransforms()
        {
            if (Options.Builders.Transforms)
            {
                TransformBuilder builder = new TransformBuilder();
                ConfigureScene(builder, Host);
                Context = new ResultLog("pbfm.mrfm", Version);
                for (int n = 0; n < Version; n++)
                {
                    new TransformWrapper(builder, Host).Dispose();
                }
                Context.Complete();
                FlushMessages();
            }
        }
        /// <summary>
        /// Gives each builder the same geometry and four corner handles; every builder is passed
        /// here as a SceneDescription, so the calls below are the same for all six.
        /// </summary>
        private void ConfigureScene(SceneDescription scene, HostContext host)
        {
            scene.SetOrigin(new Point(20, 20));
            scene.SetFrame(new Point(300, 300), new Size(600, 600));
            scene.SetViewport(new Size(300, 300));
            // Reset runs after the origin, frame and viewport are set and before any handle source
            // reads Layout or Theme.
            scene.Reset();
            
            // target and scene refer to the same object, so the Handles list is set on the builder
            // that was passed in.
            var target = scene;
            
            // All four handle sources read Layout.Frame.Size and Theme, so they must be created
            // after the calls above.
            target.Handles = new System.Collections.Generic.List<ResourceSource>()
            {
                ContentLoaders.CreateHandleSource(scene.Layout.Frame.Size, HandlePosition.TopLeft, true, ElementStyle.None, DisplayStyle.None, null, scene.Theme),
                ContentLoaders.CreateHandleSource(scene.Layout.Frame.Size, HandlePosition.TopRight, true, ElementStyle.None, DisplayStyle.None, null, scene.Theme),
                ContentLoaders.CreateHandleSource(scene.Layout.Frame.Size, HandlePosition.BottomLeft, true, ElementStyle.None, DisplayStyle.None, null, scene.Theme),
                ContentLoaders.CreateHandleSource(scene.Layout.Frame.Size, HandlePosition.BottomRight, true, ElementStyle.None, DisplayStyle.None, null, scene.Theme),
            };
        }
    }
}
