/*
 * Eboot state held by HBItem; its shorter constructor picks Found.
 */
namespace pspHBSortTool
{
    internal enum myEbootFound
    {
        Found, NotFound
    }
}
