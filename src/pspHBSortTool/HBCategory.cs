/*
 * Holds a category folder name and its date. DisplayName drops the first four characters, and
 * CompareTo orders categories by that display name ignoring case, so CAT_rpg and CAT_RPG compare
 * as equal.
 */
using System;

namespace pspHBSortTool
{
    internal class HBCategory : IComparable
    {
        // -------------------------------------------
        public HBCategory(string folderName, DateTime date)
        {
            // The folder name keeps its "CAT_" start; the display name is the rest of it.
            this._fullName = folderName;
            this._date = date;
        }

        private String _fullName;
        private DateTime _date;

        public String FullName
        { get { return this._fullName; } }
        /// <summary>
        /// A folder name shorter than four characters makes Substring throw. A name of exactly four
        /// gives an empty display name.
        /// </summary>
        public String DisplayName
        { get { return this._fullName.Substring(4); } }
        public DateTime Date
        { get { return this._date; } }

        public int CompareTo(object obj)
        {
            // Casting throws when obj is not an HBCategory.
            return String.Compare(this.DisplayName, ((HBCategory)obj).DisplayName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
