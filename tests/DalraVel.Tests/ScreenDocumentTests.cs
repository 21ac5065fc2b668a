using System;
using System.Reflection;
using Xunit;

namespace DalraVel.Tests
{
	public class ScreenDocumentTests
	{
		[Fact]
		public void J2_07_DocumentController_RelaysEntryEventsWritesValuesRunsActionsSavesAndFlipsItsMode()
		{
			MainActivity app = ScreenApp.Start();
			LayoutHost owner = app.Session.Find("PropertyListBuilder");
			HostContext document = new HostContext { fpfp = new EditorModel() };
			ComboItem cell = new ComboItem { Key = "cell" };
			NumericValue value = new NumericValue { Key = "value" };
			int ran = 0;
			ActionRecord action = new ActionRecord { Key = "action", Action = () => ran++ };
			LabelItem first = new LabelItem { Kind = LabelKind.epq, Key = "first" };
			LabelItem partner = new LabelItem { Kind = LabelKind.epp, Key = "partner" };
			NumericItem amount = new NumericItem { nbpp = ControlKind.etm };
			document.ldpp.Items.AddRange(new ListItem[] { cell, value, action, first, partner, amount });
			DocumentController controller = new DocumentController(owner, document);

			object sender = null;
			controller.CellChanged += (s, e) => sender = s;
			controller.OnCellChanged(cell, new EventInfo());
			Assert.Same(cell, sender);

			controller.SetValue("value", 2.5);
			Assert.Equal(0, value.Value);
			controller.ValueChanged += (s, e) => { };
			controller.SetValue("value", 2.5);
			Assert.Equal(2.5, value.Value);

			controller.ExecuteAction("action");
			Assert.Equal(1, ran);

			// An entry's action turns it on, with its partner and the amount that goes with them.
			controller.ApplyRecordAction("first");
			Assert.True(first.cgbp && partner.cgbp && amount.cgbp);

			int published = 0;
			owner.Committed += (s, batch) => published++;
			controller.SaveChanges();
			Assert.Equal(1, published);

			// The layout stops (its view unloads): the mode flips and the entries follow it.
			SourceLayout layout = document.fpfp.qcrn.rrh;
			layout.rnbn = new Dimensions(5, 6);
			typeof(EditorWrapper).GetMethod("rrm", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(controller.Layout, new object[] { null, EventArgs.Empty });
			Assert.True(document.rnbp);
			Assert.Equal(5, layout.bnhn.Width);
			Assert.True(layout.bgbp);
			Assert.True(value.dhfp);
			Assert.False(first.dhfp);
			controller.Dispose();
		}
	}
}
