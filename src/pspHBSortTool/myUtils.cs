using System.IO;

namespace pspHBSortTool
{
    internal static class myUtils
    {
        /// <summary>
        /// The bytes of every file under the folder, subfolders included.
        /// </summary>
        public static long getSizeOfFolder(string path)
        {
            long lSize = 0;
            DirectoryInfo d = new DirectoryInfo(path);
            foreach (FileInfo file in d.GetFiles("*", SearchOption.AllDirectories))
            {
                lSize += file.Length;
            }
            return lSize;
        }
    }
}
