// Stand-in for the Windows API Code Pack's shell object (no NuGet package of it is served here):
// only the file's path, as the common file dialogs hand it back.
namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellObject
    {
        public string ParsingName { get; }

        public ShellObject(string parsingName)
        {
            ParsingName = parsingName;
        }
    }
}
