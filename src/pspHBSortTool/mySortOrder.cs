/*
 * Two sort directions: Ascending is 0, Descending is 1.
 */
namespace pspHBSortTool
{
    internal enum mySortOrder
    {
        Ascending, Descending
    }
}
