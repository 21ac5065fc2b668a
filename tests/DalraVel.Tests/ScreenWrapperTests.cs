using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

namespace DalraVel.Tests
{
	public class ScreenWrapperTests
	{
		private static void Raise(EditorWrapper wrapper, string handler)
		{
			typeof(EditorWrapper).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(wrapper, new object[] { null, EventArgs.Empty });
		}

		[Fact]
		public void J2_08_Wrappers_MoveResizeAndDockTheEditorAndWrapSourcesAndPanels()
		{
			MainActivity app = ScreenApp.Start();
			RuntimeSession session = app.Session;
			EditorModel model = new EditorModel();
			EditorWrapper editor = new EditorWrapper(model, session);
			Assert.Same(model.qcrn, editor.Connector.Model);
			Assert.IsType<NullListView>(editor.Connector.View);

			editor.MoveBy(10, 20);
			Assert.Equal((10.0, 20.0), (model.cqhn.rrh.hhpn.X, model.cqhn.rrh.hhpn.Y));
			// The view changes: the editor docks, and moves along its axis at the source's expense.
			Raise(editor, "brm");
			Assert.True(model.nfbp);
			editor.MoveBy(5, 7);
			Assert.Equal((15.0, 20.0, -5.0), (model.cqhn.rrh.hhpn.X, model.cqhn.rrh.hhpn.Y, model.qcrn.rrh.rnbn.Width));
			// The view loads: the orientation turns, and the source's width and height swap, as do its x and y.
			model.qcrn.rrh.hhpn = new Coordinates(300, 200);
			Raise(editor, "qbm");
			Assert.Equal(Android.Widget.Orientation.Vertical, model.cqhn.rrh.hpgn);
			Assert.Equal((200.0, 300.0), (model.qcrn.rrh.hhpn.X, model.qcrn.rrh.hhpn.Y));
			Assert.Equal((0.0, -5.0), (model.qcrn.rrh.rnbn.Width, model.qcrn.rrh.rnbn.Height));
			editor.Dispose();

			ItemWrapper source = new ItemWrapper(new DocumentModel(), session.Resolver, "payload");
			Assert.IsType<NullView>(source.Inner);
			source.Activate();
			source.SetScale(2);
			source.Dispose();

			List<SourceItem> items = new List<SourceItem> { new SourceItem(), new SourceItem() };
			List<SyncControllerBase> columns = ColumnFactory.WrapItems(items, session);
			Assert.Equal(items, columns.Select(column => column.Model));
			Assert.All(columns, column => Assert.IsType<NullListView>(column.View));
			Assert.Same(session.Value, columns[0].AppObject);

			ViewBinding binding = new ViewBinding(new AppHost(), session);
			Assert.IsType<StatusController>(binding.Panel);
			Assert.Same(session, binding.Host);
			binding.Dispose();
		}
	}
}
