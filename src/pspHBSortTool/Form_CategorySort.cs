/*
 * Lets the user reorder the categories and saves that order as folder write times. The owner's
 * category list is filtered and sorted into arrSortCategories, and the list box is rebuilt from
 * that list after every move, so both always share the same indices. Up and Down change only the
 * in-memory list. Save writes the times and sets the owner's bCategoryOrderChanged flag only if
 * every folder was updated. Cancel closes without touching any folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace pspHBSortTool
{
    public partial class Form_CategorySort : Form
    {
        /// <summary>
        /// Its order is the order that gets saved, with index 0 given the newest time.
        /// </summary>
        private List<HBCategory> arrSortCategories;

        public Form_CategorySort()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The PSP shows categories in the date order of their CAT_ folders, newest first, so
        /// that is the order listed here. The two pseudo entries have no folder and are left out.
        /// </summary>
        private void Form_CategorySort_Load(object sender, EventArgs e)
        {
            arrSortCategories = new List<HBCategory>();
            foreach (HBCategory hbc in ((Form_Main)this.Owner).arrCatCopy)
            {
                if (hbc.DisplayName != "{All Items}" && hbc.DisplayName != "{Uncategorised}")
                {
                    arrSortCategories.Add(hbc);
                }
            }
            // The comparison is reversed (hbc2 against hbc1), so the sort is newest first: a
            // folder dated 11:00 comes before one dated 10:00.
            arrSortCategories.Sort(delegate(HBCategory hbc1, HBCategory hbc2) { return hbc2.Date.CompareTo(hbc1.Date); });
            PopulateList();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            // This test also covers the top item and no selection (-1), so neither moves.
            if (lbCategories.SelectedIndex > 0)
            {
                MoveCategory(lbCategories.SelectedIndex, lbCategories.SelectedIndex - 1);
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            // The -1 test skips the case of no selection, and the upper bound keeps the last item
            // from moving past the end.
            if (lbCategories.SelectedIndex > -1 && lbCategories.SelectedIndex < lbCategories.Items.Count - 1)
            {
                MoveCategory(lbCategories.SelectedIndex, lbCategories.SelectedIndex + 1);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The form closes whether or not the save worked; a failed save has already restored
            // the times it wrote.
            if (SaveCategoryOrder())
            {
                ((Form_Main)this.Owner).bCategoryOrderChanged = true;
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void PopulateList()
        {
            lbCategories.Items.Clear();
            foreach (HBCategory hbc in arrSortCategories)
            {
                lbCategories.Items.Add(hbc.DisplayName);
            }
        }

        /// <summary>
        /// The item is taken out and then put back in. Because the two indices are adjacent,
        /// removing the item does not shift the target: with A,B,C and a move from 2 to 1, removal
        /// gives A,B and insertion gives A,C,B. Selecting indexTo lets repeated clicks keep moving
        /// the same item.
        /// </summary>
        private void MoveCategory(int indexFrom, int indexTo)
        {
            HBCategory temp = arrSortCategories[indexFrom];
            arrSortCategories.RemoveAt(indexFrom);
            arrSortCategories.Insert(indexTo, temp);
            PopulateList();
            lbCategories.SelectedIndex = indexTo;
        }

        /// <summary>
        /// Gives the CAT_ folder of each category, in every source folder, a write time 60 seconds
        /// earlier than the category before, starting from now, as SaveList does for items. If a
        /// folder cannot be updated, the times already written are put back.
        /// </summary>
        private bool SaveCategoryOrder()
        {
            Form_Main fMain = (Form_Main)this.Owner;
            string[] sSources = { fMain.DriveText + "ISO", fMain.DriveText + "PSP\\GAME", fMain.DriveText + "PSP\\GAME150", fMain.DriveText + "PSP\\" + fMain.Game5xxString.ToUpper() };
            ArrayList arrFolderUpdates = new ArrayList();
            DateTime dtBase = DateTime.Now;
            DateTime dtOrigDateTime;
            string sPath = "";
            try
            {
                foreach (HBCategory hbc in arrSortCategories)
                {
                    // The decrement comes before any folder is touched, so the first category gets
                    // now minus 60 s and the second now minus 120 s. A category's folders in all
                    // sources share one time.
                    dtBase = dtBase.AddSeconds(-60);
                    foreach (string sSource in sSources)
                    {
                        // sPath is declared outside the try so the error message can name the
                        // folder that failed.
                        sPath = sSource + "\\" + hbc.FullName;
                        if (Directory.Exists(sPath))
                        {
                            dtOrigDateTime = Directory.GetLastWriteTime(sPath);
                            Directory.SetLastWriteTime(sPath, dtBase);
                            // A folder is recorded only after its new time is set, so the rollback
                            // restores only folders that were actually changed.
                            arrFolderUpdates.Add(new FolderUpdate(sPath, dtOrigDateTime));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                foreach (FolderUpdate fu in arrFolderUpdates)
                {
                    Directory.SetLastWriteTime(fu.FullPath, fu.OrigDateTime);
                }
                String sMsg = "Unable to update folder " + sPath + ".\n(Exception: " + ex.GetType().FullName + ")\n\nThe category order has been rolled back.";
                MessageBox.Show(sMsg, "Problem Updating", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
    }
}
