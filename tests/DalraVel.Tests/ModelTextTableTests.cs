using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace DalraVel.Tests
{
	public class ModelTextTableTests
	{
		[Fact]
		public async Task J3_01_EachLanguageSettingChoosesItsTableWithItsTextsAndPage()
		{
			string root = Directory.CreateTempSubdirectory().FullName;
			SessionState.Context = new FileStorage(root);
			SessionState.LastPath = "pages";
			Directory.CreateDirectory(Path.Combine(root, "pages"));
			var types = new System.Collections.Generic.HashSet<Type>();
			for (var language = Command.Option1; language <= Command.Option14; language++)
			{
				File.WriteAllText(Path.Combine(root, "pages", SessionState.BuildPageFileName(language)), "page " + (int)language);
				SessionState.Language = language;
				SessionState.Start();
				ITextTransformer table = SessionState.Texts;
				types.Add(table.GetType());
				Assert.NotEqual("", table.Normalize("dbrn"));
				Assert.NotEqual("", table.Escape("qqmm"));
				Assert.NotEqual("", table.Unescape("pqmm"));
				Assert.Equal("", table.Normalize("none"));
				Assert.Equal("page " + (int)language, await table.ReadTextAsync());
			}
			Assert.Equal(14, types.Count);
			SessionState.Language = Command.Option9;
			Assert.Equal(0, StartTests.Start().code);
			Assert.Equal(("menu semplice", "'toccare'"), (SessionState.Texts.Normalize("dbrn"), SessionState.Texts.Escape("qqmm")));
			Assert.IsType<ResourceStrings>(SessionState.CreateTextTable(Command.Default, SessionState.Context));
			SessionState.Language = Command.Option4;
		}
	}
}
