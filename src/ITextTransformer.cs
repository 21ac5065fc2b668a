/*
 * String-to-string normalize, escape and unescape calls, plus an async text read taking no input.
 */
namespace DalraVel
{

    public interface ITextTransformer
    {
        string Normalize (string text);
        string Escape (string text);
        string Unescape(string text);
        System.Threading.Tasks.Task<string> ReadTextAsync();
    }
}
