/*
 * Holds the program's settings as settable properties, each given its default in the constructor,
 * so an instance is usable before any value is read in.
 */
namespace pspHBSortTool
{
    internal class IniFile
    {
        public int WarningLength { get; set; }

        /// <summary>
        /// Game5xx, Target and EbootSize are plain strings, so any text is stored as given, without
        /// checking.
        /// </summary>
        public string Game5xx { get; set; }

        public string Target { get; set; }

        public string EbootSize { get; set; }

        public bool IncludePic1 { get; set; }

        public bool StartMaximised { get; set; }

        public IniFile()
        {
            // The values used when pspHBSortTool.ini is missing or leaves a key out.
            WarningLength = 40;
            Game5xx = "GAME5XX";
            Target = "ContextMenu";
            EbootSize = "Folder";
            IncludePic1 = false;
            StartMaximised = false;
        }
    }
}
