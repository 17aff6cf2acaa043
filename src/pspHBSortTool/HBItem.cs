/*
 * Holds one listed item: title, file or folder name, path, size in whole megabytes, read-only
 * flag, thumbnail slot, category, source location, type, date, parsed info and eboot status. Each
 * value is set once in a constructor and exposed through read-only properties. The shorter
 * constructor forwards to the full one with the eboot marked Found. UniqueID joins location,
 * category display name and name with £! and upper-cases the result, so items that differ only in
 * letter case share one key. CompareTo sorts by Date.
 */
using System;

namespace pspHBSortTool
{
    internal class HBItem : IComparable
    {
        // -------------------------------------------
        public HBItem(string title, string name, string path, int fileSizeMb, bool isReadOnly, int thumbIndex, HBCategory category, string location, myHBType hbType, DateTime date, HBInfo hbInfo)
            : this(title, name, path, fileSizeMb, isReadOnly, thumbIndex, category, location, hbType, date, hbInfo, myEbootFound.Found)
        {
            // ISO and CSO items are files, so they always count as found.
        }

        /// <summary>
        /// Stores each argument as given, without checks. A null category is accepted here but
        /// makes UniqueID throw when it is read.
        /// </summary>
        public HBItem(string title, string name, string path, int fileSizeMb, bool isReadOnly, int thumbIndex, HBCategory category, string location, myHBType hbType, DateTime date, HBInfo hbInfo, myEbootFound ebootFound)
        {
            this._title = title;
            this._name = name;
            this._path = path;
            this._fileSizeMb = fileSizeMb;
            this._isReadOnly = isReadOnly;
            this._thumbIndex = thumbIndex;
            this._category = category;
            this._location = location;
            this._hbType = hbType;
            this._date = date;
            this._hbInfo = hbInfo;
            this._ebootFound = ebootFound;
        }

        private String _title;
        private String _name;
        private String _path;
        private int _fileSizeMb;
        private bool _isReadOnly;
        private int _thumbIndex;
        private HBCategory _category;
        private String _location;
        private myHBType _hbType;
        private DateTime _date;
        private HBInfo _hbInfo;
        private myEbootFound _ebootFound;

        public String Title
        { get { return this._title; } }
        public String Name
        { get { return this._name; } }
        public String Path
        { get { return this._path; } }
        public int FileSizeMb
        { get { return this._fileSizeMb; } }
        public bool IsReadOnly
        { get { return this._isReadOnly; } }
        public int ThumbIndex
        { get { return this._thumbIndex; } }
        /// <summary>
        /// UniqueID reads DisplayName through this value, so it depends on a category always being
        /// set.
        /// </summary>
        public HBCategory Category
        { get { return this._category; } }
        public String Location
        { get { return this._location; } }
        public myHBType HBType
        { get { return this._hbType; } }
        public DateTime Date
        { get { return this._date; } }
        public HBInfo HBInfo
        { get { return this._hbInfo; } }
        public myEbootFound EbootFound
        { get { return this._ebootFound; } }

        // Built the same way as the lookups in Form_Main: source, category and name joined by £!.
        public String UniqueID
        { get { return (this._location + "£!" + this._category.DisplayName + "£!" + this._name).ToUpper(); } }

        /// <summary>
        /// The arguments are reversed: with this at 10:00 and the other at 10:05 the result is
        /// positive, so this item sorts after the newer one. Casting throws InvalidCastException
        /// when obj is not an HBItem.
        /// </summary>
        public int CompareTo(object obj)
        {
            // The stored order is newest first, as the save writes it.
            return ((HBItem)obj).Date.CompareTo(this._date);
        }
    }
}
