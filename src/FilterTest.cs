/*
 * Runs a series of create-configure-attach-remove-dispose loops over screen elements and records
 * each series in a ResultLog. RunAsync calls the private benchmarks one after another, and each
 * benchmark runs only when its own flag in Options.Enabled is true. Each benchmark assigns a new
 * ResultLog to the inherited Context, loops Version times, then calls Context.Complete and
 * FlushMessages, so every log spans exactly one loop. Most loops place the element under Host.Root
 * with a tap handler attached, then detach, remove and dispose it. The image benchmark is
 * asynchronous and is awaited, so the benchmarks after it start only once all its loads have
 * finished.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// Benchmark of the screen elements
	/// </summary>
	public class FilterTest : TestCaseBase
	{
   		/// <summary>
   		/// Passes the options and host context to TestCaseBase unchanged; the benchmarks read
   		/// Options, Host, Width, Version and Context from there.
   		/// </summary>
   		public FilterTest (BenchmarkOptions options, HostContext hostContext) : base (options, hostContext)
   		{   			
   		}
		
		/// <summary>
		/// Does nothing, so a benchmark builds all of its own state inside its loop and nothing
		/// carries over between iterations.
		/// </summary>
		public override void Prepare ()
		{					
		}		
		
		/// <summary>
		/// When Options.RunAll is false, the method returns a completed task and no benchmark or
		/// ResultLog is created. Otherwise the benchmarks run sequentially in the listed order, and
		/// the per-benchmark flags still decide which ones do any work.
		/// </summary>
		public override async Task RunAsync ()
		{
			if (Options.RunAll == true)
			{
				BenchmarkViewHosts ();
				BenchmarkBorderedFrames2 ();
				BenchmarkContainerFrames ();
				// This is the only awaited step. Each of its iterations waits on a media load, so
				// the synchronous benchmarks below do not begin until the last load has completed.
				await BenchmarkImagesAsync ();
				BenchmarkLinearPanels2 ();
				BenchmarkBusyIndicators ();
				BenchmarkBorderedFrames ();		
				BenchmarkContentHosts ();
				BenchmarkScrollPanels ();
				BenchmarkLinearPanels ();
				BenchmarkLabels ();
				BenchmarkInputFields ();
				BenchmarkTimers ();			
				BenchmarkVideoPlayers ();			
				BenchmarkBrowsers ();	
				BenchmarkColors ();
			}
		}
		
		/// <summary>
		/// Benchmark view hosts
		/// </summary>
		private void BenchmarkViewHosts()
		{
			if ( Options.Enabled.ViewHost == true)
			{
				// Replaces any earlier log in Context; the same Version value serves as the log's
				// argument and as the loop's iteration count.
				Context = new ResultLog ("gnpm.nhqm", Version);
				// With Version at zero or below, the loop body never runs, but the log is still
				// created, completed and flushed.
				for (int i = 0; i < Version; i++)
				{
					ViewHost newHost = new ViewHost (Host.Activity);
					newHost.DebugName = "nhqm";
					// Offsets the origin by the loop index so each iteration's bounds differ. With
					// Width 10 and i 3, the call is SetBounds(13, 23, 40, 40).
					newHost.SetBounds (Width + i, Width * 2 + i, Width * 4,  Width * 4);
					// The handler is attached before the element enters the container and removed
					// before it leaves. No reference from the element to this test survives the
					// iteration. Host.Root must be set; otherwise AddChild is called on null.
					newHost.Finished += new EventHandler <System.EventArgs>(OnFinished);
					// The list holds a single Tap command, matching the
					// RefreshItem(CommandKind.Tap) call made after the element joins the tree.
					newHost.UpdateAll (new List <CommandKind>{CommandKind.Tap});
					Host.Root.AddChild (newHost);
					// Only Finished is subscribed here, as in the video player benchmark, while
					// the other visual elements subscribe SingleTapped.
					newHost.Finished -= OnFinished;
					newHost.RefreshItem (CommandKind.Tap);
					Host.Root.RemoveChild (newHost);
					// Dispose comes after RemoveChild, so the tree never holds a disposed element;
					// nulling the local afterwards affects only this loop variable.
					newHost.Dispose ();
					newHost = null;
				}
				Context.Complete();
				FlushMessages ();
			}
		}
		
		/// <summary>
		/// Benchmark bordered frames with a child
		/// </summary>
		private void BenchmarkBorderedFrames2()
		{
			if (Options.Enabled.BorderedFrame2 == true) {
				Context = new ResultLog ("gnpm.fhqm", Version);
				for (var j = 0; j < Version; j++)
				{
					BorderedFrame2 newRect = new BorderedFrame2 (Host.Activity);
					// The name carries the index, so iteration 4 is named "rch4".
					newRect.DebugName = "rch" + j.ToString ();				
					newRect.SetBounds (Width + j, Width + j, Width, Width);
					newRect.SetStrokeColor (NamedColor.Black);
					newRect.SetStrokeWidth (3);
					// Even indices use SetBackgroundColor6 with a named gray, and odd indices use
					// SetBackgroundColor5 with a Brush2(100, 100, 100). For example, j = 0, 2, 4
					// take the first path and j = 1, 3 take the second.
					if (j % 2 == 0)
						newRect.SetBackgroundColor6 (NamedColor.Gray);
					else
						newRect.SetBackgroundColor5 (new Brush2 (100, 100, 100));
					// A child image is created through CreateChart, added to the frame and
					// released before the frame enters the tree, so the frame is attached without
					// that child.
					ImageCell tmpBmp = CreateChart ("lghm.png");
					newRect.AddChild (tmpBmp);
					newRect.RemoveChild ();
					tmpBmp.Dispose ();
					tmpBmp = null;
					newRect.SingleTapped += new EventHandler <System.EventArgs>(OnFinished);
					// This loop calls UpdateItem with a single command, where the other loops pass
					// a list to UpdateAll.
					newRect.UpdateItem(CommandKind.Tap);
					Host.Root.AddChild (newRect);
					newRect.SingleTapped -= OnFinished;
					newRect.RefreshItem (CommandKind.Tap);
					Host.Root.RemoveChild (newRect);
					newRect.Dispose();
					newRect = null;
				}
				Context.Complete();
				FlushMessages ();
			}
		}
		
		/// <summary>
		/// Benchmark container frames
		/// </summary>
		private void BenchmarkContainerFrames()
		{
			if ( Options.Enabled.ContainerFrame == true ) {
				Context = new ResultLog ("gnpm.chqm", Version);
				for (var j = 0; j < Version; j++)
				{
        			ContainerFrame newFFD = new ContainerFrame (Host.Activity);				
					 newFFD.DebugName = "ffd" + j.ToString ();
		  			 // Label copies the name just assigned, so at j = 7 both are "ffd7".
		  			 newFFD.Label = newFFD.DebugName;
					 newFFD.SetBounds (Width * 2 + j, Width + j, Width, Width);
					// Picks a background by j % 4. A remainder of 0 uses the named blue, 1 uses
					// the plain brush, and both 2 and 3 use the brush with a 0.5 argument. So j =
					// 0..3 yields blue, brush, brush 0.5, brush 0.5.
					if (j % 4 == 0)
						newFFD.SetBackgroundColor4 (NamedColor.Blue);
					else if (j % 4 == 1)
						newFFD.SetBackgroundColor3 (new Brush2 (100, 100, 100));
					else
						newFFD.SetBackgroundColor2 (new Brush2 (100, 100, 100), 0.5);
					newFFD.SingleTapped += new EventHandler <System.EventArgs>(OnFinished);
					newFFD.UpdateAll(new List <CommandKind>{CommandKind.Tap});
		      		Host.Root.AddChild (newFFD);
					newFFD.SingleTapped -= OnFinished;
					newFFD.RefreshItem (CommandKind.Tap);
					Host.Root.RemoveChild (newFFD);
					newFFD.Dispose();
					newFFD = null;
				}
				Context.Complete();
				FlushMessages ();
			}
		}
		
		/// <summary>
		/// Benchmark images
		/// </summary>
		private async Task BenchmarkImagesAsync()
		{
			if (Options.Enabled.ImageCell == true) {
				// Opens the first of three separate logs in this method, one per image scenario,
				// each completed and flushed before the next begins.
				Context = new ResultLog ("gnpm.bcqm", Version);
				for (var j = 0; j < Version; j++)
				{  			
					ImageCell newImg = new ImageCell (Host.Activity);
 					newImg.DebugName = "rnrp";
					newImg.LoadImage ("lghm.png");
					newImg.SetBounds (Width * 3 + j, Width + j, Width, Width);
					newImg.SingleTapped += new EventHandler <System.EventArgs>(OnFinished);
					newImg.UpdateAll(new List <CommandKind>{CommandKind.Tap});
					Host.Root.AddChild (newImg);
					newImg.SingleTapped -= OnFinished;
					newImg.RefreshItem (CommandKind.Tap);
					Host.Root.RemoveChild (newImg);
					newImg.Dispose();
					newImg = null;
				}
				Context.Complete();
				FlushMessages ();
					
				// The second scenario hands the file name to the constructor and then calls
				// ApplySource, instead of calling LoadImage after construction.
				Context = new ResultLog ("bcqm-qqrp (gghm)", Version);
				for (var j = 0; j < Version; j++)
				{  
					ImageCell newImg = new ImageCell (Host.Activity, "gghm.png");					
					newImg.ApplySource ();
					newImg.DebugName = "rnrp-gghm";
					newImg.SetBounds (Width * 7 + j, Width * 4 + j, Width, Width);
					// Applies the Pressed rotation and then the None rotation, so every iteration
					// goes through both calls before the element is added.
					newImg.ApplyRotation (InputEvent.Pressed);
					newImg.ApplyRotation (InputEvent.None);
					newImg.SingleTapped += new EventHandler <System.EventArgs>(OnFinished);
					newImg.UpdateAll(new List <CommandKind>{CommandKind.Tap});
					Host.Root.AddChild (newImg);
					newImg.SingleTapped -= OnFinished;
					newImg.RefreshItem (CommandKind.Tap);
					Host.Root.RemoveChild (newImg);
					newImg.Dispose();
					newImg = null;
				}
				Context.Complete();
				FlushMessages ();
				
				// The third scenario loads images from a numbered file series, with a
				// ConsoleLogger line written between the steps of each iteration.
				Context = new ResultLog ("bcqm-lmmm", Version);
				
				for (var j = 0; j < Version; j++)
				{  
					ConsoleLogger.Log ("bcqm-lmmm - cll");
					ImageCell newImg = new ImageCell (Host.Activity);
					ConsoleLogger.Log ("bcqm-lmmm - rll");
					newImg.DebugName = "bcqm-lmmm";
					ConsoleLogger.Log ("bcqm-lmmm - bll");
					// Every image gets a fixed 300 by 300 size, independent of Width; only the
					// position computed further down changes per iteration.
					newImg.SetSize (300, 300);
					ConsoleLogger.Log ("bcqm-lmmm - qgl");
					ContentSource source = new ContentSource ();
					// The index cycles through 1 to 15: j = 0 gives 1, j = 14 gives 15 and j = 15
					// gives 1 again. It is formatted with three digits, so index 1 becomes "001".
					// The path is built by appending that pattern to ViewUtils.CurrentFontFamily.
					// The cast on the next line needs the ContentSource to be a FileItem,
					// otherwise it throws InvalidCastException.
					var index = (j + 15) % 15 + 1;
					((FileItem)source).FileName = ViewUtils.CurrentFontFamily + string.Format ("lmmm\\lmmm{0}.jpg", index.ToString ("000"));
					source.Storage = new ResponseEntry (ResourceKind.Image, true, null, 0);
					// Each iteration awaits its own load, so the loads run one at a time and the
					// element is positioned and attached only after its media has loaded.
					await newImg.LoadMediaAsync (source);
					ConsoleLogger.Log ("bcqm-lmmm - pgl");
					// The position moves by Width on both axes each time. With Width 10 and j 2,
					// it is (20, 40).
					newImg.SetPosition (Width * j, Width * (j + 2));
					ConsoleLogger.Log ("bcqm-lmmm - pgl");
					newImg.SingleTapped += new EventHandler <System.EventArgs>(OnFinished);
					ConsoleLogger.Log ("bcqm-lmmm - ngl");
					newImg.UpdateAll(new List <CommandKind>{CommandKind.Tap});
					ConsoleLogger.Log ("bcqm-lmmm - mgl");
					Host.Root.AddChild (newImg);
					ConsoleLogger.Log ("bcqm-lmmm - lgl");
					newImg.SingleTapped -= OnFinished;
					newImg.RefreshItem (CommandKind.Tap);
					Host.Root.RemoveChild (newImg);
					newImg.Dispose();
					newImg = null;
				}				
				Context.Complete();
				FlushMessages ();						
			}			
		}
		
		/// <summary>
		/// Benchmark linear panels
		/// </summary>
		private void BenchmarkLinearPanels2()
		{
			if (Options.Enabled.LinearPanel2 == true) {
				Context = new ResultLog ("gnpm.grqm", Version);
				for (var j = 0; j < Version; j++)
				{
					LinearPanel2 newPanel = new LinearPanel2 (Host.Activity);
					newPanel.DebugName = "fgpn";
					// Linear panels of this kind are only constructed and disposed; they get no
					// bounds, no handler and no place in the tree.
					newPanel.Dispose ();
				}
				Context.Complete();
				FlushMessages ();
			}
		}
		
		/// <summary>
		/// Benchmark busy indicators
		/// </summary>
		private void BenchmarkBusyIndicators()
		{
			if (Options.Enabled.BusyIndicator == true) {
				Context = new ResultLog ("gnpm.hbqm", Version);
				for (var j = 0; j < Version; j++) {
					BusyIndicator newIndicator = new BusyIndicator (Host.Activity);
					newIndicator.DebugName = "qhhn"; 
					newIndicator.SetBounds (Width * 5 + j, Width + j, Width, Width);
					// The tint is converted from a named color through ColorConverter, unlike the
					// frames, which take NamedColor directly.
					newIndicator.SetTint (ColorConverter.GetColor (NamedColor.Black));
					// Visibility is switched on and off once before the indicator enters the tree,
					// and once more after RefreshItem, while it is still attached.
					newIndicator.IsVisible = true;
					newIndicator.IsVisible = false;
					newIndicator.SingleTapped += new EventHandler <System.EventArgs>(OnFinished);
					newIndicator.UpdateAll(new List <CommandKind>{CommandKind.Tap});
					Host.Root.AddChild (newIndicator);
					newIndicator.SingleTapped -= OnFinished;
					newIndicator.RefreshItem (CommandKind.Tap);			
					newIndicator.IsVisible = true;
					newIndicator.IsVisible = false;
					Host.Root.RemoveChild (newIndicator);
					newIndicator.Dispose ();
					newIndicator = null;
				}
				Context.Complete();
				FlushMessages ();
			}
		}
		
		/// <summary>
		/// Benchmark bordered frames
		/// </summary>
		private void BenchmarkBorderedFrames()
		{
			if (Options.Enabled.BorderedFrame == true) {
				Context = new ResultLog ("gnpm.fbqm", Version);
				for (var j = 0; j < Version; j++) {
					BorderedFrame newCaro = new BorderedFrame (Host.Activity);
					newCaro.DebugName = "cdhn";
					newCaro.SetBounds ( Width + j,  Width * 2 +j, Width,  Width);
					// Every third frame (j = 0, 3, 6, ...) gets the blue fill, a 40 by 40 corner
					// radius and stroke width 3. All other frames get the gray brush, no rounding
					// and stroke width 2.
					if (j % 3 == 0) {
						newCaro.SetFillColor (NamedColor.Blue);
						newCaro.SetCornerRadius (40, 40);
        				newCaro.SetStrokeWidth (3);
					} else {
						newCaro.SetFillColor (new Brush2 (100, 100, 100));
						newCaro.SetCornerRadius (0, 0);
        				newCaro.SetStrokeWidth (2);
					}
					newCaro.SetStrokeColor (NamedColor.White);
					// The white stroke and the 0.8 scale are set on every frame, whichever branch
					// ran.
					newCaro.Scale = 0.8;
					newCaro.SingleTapped += new EventHandler <System.EventArgs>(OnFinished);
					newCaro.UpdateAll(new List <CommandKind>{CommandKind.Tap});
					Host.Root.AddChild (newCaro);
					newCaro.SingleTapped -= OnFinished;
					newCaro.RefreshItem (CommandKind.Tap);
					Host.Root.RemoveChild (newCaro);
					newCaro.Dispose ();
					newCaro = null;
				}				
				Context.Complete();
				FlushMessages ();
			}
		}
		
		/// <summary>
		/// Benchmark content hosts with a long text
		/// </summary>
		private void BenchmarkContentHosts()
		{
			if (Options.Enabled.ContentHost == true) {
				Context = new ResultLog ("gnpm.cbqm", Version);
				for (var j = 0; j < Version; j++) {
					ContentHost newMath = new ContentHost (Host.Activity);
					newMath.DebugName = "cbqm";
					// The text assigned below is long and the bounds are Width square, so the
					// element holds far more text than fits in one line at that size.
					newMath.SetBounds (Width + j, Width * 2 + j, Width,  Width);
					newMath.SetTextColor (ColorConverter.GetColor (NamedColor.Blue));
					newMath.SetGravity (TextAlignment.Center);
					newMath.Text = "lbfn Sed ut perspiciatis unde omnis iste natus error sit voluptatem accusantium doloremque laudantium, totam rem aperiam, eaque ipsa quae ab illo inventore veritatis et quasi architecto beatae vitae dicta sunt explicabo. Nemo enim ipsam voluptatem quia voluptas sit aspernatur aut odit aut fugit, sed quia consequuntur magni dolores eos qui ratione voluptatem sequi nesciunt. Neque porro quisquam est, qui dolorem ipsum quia dolor sit amet, consectetur, adipisci velit, sed quia non numquam eius modi tempora incidunt ut labore et dolore magnam aliquam quaerat voluptatem. Ut enim ad minima veniam, quis nostrum exercitationem ullam corporis suscipit laboriosam, nisi ut aliquid ex ea commodi consequatur? Quis autem vel eum iure reprehenderit qui in ea voluptate velit esse quam nihil molestiae consequatur, vel illum qui dolorem eum fugiat quo voluptas nulla pariatur?";
					newMath.SingleTapped += new EventHandler <System.EventArgs>(OnFinished);
					newMath.UpdateAll(new List <CommandKind>{CommandKind.Tap});
					Host.Root.AddChild (newMath);
					newMath.SingleTapped -= OnFinished;
					newMath.RefreshItem (CommandKind.Tap);
					Host.Root.RemoveChild (newMath);
					newMath.Dispose ();
					newMath = null;
				}	
				Context.Complete();
				FlushMessages ();			
			}
		}

		/// <summary>
		/// Benchmark scroll panels
		/// </summary>
		private void BenchmarkScrollPanels()
		{
			if (Options.Enabled.ScrollPanel == true) {
				Context = new ResultLog ("gnpm.qqpm", Version);
				for (var j = 0; j < Version; j++) {
					ScrollPanel newHTML = new ScrollPanel (Host.Activity);
					newHTML.DebugName = "dhdn";
					newHTML.SetBounds (Width + j, Width * 2 + j, Width * 3, Width);
					// Same three-way split as the bordered frames: indices divisible by 3 get the
					// named yellow background, and the rest get the gray brush. The bounds are
					// three Widths wide.
					if (j % 3 == 0) {
						newHTML.SetBackground (NamedColor.Yellow);
					} else {
						newHTML.SetBackground (new Brush2 (100, 100, 100));
					}
					newHTML.SingleTapped += new EventHandler <System.EventArgs>(OnFinished);
					newHTML.UpdateAll(new List <CommandKind>{CommandKind.Tap});
					Host.Root.AddChild (newHTML);
					newHTML.SingleTapped -= OnFinished;
					newHTML.RefreshItem (CommandKind.Tap);
					Host.Root.RemoveChild (newHTML);
					newHTML.Dispose ();
					newHTML = null;
				}		
				Context.Complete();
				FlushMessages ();
			}
		}
		
		/// <summary>
		/// Benchmark linear panels
		/// </summary>
		private void BenchmarkLinearPanels()
		{
			if (Options.Enabled.LinearPanel == true) {
				Context = new ResultLog ("gnpm.cqpm", Version);
				for (var j = 0; j < Version; j++) {
					LinearPanel newPivotMenu = new LinearPanel (Host.Activity);
					newPivotMenu.DebugName = "lmpm";
					newPivotMenu.SetBounds (Width + j, Width * 2 + j, Width, Width);
					if (j % 3 == 0) {
						newPivotMenu.SetBackground (NamedColor.Blue);
					} else {
						newPivotMenu.SetBackground (new Brush2 (100, 100, 100));
					}
					newPivotMenu.SingleTapped += new EventHandler <System.EventArgs>(OnFinished);
					newPivotMenu.UpdateAll(new List <CommandKind>{ CommandKind.Tap } );
					Host.Root.AddChild (newPivotMenu);
					newPivotMenu.SingleTapped -= OnFinished;
					newPivotMenu.RefreshItem (CommandKind.Tap);
					Host.Root.RemoveChild (newPivotMenu);
					newPivotMenu.Dispose ();
					newPivotMenu = null;
				}	
				Context.Complete();
				FlushMessages ();			
			}
		}
		
		/// <summary>
		/// Benchmark text labels
		/// </summary>
		private void BenchmarkLabels()
		{
			if (Options.Enabled.ShadowedTextLabel == true) {
				Context = new ResultLog ("gnpm.hppm", Version);
				for (var j = 0; j < Version; j++) {
					ShadowedTextLabel newEditText = new ShadowedTextLabel (Host.Activity);
					newEditText.DebugName = "fbmm";
					newEditText.SetBounds (Width + j, Width * 2 + j, Width, Width);
					newEditText.Text = "mbmm";
					// Even and odd indices use opposite settings for color, gravity, orientation,
					// constraint, font style and text size. They share only
					// SetFontAsset(ScaleConstants.Default).
					if (j % 2 == 0) {
						newEditText.SetTextColor (new Brush2 (100, 100, 100));
						newEditText.SetGravity (TextAlignment.Right);
						newEditText.ApplyOrientation (InputEvent.Pressed);
						newEditText.ApplyConstraint (LabelStyle.Normal);
						newEditText.SetFontStyle (Alignment2.Center);
						newEditText.SetFontAsset (ScaleConstants.Default);
						newEditText.SetTextSize (7.7);
						// Measures the same string twice, first without and then with Host.Root.
						// The 20 and double.MaxValue arguments are in this order here and swapped
						// in the odd branch.
						newEditText.MeasureText ("mbmm", 20, double.MaxValue);
						newEditText.MeasureText ("mbmm", Host.Root, 20, double.MaxValue);
					} else {
						newEditText.SetTextColor (new Brush2 (100, 100, 100), 0.5);
						newEditText.SetGravity (TextAlignment.Left);
						newEditText.ApplyOrientation (InputEvent.Released);
						newEditText.ApplyConstraint (LabelStyle.Disabled);
						newEditText.SetFontStyle (Alignment2.Leading);
						newEditText.SetFontAsset (ScaleConstants.Default);
						newEditText.SetTextSize (15.15);
						newEditText.MeasureText ("mbmm", double.MaxValue, 20);
						newEditText.MeasureText ("mbmm", Host.Root,  double.MaxValue, 20);
					}
					newEditText.SingleTapped += new EventHandler <System.EventArgs>(OnFinished);
					newEditText.UpdateAll(new List <CommandKind>{CommandKind.Tap});
					Host.Root.AddChild (newEditText);
					newEditText.SingleTapped -= OnFinished;
					newEditText.RefreshItem (CommandKind.Tap);
					Host.Root.RemoveChild (newEditText);
					newEditText.Dispose ();
					newEditText = null;
				}	
				Context.Complete();
				FlushMessages ();			
			}			
		}
		
		/// <summary>
		/// Benchmark text input fields
		/// </summary>
		private void BenchmarkInputFields()
		{
			if (Options.Enabled.TextInputField == true) {
				Context = new ResultLog ("gnpm.fppm", Version);
				for (var j = 0; j < Version; j++) {
					TextInputField newMultiLineEditText = new TextInputField (Host.Activity);
					newMultiLineEditText.DebugName = "nqlm";
					// Multiline is set to false before the bounds and text are applied.
					newMultiLineEditText.Multiline = false;
					newMultiLineEditText.SetBounds (Width + j, Width * 2 + j, Width, Width);
					newMultiLineEditText.Text = "mbmm";
					newMultiLineEditText.SetGravity (TextAlignment.Right);
					// SetGravity is called five times in a row with different alignments. Which
					// setting remains afterwards depends on how SetGravity combines or replaces
					// earlier calls.
					newMultiLineEditText.SetGravity (TextAlignment.Top);
					newMultiLineEditText.SetGravity (TextAlignment.Left);
					newMultiLineEditText.SetGravity (TextAlignment.Center);
					newMultiLineEditText.SetGravity (TextAlignment.Bottom);
					newMultiLineEditText.SetTextColor4 (NamedColor.Black);
					newMultiLineEditText.SetBackground (NamedColor.Blue);
					newMultiLineEditText.SetTextSize2 (12.12);
					// Three measurements pair 20 with double.MaxValue in both orders and then use
					// 20 for both, all against Host.Root.
					newMultiLineEditText.MeasureText ("mbmm", Host.Root, double.MaxValue, 20);
					newMultiLineEditText.MeasureText ("mbmm", Host.Root, 20, double.MaxValue);
					newMultiLineEditText.MeasureText ("mbmm", Host.Root, 20, 20);
					newMultiLineEditText.SingleTapped += new EventHandler <System.EventArgs>(OnFinished);
					newMultiLineEditText.UpdateAll(new List <CommandKind>{CommandKind.Tap});
					Host.Root.AddChild (newMultiLineEditText);
					newMultiLineEditText.SingleTapped -= OnFinished;
					newMultiLineEditText.RefreshItem (CommandKind.Tap);
					Host.Root.RemoveChild (newMultiLineEditText);
					newMultiLineEditText.Dispose ();
					newMultiLineEditText = null;
				}	
				Context.Complete();
				FlushMessages ();			
			}			
		}
		
		/// <summary>
		/// Benchmark timer notifiers
		/// </summary>
		private void BenchmarkTimers()
		{
			if (Options.Enabled.TimerNotifier == true) {
				Context = new ResultLog ("gnpm.rppm", Version);
				for (var j = 0; j < Version; j++) {
					// The timer takes no activity and is disposed right away, so nothing here
					// starts it or touches the tree.
					TimerNotifier newTimer = new TimerNotifier ();
					newTimer.Dispose ();
				}
				Context.Complete();
				FlushMessages ();
			}
		}
		
		/// <summary>
		/// Benchmark video players
		/// </summary>
		private void BenchmarkVideoPlayers()
		{
			if (Options.Enabled.VideoPlayer == true) {
				Context = new ResultLog ("gnpm.lnpm", Version);
				for (var j = 0; j < Version; j++) {
					VideoPlayer newPlayer = new VideoPlayer (Host.Activity);
					newPlayer.DebugName = "lnpm";
					// Video players get the same Width * 4 square as the view hosts, offset by the
					// index.
					newPlayer.SetBounds (Width + j, Width * 2 + j, Width * 4, Width * 4);
					newPlayer.Finished += new EventHandler <System.EventArgs>(OnFinished);
					newPlayer.UpdateAll(new List <CommandKind>{CommandKind.Tap});
					Host.Root.AddChild (newPlayer);
					newPlayer.Finished -= OnFinished;
					newPlayer.RefreshItem (CommandKind.Tap);
					Host.Root.RemoveChild (newPlayer);
					newPlayer.Dispose ();
					newPlayer = null;
				}
				Context.Complete();
				FlushMessages ();
			}
		}
		
		/// <summary>
		/// Benchmark browser views
		/// </summary>
		private void BenchmarkBrowsers()
		{
			if (Options.Enabled.BrowserView == true) {
				Context = new ResultLog ("gnpm.cnpm", Version);
				for (var j = 0; j < Version; j++) {
					BrowserView newBrowser = new BrowserView (Host.Activity);
					newBrowser.DebugName = "grfm";
					// Browser views are constructed, named and disposed without bounds or
					// attachment, like the linear panels of the second kind.
					newBrowser.Dispose ();
				}
				Context.Complete();
				FlushMessages ();
			}
		}	
		
		/// <summary>
		/// Benchmark color conversion
		/// </summary>
		private void BenchmarkColors()
		{
			if (Options.Enabled.ViewUtils == true) {
				Context = new ResultLog ("gnpm.dnfm", Version);	
				for (var j = 0; j < Version; j++) {
					// The converted color's string is stored in a local that is never read; each
					// iteration only converts and formats.
					var tmpHex = ViewUtils.ToColor (NamedColor.Red).ToString ();
				}
				Context.Complete();
				FlushMessages ();
			}
		}
	}
}
