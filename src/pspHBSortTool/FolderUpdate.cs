/*
 * Pairs a full path string with a DateTime; the constructor sets both, and the public read-write
 * properties can replace either one later.
 */
using System;

namespace pspHBSortTool
{
    /// <summary>
    /// With no Equals override, two instances compare by reference, not by path or time.
    /// </summary>
    internal class FolderUpdate
    {
        // -------------------------------------------
        public FolderUpdate(string fullPath, DateTime origDateTime)
        {
            this._fullPath = fullPath;
            this._origDateTime = origDateTime;
        }

        private String _fullPath;
        private DateTime _origDateTime;

        public String FullPath
        { get { return this._fullPath; } set { this._fullPath = value; } }
        public DateTime OrigDateTime
        { get { return this._origDateTime; } set { this._origDateTime = value; } }
    }
}
