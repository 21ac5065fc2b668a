using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// Turns a document into the HTML page that the browser shows: an HTML file as it is, any other text as
	/// preformatted text.
	/// </summary>
	public class ComManager
	{
		public async Task<string> TransformDocContentsIntoHtmlData(ContentSource source)
		{
			string folder = ViewUtils.CreateHandler(source.Storage, source.Kind).RootPath;
			string path = Path.Combine(folder, ViewUtils.NormalizePath(source.DocumentName));
			string text = await File.ReadAllTextAsync(path);
			string extension = Path.GetExtension(path).ToLowerInvariant();
			if (extension == ".html" || extension == ".htm")
				return text;
			return "<html><body><pre>" + WebUtility.HtmlEncode(text) + "</pre></body></html>";
		}
	}
}
