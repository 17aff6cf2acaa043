using System.Drawing;

namespace pspHBSortTool
{
    internal class HBInfo
    {
        public Image hbiIcon0 { get; set; }

        public Image hbiPic1 { get; set; }

        public ParamSfo hbiParamSfo { get; set; }

        public int hbiThumbnail_Index { get; set; }

        public HBInfo()
        {
            // Slot 0 of the thumbnail list is the missing icon.
            hbiParamSfo = new ParamSfo();
            hbiThumbnail_Index = 0;
        }
    }
}
