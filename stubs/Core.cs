// Stand-in for Microsoft.Office.Core (Office's shared interop types): only what the library passes.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }
}
