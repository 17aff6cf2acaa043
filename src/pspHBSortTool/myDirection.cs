/*
 * Plain two-value enum: Up is 0, Down is 1.
 */
namespace pspHBSortTool
{
    internal enum myDirection
    {
        Up, Down
    }
}
