using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

namespace DalraVel.Tests
{
	public class ScreenMenuBindingTests
	{
		private static readonly Dictionary<string, LabelKind> Commands = new Dictionary<string, LabelKind>
		{
			{ "new", LabelKind.ALT }, { "open", LabelKind.TOP }, { "save", LabelKind.LAT }, { "cut", LabelKind.BLD },
			{ "copy", LabelKind.BBD }, { "paste", LabelKind.BTD }, { "first", LabelKind.BFV }, { "second", LabelKind.BSV },
			{ "apply", LabelKind.PFI }
		};

		/// <summary>
		/// A menu on one of the app's hosts: a labelled item for each command, and a tree headed by a
		/// source with an on/off entry and a three-state entry.
		/// </summary>
		private static MenuBinding Binding(MainActivity app, out ItemSource source)
		{
			LayoutHost host = app.Session.Find("SessionHost");
			MenuRoot menu = new MenuRoot();
			foreach (var command in Commands)
			{
				menu.ldpp.Items.Add(new LabelItem { Kind = command.Value, Key = command.Key });
			}
			source = new ItemSource { cqcp = "source", Title = "Source", qcmn = "Source" };
			source.qqc.Add(new IOU { cqcp = "switch", lrdn = ToggleState.Off });
			source.qqc.Add(new global::ListItem { cqcp = "tri", lrdn = ToggleState.On });
			menu.mhgp.Add(source);
			host.lmmn.hlgp = menu;
			return new MenuBinding(host, app.Session);
		}

		[Fact]
		public async Task J2_06_MenuBinding_RunsTheMenuCommandsAndKeepsTheCutCopyPasteState()
		{
			MainActivity app = ScreenApp.Start();
			ItemSource source;
			MenuBinding binding = Binding(app, out source);
			int applied = 0;
			var toggled = new List<(bool, bool)>();
			binding.ItemApplied += (sender, e) => applied++;
			binding.ItemToggled += (sender, e) => toggled.Add((e.First, e.Second));

			await binding.ExecuteCommand("new");
			Assert.True(binding.Model.mlbp);
			Assert.Equal(new[] { Visibility.Visible, Visibility.Hidden, Visibility.Hidden },
				new[] { binding.NewItem.Visibility, binding.OpenItem.Visibility, binding.SaveItem.Visibility });
			Assert.Equal(1, applied);
			await binding.ExecuteCommand("save");
			await binding.ExecuteCommand("cut");
			await binding.ExecuteCommand("paste");
			Assert.Equal(new[] { (false, false), (false, true), (true, true) }, toggled);

			// One entry open and one done: cut, copy, paste and apply are on, apply named after the source.
			binding.UpdateToolState();
			Assert.False(binding.CutItem.IsDisabled);
			Assert.Equal("Source", binding.ApplyItem.Text);

			await binding.ExecuteCommand("first");
			Assert.All(source.qqc, item => Assert.Equal(ToggleState.On, item.lrdn));
			Assert.True(binding.FirstToggle.IsDisabled);
			Assert.False(binding.SecondToggle.IsDisabled);

			// Copy resets the model: every entry off, so nothing is done.
			await binding.ExecuteCommand("copy");
			Assert.All(source.qqc, item => Assert.Equal(ToggleState.Off, item.lrdn));

			// A disabled item ignores its command.
			binding.PasteItem.IsDisabled = true;
			await binding.ExecuteCommand("paste");
			Assert.Equal(3, toggled.Count);
			binding.Dispose();

			// Without handlers the commands still run.
			MenuBinding unheard = Binding(app, out source);
			await unheard.ExecuteCommand("new");
			await unheard.ExecuteCommand("save");
			Assert.Equal(Visibility.Visible, unheard.NewItem.Visibility);
			unheard.Dispose();
		}

		[Fact]
		public void MenuBinding_TreeTogglesCycleThreeStatesAndFlipTwoStateEntries()
		{
			ItemSource source;
			MenuBinding binding = Binding(ScreenApp.Start(), out source);
			var states = new List<(ToggleState, LabelKind)>();
			for (int i = 0; i < 3; i++)
			{
				global::ListItem item = binding.ToggleListItem("tri");
				states.Add((item.lrdn, item.grdn.Kind));
			}
			Assert.Equal(new[] { (ToggleState.Off, LabelKind.OFI), (ToggleState.Partial, LabelKind.EYA), (ToggleState.On, LabelKind.EYB) }, states);
			Assert.Equal(ToggleState.On, binding.ToggleListItem("switch").lrdn);
			Assert.Equal(ToggleState.Off, binding.ToggleListItem("switch").lrdn);
			Assert.Null(binding.ToggleListItem("none"));

			Assert.Same(source, binding.FindCheckBox("source"));
			Assert.True(source.pmfp);
			Assert.Equal(LabelKind.FLA, source.dhgp.Kind);
			// Choosing the selected entry again clears the selection.
			Assert.Null(binding.SwapListItem(source));
			Assert.Same(source, binding.SwapListItem(source));
			Assert.Null(binding.Model.lggp);
		}
	}
}
