/*
 * Item kinds stored in HBItem.HBType: ISO, CSO, EBOOT, SPLIT_EBOOT.
 */
namespace pspHBSortTool
{
    internal enum myHBType
    {
        ISO, CSO, EBOOT, SPLIT_EBOOT
    }
}
