using System;

namespace pspHBSortTool
{
    internal class ItemUpdate : FolderUpdate
    {
        // -------------------------------------------
        public ItemUpdate(string fullPath, DateTime origDateTime, bool isFile, bool isModifiedDateTime, bool isReadOnly)
            : base(fullPath, origDateTime)
        {
            // Also records whether the path is a file, whether its write time (rather than its
            // creation time) was changed, and whether it must be made writable to put it back.
            this._isFile = isFile;
            this._isModifiedDateTime = isModifiedDateTime;
            this._isReadOnly = isReadOnly;
        }

        private bool _isFile;
        private bool _isModifiedDateTime;
        private bool _isReadOnly;

        public bool IsFile
        { get { return this._isFile; } }
        public bool IsModifiedDateTime
        { get { return this._isModifiedDateTime; } }
        public bool IsReadOnly
        { get { return this._isReadOnly; } }
    }
}
