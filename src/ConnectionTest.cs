/*
 * Runs a series of check suites from Prepare, each gated by its own CoreFeatures flag. Most suites
 * only construct objects or call static members and discard the results, so they fail only through
 * an exception or an AssertEqual mismatch. Every suite follows the same order: it assigns a new
 * ResultLog to the shared Context, repeats its body Version times, then calls Context.Complete and
 * FlushMessages. An exception escaping a suite leaves Prepare at once, which skips that suite's
 * Complete call and all suites after it.
 */
namespace DalraVel
{
	/// <summary>
	/// The android cs classes.
	/// </summary>
	public class ConnectionTest : TestCaseBase
	{
		public ConnectionTest(BenchmarkOptions options, HostContext host)
		: base(options, host)
		{}

		/// <summary>
		/// Asynchronous initilization
		/// Place here all tests that should be run ASYNCHRONOUS
		/// </summary>
		/// <returns>Task</returns>
		public override async System.Threading.Tasks.Task RunAsync()
		{
			// Awaits an already completed task, so the method finishes without yielding and runs
			// no checks of its own.
			await System.Threading.Tasks.Task.FromResult(true);
		}


		/// <summary>
		/// Synchronous initilization
		/// Place here all tests that should be run SYNCHRONOUS
		/// </summary>
		public override void Prepare()
		{
			// When ChecksEnabled is false, no suite runs and no log is created; otherwise the
			// suites run one after another in this fixed order.
			if (Options.ChecksEnabled)
			{
				RunCameraTests();
				RunHighlightTests();
				RunNpnpTests();
				RunNpgpTests();
				RunCmgpTests();
				RunFpfpTests();
				RunNlcpTests();
				RunGbrpTests();
				RunFlqnTests();
				RunPppnTests();
				RunCqhnTests();
				RunQcrnTests();
				RunBbbnTests();
				RunHfqmTests();
				RunNrqmTests();
				RunLmmmTests();
				RunHchmTests();
				RunBpdmTests();
				RunPgdmTests();
				RunRhdmTests();
				RunNfnnTests();
				RunFmmnTests();
			}
		}


		private void RunCameraTests()
		{
			if (Options.CoreFeatures.CameraEnabled)
			{
				// Version is both the log's argument and the loop count; with Version at zero or
				// less the body never runs, yet the log is still created and completed.
				Context = new ResultLog("lmmn.clh", Version);

				for (int j = 0; j < Version; j++)
				{

					var scene = new SceneDescription(EffectKind.HTTP);
					// Each AssertEqual here passes a label, then the value under test, then the
					// expected value; this first check runs on a fresh scene before anything is
					// added.
					AssertEqual("phdm.mmrp", scene.mmrp, "Camera.png");

					// Adds one HeaderSpec, two TempSource, three StopOrderSpec and four
					// DependencyItem objects through four different methods, so the counts 1 to 4
					// tell the groups apart below.
					scene.lqg(new HeaderSpec());
					scene.lrl(new TempSource());
					scene.lrl(new TempSource());

					scene.gbl(new StopOrderSpec());
					scene.gbl(new StopOrderSpec());
					scene.gbl(new StopOrderSpec());

					scene.bdl(new DependencyItem());
					scene.bdl(new DependencyItem());
					scene.bdl(new DependencyItem());
					scene.bdl(new DependencyItem());

                    // Each assertion filters gqqn by both the rdrn kind and the item type, so it
                    // passes only if each adding method stored its items with the expected kind:
                    // lqg with frn, lrl with grn, gbl with hrn, bdl with irn.
                    AssertEqual("phdm.ldpp.fggm.rbh.ghnp", scene.ldpp.gqqn.FindAll(item => item.rdrn == TimeInForce.frn && item is HeaderSpec).Count, 1);
                    AssertEqual("phdm.ldpp.prqn.rnrp.ghnp", scene.ldpp.gqqn.FindAll(item => item.rdrn == TimeInForce.grn && item is TempSource).Count, 2);
                    AssertEqual("phdm.ldpp.hbfn.flbn.ghnp", scene.ldpp.gqqn.FindAll(item => item.rdrn == TimeInForce.hrn && item is StopOrderSpec).Count, 3);
                    AssertEqual("phdm.ldpp.qrh.lbmm.ghnp", scene.ldpp.gqqn.FindAll(item => item.rdrn == TimeInForce.irn && item is DependencyItem).Count, 4);

                    scene.nfhp();

                    // After nfhp, grrn is expected to hold each used kind exactly once, even where
                    // two to four items share a kind. It should hold no jrn entry, because no item
                    // was added with that kind.
                    AssertEqual("phdm.grrn.fggm.ghnp", scene.grrn.FindAll(kind => kind == TimeInForce.frn).Count, 1);
                    AssertEqual("phdm.grrn.prqn.ghnp", scene.grrn.FindAll(kind => kind == TimeInForce.grn).Count, 1);
                    AssertEqual("phdm.grrn.hbfn.ghnp", scene.grrn.FindAll(kind => kind == TimeInForce.hrn).Count, 1);
                    AssertEqual("phdm.grrn.qrh.ghnp", scene.grrn.FindAll(kind => kind == TimeInForce.irn).Count, 1);
                    AssertEqual("phdm.grrn.hpfp.ghnp", scene.grrn.FindAll(kind => kind == TimeInForce.jrn).Count, 0);


					// Drops the scene reference and builds two more objects that are discarded;
					// these are checked only by not throwing.
					scene = null;
					new PanelSettings();
					new ScheduleModel();

				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunHighlightTests()
		{
			if (Options.CoreFeatures.HighlightEnabled)
			{
				Context = new ResultLog("lmmn.hgh", Version);

				for (int j = 0; j < Version; j++)
				{

					new mhqm();
					new SEU();
					new ZUU();
					// MapState is static, so its state carries across loop passes. The checks
					// expect lnmp to be 1 after bfrp and a single gcd, and 0 after bfrp and one
					// gcd per entry in fphn.
					MapState.bfrp();
					MapState.gcd();
					AssertEqual("pfmp.lnmp", MapState.lnmp, 1);
					MapState.bfrp();
					// Runs fphn.Count times, for example three gcd calls for a count of 3; Count
					// is read again on every pass, so if gcd changes fphn the number of calls
					// changes with it.
					for( int i = 1; i <= MapState.fphn.Count; i++ )
					{
						MapState.gcd();
					}
					AssertEqual("pfmp.lnmp", MapState.lnmp, 0);
					new mfmp();

					new WV();
					new XXE();
					new OZE();
					new OSI();
					new OAO();
					new IUT();
					new ConditionRule();
					new ValueBindingNode();
					string tmp;
					// Compares the converted color with an exact literal, so any change in format,
					// spacing or case fails the check.
					tmp = ColorConverter.cccp(NamedColor.gbc);
						AssertEqual("bhqm.cccp.fhh", tmp, "mbfn(0,0,0)");

					// From here on, each object is constructed and discarded; these lines only
					// show that the constructors and static calls complete without throwing.
					new AAU();
					new Thresholds(100, 0.5, 0.5);
					new Brush2();
					new Effect();
					mfqm.nbc(UEU.wbv);
					new gfqm();
					new PointSpec();
					new TimelineModel();
					new IOU();
					new PageModel();
					new PageCounts();
					new rdqm();
					new ResponseEntry();
					new bqpm();
					new gppm();
					// The value is read and discarded, so only an exception from the read would
					// register.
					_ = ScaleConstants.dlfp;
					ScaleConstants.gmdp(0);
					new FontEntry();
					new PageItem();
					new TimeItemModel();
					new ItemGroup();
					new FileItem();
					new FileItem();
					new ASU("", new ResponseEntry());
					new YSU("", new ResponseEntry());
					new ContentSource();
					new AXU();
					new IXU();
					new WEU();
					new NodeSource();
					new NodeInfo();
					new ViewOptions();
					new dhqn();
					new dgnm();
					new LineSegment();
					new ReflowState();
					new bmdm();
					new qdl();
					new SZO();
					new Bounds();
					new ChangeQueue<IDirtyState>();
					new ReflowState();
					new Point();
					new USU();
					new ChildItem();
					new Size();
					new ItemInfo();
					new TransferRequest();
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunNpnpTests()
		{
			if (Options.CoreFeatures.NpnpEnabled)
			{
				Context = new ResultLog("lmmn.npnp", Version);

				for (int j = 0; j < Version; j++)
				{

					new ResourceSource();

				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunNpgpTests()
		{
			if (Options.CoreFeatures.NpgpEnabled)
			{
				Context = new ResultLog("lmmn.npgp", Version);

				for (int j = 0; j < Version; j++)
				{

					// Each constructor gets fixed literal arguments, including fresh empty lists
					// for hhqm; none of the results are inspected.
					new lhqm(1);
					new hhqm(new ContentSource(), new System.Collections.Generic.List<SZO>(), new System.Collections.Generic.List<decimal>
					(), new System.Collections.Generic.List<SZO>());
					new InputEvent2(EventCode.ikp, EventCode.mkp, 10);
					new TooltipEventArgs("bgl");
					new fdqm(true, false);
					new qcqm(new ContentSource(), false);
					new SlideEventArgs(Direction.higp);
					new fcqm(new ContentSource(), true);
					new lrqm(true);
					new DragEventArgs(0.11, 0.22, 0.1);
					new PointerEventArgs(0.11, 0.22);
					new InputEventArgs(0.11, 0.22);
					new dbqm(new ContentSource());
					new ScrollEventArgs(true);
					new mqpm(0);
					new dhqm(new Bounds(), RenderMode.cgn);
					new PriceEditArgs(0.11);

				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunCmgpTests()
		{
			if (Options.CoreFeatures.CmgpEnabled)
			{
				Context = new ResultLog("lmmn.cmgp", Version);

				for (int j = 0; j < Version; j++)
				{
					new ScheduleModel();
					new TimelineSettings();
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunFpfpTests()
		{
			if (Options.CoreFeatures.FpfpEnabled)
			{
				Context = new ResultLog("lmmn.fpfp", Version);

				for (int j = 0; j < Version; j++)
				{
					new Geometry();
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunNlcpTests()
		{
			if (Options.CoreFeatures.NlcpEnabled)
			{
				Context = new ResultLog("lmmn.nlcp", Version);

				for (int j = 0; j < Version; j++)
				{
					dhgn.hbc("", "");
					ConsoleLogger.gbdm("qdqm.gbdm");
					// The suite passes if these three static calls, one of them given null, return
					// without throwing.
					lqpm.bncn(null);
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunGbrpTests()
		{
			if (Options.CoreFeatures.GbrpEnabled)
			{
				Context = new ResultLog("lmmn.gbrp", Version);

				// The loop has no body, but it still runs Version times, and the log is created
				// and completed as in every other suite.
				for (int j = 0; j < Version; j++)
				{
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunFlqnTests()
		{
			if (Options.CoreFeatures.FlqnEnabled)
			{
				Context = new ResultLog("lmmn.flqn", Version);

				for (int j = 0; j < Version; j++)
				{
                    // Each constructor gets its own new EmptyProbe, so no probe instance is shared
                    // between them.
                    new pfg(new EmptyProbe());
                    new pfg(new EmptyProbe());
                    new fbh(new EmptyProbe());
                    new bqc(new EmptyProbe());
                    new dblp(new EmptyProbe());
                    new gdfp(new EmptyProbe());
                    new rrfp(new EmptyProbe());
                    new rrbp(new EmptyProbe());
                    new bpqn(new EmptyProbe());
                    new gqhn(new EmptyProbe());
                    new pqdn(new EmptyProbe());
                    new pndn(new EmptyProbe());
                    new qhqm(new EmptyProbe());

                    new hbgm();
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunPppnTests()
		{
			if (Options.CoreFeatures.PppnEnabled)
			{
				Context = new ResultLog("lmmn.pppn", Version);

				for (int j = 0; j < Version; j++)
				{

					new PageContext();
					new PanelSettings();
					new FileContext();
					new IDocumentContext();
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunCqhnTests()
		{
			if (Options.CoreFeatures.CqhnEnabled)
			{
				Context = new ResultLog("lmmn.cqhn", Version);

				for (int j = 0; j < Version; j++)
				{

					new ItemModel();

				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunQcrnTests()
		{
			if (Options.CoreFeatures.QcrnEnabled)
			{
				Context = new ResultLog("lmmn.qcrn", Version);

				for (int j = 0; j < Version; j++)
				{

					new Brush();
					new ImageSource();
					new ElementSource();
					new TextSource2();
					new PathSource();
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunBbbnTests()
		{
			if (Options.CoreFeatures.BbbnEnabled)
			{
				Context = new ResultLog("lmmn.bbbn", Version);

				for (int j = 0; j < Version; j++)
				{
					new OYO();
					new XZT();
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunHfqmTests()
		{
			if (Options.CoreFeatures.HfqmEnabled)
			{
				Context = new ResultLog("lmmn.hfqm", Version);

				for (int j = 0; j < Version; j++)
				{
					new qnhp();
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunNrqmTests()
		{
			if (Options.CoreFeatures.NrqmEnabled)
			{
				Context = new ResultLog("lmmn.nrqm", Version);

				for (int j = 0; j < Version; j++)
				{
					new nnhp();
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunLmmmTests()
		{
			if (Options.CoreFeatures.LmmmEnabled)
			{
				Context = new ResultLog("lmmn.lmmm", Version);

				for (int j = 0; j < Version; j++)
				{
					// Builds new option objects, including another BenchmarkOptions, separate from
					// the instance held in Options.
					new BenchmarkOptions();
					new ViewOptions2();
					new ChartOptions();
					new GridOptions();
					new LayoutOptions2();
					new PrintOptions();
					new FilterOptions();
					new ExportOptions();
					new SortOptions();
					new ColumnOptions();
					// This ResultLog is not assigned to Context, so the Complete call below still
					// acts on the log created for this suite.
					new ResultLog("", 1);
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunHchmTests()
		{
			if (Options.CoreFeatures.HchmEnabled)
			{
				Context = new ResultLog("lmmn.hchm", Version);
				for (int j = 0; j < Version; j++)
				{
					new CursorMover();
					new TextCursor();
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunBpdmTests()
		{
			if (Options.CoreFeatures.BpdmEnabled)
			{
				Context = new ResultLog("lmmn.bpdm", Version);

				for (int j = 0; j < Version; j++)
				{
					new HeaderSpec();
					new HeaderSpec();
					new PageSpec();
					new cbfm();
					new LimitOrderSpec();
					new LimitOrderSpec();
					new TempSource();
					new TempSource();
					new StopOrderSpec();
					new StopOrderSpec();
					new DependencyItem();
					new DependencyItem();
					new LabelRenderer();
					new HeaderSpec();
					new GroupModel();
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunPgdmTests()
		{
			if (Options.CoreFeatures.PgdmEnabled)
			{
				Context = new ResultLog("lmmn.pgdm", Version);

				for (int j = 0; j < Version; j++)
				{
					new FontSource();
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunRhdmTests()
		{
			if (Options.CoreFeatures.RhdmEnabled)
			{
				Context = new ResultLog("lmmn.rhdm", Version);

				for (int j = 0; j < Version; j++)
				{
					new SceneDescription(EffectKind.HTTP);
					new YV();
					new YY();
					new ShapeBuilder();
					new VUE();
					new ClipBuilder();
					new TZE();
					// The builders for iktp and FTP are expected to build normally, while the
					// PLUGIN one in the try block is expected to throw.
					new EffectBuilder(EffectKind.iktp);
					new EffectBuilder(EffectKind.FTP);
					try
					{
						new EffectBuilder(EffectKind.PLUGIN);
						// Reached only when the PLUGIN constructor does not throw; it compares two
						// different strings, so that case is recorded as a mismatch.
						AssertEqual("hmh", "rhln", "");
					}
					catch (System.Exception exc)
					{
						// The catch takes any exception, so a wrong exception type is recorded as
						// a failed check instead of ending Prepare; the message must equal the
						// enum member name, PLUGIN.
						AssertEqual("hmh:rpgp hrgm", (exc is System.ArgumentException), true);
						AssertEqual("hmh:rpgp cqmn", exc.Message, EffectKind.PLUGIN.ToString());
					}
					new YZI();
					new SceneBuilder();
					new UZO();
					new WAT();
					new GradientBuilder();
					new SVT();
					new TransformBuilder();
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunNfnnTests()
		{
			if (Options.CoreFeatures.NfnnEnabled)
			{
				Context = new ResultLog("lmmn.nfnn", Version);

				for (int j = 0; j < Version; j++)
				{
					new EventLog();
				}
				Context.Complete();
				FlushMessages();
			}
		}

		private void RunFmmnTests()
		{
			if (Options.CoreFeatures.FmmnEnabled)
			{
				Context = new ResultLog("lmmn.fmmn", Version);

				for (int j = 0; j < Version; j++)
				{
					// Reads the static member into an unused local, so only an exception from the
					// read would surface.
					var tmp = ContentLoaders.bcf;
				}
				Context.Complete();
				FlushMessages();
			}
		}

	}
} // namespace DalraVel
