/*
 * Lists the PSP homebrew programs and disc images found on a chosen drive, and reorders them by
 * rewriting their timestamps. Loading scans the ISO folder and three PSP game folders under each
 * CAT_ category folder, builds HBItem records in arrHBItems, and fills the list view from that
 * array, filtered by the category combo. Moving rows, dragging and column sorting only reorder
 * arrHBItems. Save Changes then stamps times on disk in that order and logs each old time in
 * arrItemUpdates so the changes can be rolled back. Renames and category moves change the disk
 * first and then reload the whole drive. Settings come from pspHBSortTool.ini beside the
 * executable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Text;
using DiscUtils.Iso9660;


namespace pspHBSortTool
{
    public partial class Form_Main : Form
    {
        #region Vars
        /// <summary>
        /// Public so another form can read or set it. btnSortCat_Click clears it before showing the
        /// category sorter and reloads the drive only when it is true after the dialog closes.
        /// </summary>
        public bool bCategoryOrderChanged;

        /// <summary>
        /// Root of the selected drive as DriveInfo prints it, for example "J:\". GenerateSearchPath
        /// appends folder names straight onto it, so it has to end in a backslash. While it is
        /// empty, LoadDrive does nothing.
        /// </summary>
        private string driveText = "";
        /// <summary>
        /// Exchange slot for the warning-level dialog. It is seeded with the current WarningLength
        /// before the dialog opens and compared with that value afterwards to see whether the user
        /// changed it.
        /// </summary>
        public int iNewWarningLevel;
        /// <summary>
        /// Result slot for the category chooser. ChangeCategory empties it before the dialog opens,
        /// so an empty value afterwards means no choice was made.
        /// </summary>
        public string sChosenCategory = "";
        /// <summary>
        /// Proposed new name. ChangeFilename seeds it with the current base name before its dialog,
        /// and ReduceFilename writes its computed short name here before renaming.
        /// </summary>
        public string sChosenFilename = "";

        /// <summary>
        /// HBCategory list for the current drive. After GetCategories, index 0 is {All Items},
        /// index 1 is {Uncategorised}, and the deduplicated CAT_ folders from all locations follow.
        /// </summary>
        private ArrayList arrCategories;
        /// <summary>
        /// Master list of loaded items. Its order is the order both save routines stamp timestamps
        /// in, so moving and column sorting change this array and the grid is then rebuilt from it.
        /// </summary>
        private ArrayList arrHBItems;
        /// <summary>
        /// Settings read from the ini file. A key the file lacks keeps the value IniFile starts
        /// with.
        /// </summary>
        private IniFile myIniFile;
        /// <summary>
        /// Undo log for the current save. It holds one entry per timestamp changed, with the path
        /// and its previous time, so RollbackItems can put them back.
        /// </summary>
        private ArrayList arrItemUpdates;

        /// <summary>
        /// Index of the column the array was last sorted by, or -1 for none. Reloads, category
        /// switches and every manual move set it back to -1, so the header marker disappears.
        /// </summary>
        private int currentSortColumn = -1;
        /// <summary>
        /// Direction of the column sort. It is kept when another column is clicked and flipped when
        /// the same column is clicked again.
        /// </summary>
        private mySortOrder currentSortOrder;

        /// <summary>
        /// Items whose relevant file was read-only at load time. The clean-up tool clears the flag
        /// on exactly these.
        /// </summary>
        private List<HBItem> arrROItems;
        /// <summary>
        /// True when any read-only item was loaded. Both save routines then ask once before
        /// touching such files.
        /// </summary>
        private bool bReadOnlyFoundDuringLoad;

        #endregion

        public Form_Main()
        {
            // Only builds the controls. Settings and the drive list are applied later, in
            // Form_Main_Load.
            InitializeComponent();
        }

        #region Control events

        /// <summary>
        /// A new drive is recorded and loaded from scratch, without trying to keep the category
        /// that was selected on the previous drive.
        /// </summary>
        private void cboDrive_SelectedIndexChanged(object sender, EventArgs e)
        {
            driveText = cboDrive.Text;
            LoadDrive(false);
        }

        /// <summary>
        /// Switching category only refilters the grid from arrHBItems. The sort column is reset so
        /// no header claims a sort for the newly shown subset.
        /// </summary>
        private void cboCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            currentSortColumn = -1;
            PopulateGrid();
        }

        private void btnReload_Click(object sender, EventArgs e)
        {
            // Reload rescans the same drive and keeps the current category selected if it still
            // exists afterwards.
            LoadDrive(true);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form_About fAbout = new Form_About();
            fAbout.StartPosition = FormStartPosition.CenterParent;
            fAbout.ShowDialog(this);
        }



        /// <summary>
        /// Moves the selected row one place up in the current view by reordering arrHBItems,
        /// rebuilds the grid, and scrolls so the moved row stays visible with one row above it when
        /// possible. Example: with row 5 at the top and the item moved from 5 to 4, 4 is less than
        /// 6, so the top row becomes 3.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            if (lvISO.SelectedIndices.Count > 0)
            {
                int newIndexOfSelectedEntry = lvISO.SelectedIndices[0];
                //if we're not at the top, move up
                if (lvISO.SelectedIndices[0] > 0)
                {
                    // The scroll position is read before PopulateGrid clears and refills the list,
                    // because the refill loses it.
                    int iTopItem = lvISO.TopItem.Index;
                    newIndexOfSelectedEntry = MoveItem(myDirection.Up);
                    currentSortColumn = -1;
                    PopulateGrid();
                    //do we need to scroll?
                    if (newIndexOfSelectedEntry < (iTopItem + 1))
                    {
                        iTopItem = newIndexOfSelectedEntry - 1;
                    }

                    // A row moved to index 0 would give a top row of -1, so the top is pinned to 0
                    // instead.
                    if (newIndexOfSelectedEntry == 0)
                    {
                        iTopItem = 0;
                    }

                    lvISO.TopItem = lvISO.Items[iTopItem];
                }
                // The row is reselected even when it was already at the top, so the highlight
                // survives. The index used is the moved row's new position.
                ReSelectRow(newIndexOfSelectedEntry);
            }
        }

        /// <summary>
        /// Counterpart of btnUp_Click. Scrolling down needs to know how many rows fit, so that
        /// number is estimated from the list's height.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            if (lvISO.SelectedIndices.Count > 0)
            {
                int newIndexOfSelectedEntry = lvISO.SelectedIndices[0];
                if (lvISO.SelectedIndices[0] < (lvISO.Items.Count - 1))
                {
                    int iTopItem = lvISO.TopItem.Index;
                    newIndexOfSelectedEntry = MoveItem(myDirection.Down);
                    currentSortColumn = -1;
                    PopulateGrid();
                    // Usable height is the list height less its margins, the top row's offset
                    // below the header and the height of a horizontal scrollbar. Rows are assumed
                    // to be as tall as the thumbnail images. For example, 243 pixels left and
                    // 40-pixel images give 6.075, truncated to 6 visible rows.
                    int iListBoxHeight = lvISO.Height;
                    iListBoxHeight -= lvISO.Margin.Top;
                    iListBoxHeight -= lvISO.Margin.Bottom;
                    iListBoxHeight -= lvISO.TopItem.Bounds.Top;
                    iListBoxHeight -= SystemInformation.HorizontalScrollBarHeight;
                    int iItemHeight = imgLThumbnail.ImageSize.Height;
                    double dtiv;
                    dtiv = ((double)iListBoxHeight / (double)iItemHeight);
                    int iVisibleItemCount = (int)(Math.Truncate(dtiv));

                    //do we need to scroll?
                    if (newIndexOfSelectedEntry > (iTopItem + iVisibleItemCount - 1))
                    {
                        // When the moved row lands below the last visible row, the list scrolls so
                        // it becomes the last visible one. With 6 visible rows and the row now at
                        // 12, the top becomes 12 - 6 + 1 = 7.
                        iTopItem = newIndexOfSelectedEntry - iVisibleItemCount + 1;
                    }
                    lvISO.TopItem = lvISO.Items[iTopItem];
                }
                ReSelectRow(newIndexOfSelectedEntry);
            }
        }

        /// <summary>
        /// Saving turns the array order into disk timestamps, using the rules of the target chosen
        /// by the checkbox. Controls stay disabled for the whole save, which shows modal prompts
        /// and must not be started twice. An empty or unloaded list saves nothing.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (arrHBItems != null)
            {
                if (arrHBItems.Count > 0)
                {
                    this.EnableAllControls(false);
                    if (chkTargetBrowser.Checked)
                    {
                        this.SaveList_TargetBrowser();
                    }
                    else
                    {
                        this.SaveList();
                    }
                    this.EnableAllControls(true);
                    lvISO.Focus();
                }
            }
        }

        private void Form_Main_Load(object sender, EventArgs e)
        {
            // The title becomes the assembly title plus major.minor, for example "pspHBSortTool
            // v1.2". ".3" is appended only when the build number is above zero.
            this.Text = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute))).Title + " v" + Assembly.GetExecutingAssembly().GetName().Version.Major + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor;
            int iBuild = Assembly.GetExecutingAssembly().GetName().Version.Build;
            if (iBuild > 0)
            {
                this.Text += "." + iBuild;
            }
            // The ini file is read and applied before drives are listed. Selecting a drive starts
            // a load, and that load depends on Game5xx, EbootSize and the state of the Target
            // checkbox.
            this.LoadIniFile();
            this.InterpretIniFile();

            // Drops the drive letters entered in the designer, so only drives that are ready now
            // are offered.
            cboDrive.Items.Clear();
            PopulateDriveList();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }

        private void btnSortCat_Click(object sender, EventArgs e)
        {
            if (arrCategories != null)
            {
                // The two pseudo categories always take the first two slots, so more than two
                // entries means at least one real CAT_ folder exists.
                if (arrCategories.Count > 2)
                {
                    bCategoryOrderChanged = false;
                    Form_CategorySort fCat = new Form_CategorySort();
                    fCat.StartPosition = FormStartPosition.CenterParent;
                    fCat.ShowDialog(this);
                    // The drive is reloaded only when the flag comes back true, so the categories
                    // are reread in their new order.
                    if (bCategoryOrderChanged)
                    {
                        bCategoryOrderChanged = false;
                        LoadDrive(true);
                    }
                }
                else
                {
                    MessageBox.Show("No categories exist to be sorted...\nCategory Sorter cannot be used...", "No Categories", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                MessageBox.Show("No categories exist to be sorted...\nCategory Sorter cannot be used...", "No Categories", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Switching between the content-browser and context-menu targets changes what loading
        /// reads: eboot file dates and read-only flags versus folder dates, and the list direction.
        /// So the setting is stored first and the drive is reloaded.
        /// </summary>
        private void chkTargetBrowser_Click(object sender, EventArgs e)
        {
            if (chkTargetBrowser.Checked)
            {
                myIniFile.Target = "ContentBrowser";
                // The setting is written only if an ini file already exists. Otherwise the change
                // lasts for this session only.
                SaveIniFileIfExists();
            }
            else
            {
                myIniFile.Target = "ContextMenu";
                this.SaveIniFileIfExists();
            }
            this.LoadDrive(true);
        }

        /// <summary>
        /// Clicking the sorted column flips the direction; clicking another column keeps the
        /// current direction. For example, after an ascending Title sort, clicking Size sorts Size
        /// ascending, and clicking Size again sorts it descending.
        /// </summary>
        private void lvISO_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == currentSortColumn)
            {
                if (currentSortOrder == mySortOrder.Ascending)
                {
                    currentSortOrder = mySortOrder.Descending;
                }
                else
                {
                    currentSortOrder = mySortOrder.Ascending;
                }
            }
            else
            {
                currentSortColumn = e.Column;
            }
            // The array itself is reordered, so a later save writes this sorted order to disk.
            SortItemArray();
            PopulateGrid();
        }

        private void adjustWarningLevelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int iSelectedRow = -1;
            if (lvISO.SelectedIndices.Count > 0)
            {
                iSelectedRow = lvISO.SelectedIndices[0];
            }

            // Seeds the exchange field with the current limit. Only a changed value is stored,
            // written to an existing ini file, and applied by redrawing the grid's length-warning
            // column.
            this.iNewWarningLevel = myIniFile.WarningLength;
            int iCurrentWarningLevel = this.iNewWarningLevel;
            Form_WarningLevel f2 = new Form_WarningLevel();
            f2.StartPosition = FormStartPosition.CenterParent;
            f2.ShowDialog(this);

            if (iCurrentWarningLevel != this.iNewWarningLevel)
            {
                myIniFile.WarningLength = iNewWarningLevel;
                this.SaveIniFileIfExists();
                this.PopulateGrid();
            }

        }

        private void saveSettingsToIniFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SaveIniFile();
        }

        private void lvISO_MouseClick(object sender, MouseEventArgs e)
        {
            // The context menu is offered only for a right click while a row is selected, because
            // every menu action works on the selected row.
            if (e.Button == MouseButtons.Right && lvISO.SelectedIndices.Count > 0)
            {
                contextMenuStrip1.Show(lvISO, e.X, e.Y);
            }
        }

        private void lvISO_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The drag payload is the list's own selected-items collection. lvISO_DragEnter
            // recognises drags by that collection's type name.
            lvISO.DoDragDrop(lvISO.SelectedItems, DragDropEffects.Move);
        }

        /// <summary>
        /// Allows a Move only when the dragged data carries the SelectedListViewItemCollection
        /// format, so files or text dragged in from elsewhere get no drop effect.
        /// </summary>
        private void lvISO_DragEnter(object sender, DragEventArgs e)
        {
            for (int i = e.Data.GetFormats().Length - 1; i >= 0; i--)
            {
                if (e.Data.GetFormats()[i].Equals("System.Windows.Forms.ListView+SelectedListViewItemCollection"))
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        /// <summary>
        /// Dropping the selected row onto another row moves it to that row's place in arrHBItems. A
        /// drop with nothing selected, or on empty space, is ignored. The scroll position from
        /// before the rebuild is restored.
        /// </summary>
        private void lvISO_DragDrop(object sender, DragEventArgs e)
        {
            if (lvISO.SelectedItems.Count == 0)
            {
                return;
            }
            Point cp = lvISO.PointToClient(new Point(e.X, e.Y));
            ListViewItem dragToItem = lvISO.GetItemAt(cp.X, cp.Y);
            if (dragToItem == null)
            {
                return;
            }
            int dropIndex = dragToItem.Index;
            // MultiSelect is off, so the first selected index is the row being dragged.
            int indexOfTopItem = lvISO.SelectedIndices[0];
            int newIndexOfSelectedEntry = indexOfTopItem;
            if (dropIndex != indexOfTopItem)
            {
                int iTopItem = lvISO.TopItem.Index;
                newIndexOfSelectedEntry = MoveItem(indexOfTopItem, dropIndex);
                currentSortColumn = -1;
                PopulateGrid();
                lvISO.TopItem = lvISO.Items[iTopItem];
            }
            ReSelectRow(newIndexOfSelectedEntry);
        }

        private void changeCategoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Actions that change files on disk return true only when something was moved or
            // renamed. A full reload then rereads the drive, because paths and names have changed.
            if (lvISO.SelectedIndices.Count > 0)
            {
                if (ChangeCategory(lvISO.SelectedIndices[0]))
                {
                    LoadDrive(true);
                }
            }
        }

        private void editFileNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lvISO.SelectedIndices.Count > 0)
            {
                if (ChangeFilename(lvISO.SelectedIndices[0]))
                {
                    LoadDrive(true);
                }
            }
        }

        private void reduceFilenameToWarningLengthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lvISO.SelectedIndices.Count > 0)
            {
                if (ReduceFilename(lvISO.SelectedIndices[0]))
                {
                    LoadDrive(true);
                }
            }
        }

        /// <summary>
        /// Clicking the option that is already checked does nothing. Otherwise the two items behave
        /// as a radio pair, and the drive is reloaded because sizes are computed during the scan.
        /// </summary>
        private void showWholeFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!showWholeFolderToolStripMenuItem.Checked)
            {
                showWholeFolderToolStripMenuItem.Checked = true;
                showEbootOnlyToolStripMenuItem.Checked = false;
                myIniFile.EbootSize = "Folder";
                this.SaveIniFileIfExists();
                LoadDrive(true);
            }
        }

        private void showEbootOnlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!showEbootOnlyToolStripMenuItem.Checked)
            {
                showWholeFolderToolStripMenuItem.Checked = false;
                showEbootOnlyToolStripMenuItem.Checked = true;
                myIniFile.EbootSize = "Eboot";
                this.SaveIniFileIfExists();
                LoadDrive(true);
            }
        }

        private void cleanUpCategoryFoldersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // After confirmation, deletes empty CAT_ folders in all four locations. The reload
            // does not try to keep the current category, since that folder may just have been
            // deleted.
            DialogResult dr = MessageBox.Show("This will delete all empty \"CAT_\" folders.\nAre you sure?", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                this.CleanUpCategoryFolders();
                this.LoadDrive(false);
            }
        }

        private void showFileInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lvISO.SelectedIndices.Count > 0)
            {
                ShowPopupInfo(lvISO.SelectedIndices[0]);
            }
        }

        private void lvISO_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double click, the Enter key (below) and the context menu all open the same info
            // popup for the selected row.
            if (lvISO.SelectedIndices.Count > 0)
            {
                ShowPopupInfo(lvISO.SelectedIndices[0]);
            }
        }

        private void lvISO_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (lvISO.SelectedIndices.Count > 0)
                {
                    ShowPopupInfo(lvISO.SelectedIndices[0]);
                }
            }
        }

        private void cleanUpReadOnlyItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A null list means no drive has been loaded yet, and an empty one means no read-only
            // items were found. Both cases give the same notice.
            if (arrROItems == null)
            {
                MessageBox.Show("No Items Found.", "No Items Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            if (arrROItems.Count < 1)
            {
                MessageBox.Show("No Items Found.", "No Items Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            String sMsg = "This will remove the read-only flag from the following items:";
            // Lists at most six names, then a total when there are more. For example, 9 items show
            // six names and "(others found - total 9 items)".
            for (int i = 0; i < Math.Min(arrROItems.Count, 6); i++)
            {
                sMsg += "\n -  " + arrROItems[i].Name;
            }
            if (arrROItems.Count > 6)
            {
                sMsg += "\n    (others found - total " + arrROItems.Count + " items)";
            }
            sMsg += "\n\nIs it OK to proceed?";
            DialogResult dr = MessageBox.Show(sMsg, "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                // After the flags are cleared, the drive is reloaded so arrROItems and the
                // read-only states are rebuilt from disk.
                RemoveReadOnlyFlags();
                LoadDrive(false);
            }
        }
        #endregion

        /// <summary>
        /// Returns the form's own category list, not a copy, so any change a caller makes to it
        /// changes arrCategories.
        /// </summary>
        public ArrayList arrCatCopy
        {
            get { return this.arrCategories; }
        }

        public string DriveText
        {
            // Current drive root; empty before a drive is chosen.
            get { return driveText; }
        }

        public string Game5xxString
        {
            // The ini-configured extra game folder under PSP, as written in the file.
            // GenerateSearchPath uses its uppercase form.
            get { return myIniFile.Game5xx; }
        }

        #region Private Methods

        private void PopulateDriveList()
        {
            // Adds every ready drive and remembers the last one that has both an ISO folder and a
            // PSP\GAME folder. Selecting that drive fires cboDrive_SelectedIndexChanged, which
            // loads it. If no drive matches, nothing is selected and nothing loads.
            string sAutomatchDrive = "";
            System.IO.DriveInfo[] objDrives = System.IO.DriveInfo.GetDrives();
            foreach (System.IO.DriveInfo objDrive in objDrives)
            {
                if (objDrive.IsReady)
                {
                    cboDrive.Items.Add(objDrive.ToString());
                    // An error while probing one drive is shown but does not stop the remaining
                    // drives from being listed.
                    try
                    {
                        if (Directory.Exists(objDrive.ToString() + "ISO"))
                        {
                            if (Directory.Exists(objDrive.ToString() + "PSP\\GAME"))
                            {
                                sAutomatchDrive = objDrive.ToString();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }
                }
            }
            if (sAutomatchDrive != "")
            {
                cboDrive.SelectedItem = sAutomatchDrive;
            }
        }

        /// <summary>
        /// Rescans the drive and rebuilds categories, items and the grid. With bReselectCurrent,
        /// the category shown before is selected again when it still exists; otherwise {All Items}
        /// is shown. An empty driveText skips everything.
        /// </summary>
        private void LoadDrive(bool bReselectCurrent)
        {
            if (driveText != "")
            {
                this.EnableAllControls(false);
                // A fresh scan yields items in load order, so any sort marker is cleared.
                currentSortColumn = -1;
                string sCategory = "";
                if (bReselectCurrent)
                {
                    sCategory = cboCategories.Text;
                }
                lvISO.Items.Clear();
                cboCategories.Items.Clear();
                cboCategories.Text = "";
                toolStripStatusLabel1.Text = "Drive " + driveText + " Loading.";
                // The list is replaced rather than reused. arrCatCopy hands out the list itself,
                // so a caller still holding the old list keeps it.
                arrCategories = new ArrayList();
                GetCategories();
                // Index 0 is {All Items}, which GetCategories always inserts, so this index
                // exists. Selecting it fires cboCategories_SelectedIndexChanged, which fills the
                // grid.
                cboCategories.SelectedIndex = 0;
                if (bReselectCurrent && sCategory.Length > 0)
                {
                    // Setting the text selects the matching entry when the earlier category is
                    // still in the list, and that selection refilters the grid.
                    cboCategories.Text = sCategory;
                }
                // arrHBItems was just rebuilt by PopulateHBItemsArray. With no items, only the
                // drive list, Reload and Exit stay usable, so no button acts on an empty list.
                if (arrHBItems.Count > 0)
                {
                    this.EnableAllControls(true);
                }
                else
                {
                    cboDrive.Enabled = true;
                    btnReload.Enabled = true;
                    btnExit.Enabled = true;
                    cboCategories.Enabled = false;
                }
                cboCategories.Focus();
            }
        }

        /// <summary>
        /// Gathers category folders from all four locations, so a category present in several
        /// places appears once. Sorting first puts same-named entries side by side, which
        /// RefineCategories needs. The two pseudo categories are inserted afterwards so they end up
        /// at indices 0 and 1. Items are scanned last because they are read category by category.
        /// </summary>
        private void GetCategories()
        {
            cboCategories.Enabled = false;
            arrCategories.Clear();
            AddCategories("ISO");
            AddCategories("GAME");
            AddCategories("GAME150");
            // The fourth location is the game folder configured in the ini file.
            AddCategories(myIniFile.Game5xx.ToUpper());
            arrCategories.Sort();
            RefineCategories();
            arrCategories.Insert(0, new HBCategory("CAT_{Uncategorised}", DateTime.Now));
            // Inserted after {Uncategorised} at index 0, so {All Items} ends up first.
            arrCategories.Insert(0, new HBCategory("CAT_{All Items}", DateTime.Now));
            PopulateCategoriesCombo();
            PopulateHBItemsArray();
            cboCategories.Enabled = true;
        }

        private void PopulateCategoriesCombo()
        {
            cboCategories.Items.Clear();
            foreach (HBCategory hbc in arrCategories)
            {
                cboCategories.Items.Add(hbc.DisplayName);
            }
        }

        private void RefineCategories()
        {
            //unique only please
            if (arrCategories.Count > 1)
            {
                for (int i = arrCategories.Count - 1; i > 0; i--)
                {
                    HBCategory hbc1 = (HBCategory)arrCategories[i - 1];
                    HBCategory hbc2 = (HBCategory)arrCategories[i];
                    if (hbc1.DisplayName.ToUpper() == hbc2.DisplayName.ToUpper())
                    {
                        arrCategories.RemoveAt(i);
                    }
                }
            }
        }

        private void AddCategories(string sLoc)
        {
            // Adds one HBCategory per CAT_* subfolder of the location, with the folder's write
            // time. A missing location is noted in the status text instead of being treated as an
            // error.
            string sPath = GenerateSearchPath(sLoc);
            if (!Directory.Exists(sPath))
            {
                toolStripStatusLabel1.Text += " [" + sLoc + " folder not found]";
                return;
            }
            try
            {
                DirectoryInfo d = new DirectoryInfo(sPath);
                DirectoryInfo[] sub = d.GetDirectories("CAT_*");
                foreach (DirectoryInfo di in sub)
                {
                    arrCategories.Add(new HBCategory(di.Name, di.LastWriteTime));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private bool AddHBItems(string sLoc, HBCategory hbc)
        {
            // Scans one location for one category and appends HBItems to arrHBItems. It returns
            // true when the folder is missing or the scan finished. It returns false only after
            // reporting an exception, which makes PopulateHBItemsArray discard everything.
            // {Uncategorised} scans the location root; any other category scans its CAT_
            // subfolder.
            string sPath = GenerateSearchPath(sLoc);
            if (hbc.DisplayName != "{Uncategorised}")
            {
                sPath = sPath + "\\" + hbc.FullName;
            }
            if (!Directory.Exists(sPath))
            {
                return true;
            }

            DirectoryInfo d;
            FileInfo[] files;
            HBInfo hbiIcon0;
            HBItem hbi;
            DirectoryInfo[] sub;
            string sStart4;
            FileInfo[] files2;
            HBInfo hbiEb;
            long iSize;
            int iDispSize;
            HBItem hbiX;
            string sStart4x;
            FileInfo[] files2x;
            HBInfo hbiEbx;
            long iSizex;
            int iDispSizex;

            try
            {
                d = new DirectoryInfo(sPath);

                // The ISO location holds image files; every other location holds homebrew folders.
                if (sLoc == "ISO")
                {
                    //get isos
                    files = d.GetFiles("*.iso");
                    foreach (FileInfo file in files)
                    {
                        // When the image can't be read, an empty HBInfo is used, so the item still
                        // gets a row with the default icon and the title "{cannot get title}".
                        if (!GetHBInfoForIso(file.FullName, out hbiIcon0))
                        {
                            hbiIcon0 = new HBInfo();
                        }
                        // Index 0 is the default icon added by ResetImageLists, so any index
                        // outside the image list falls back to it.
                        if (hbiIcon0.hbiThumbnail_Index < 0 || hbiIcon0.hbiThumbnail_Index >= imgLThumbnail.Images.Count)
                        {
                            hbiIcon0.hbiThumbnail_Index = 0;
                        }
                        if (hbiIcon0.hbiParamSfo.psTitle == "")
                        {
                            hbiIcon0.hbiParamSfo.psTitle = "{cannot get title}";
                        }
                        // Size is in whole mebibytes, truncated: a 700,000,000-byte image shows
                        // 667. The file's creation time becomes the item's date, which is the time
                        // the save routines stamp on images.
                        hbi = new HBItem(
                                    hbiIcon0.hbiParamSfo.psTitle,
                                    file.Name,
                                    file.DirectoryName,
                                    ((int)(file.Length / 1048576)),
                                    file.IsReadOnly,
                                    hbiIcon0.hbiThumbnail_Index,
                                    hbc,
                                    sLoc,
                                    myHBType.ISO,
                                    file.CreationTime,
                                    hbiIcon0
                                );
                        arrHBItems.Add(hbi);
                        if (file.IsReadOnly)
                        {
                            arrROItems.Add(hbi);
                            bReadOnlyFoundDuringLoad = true;
                        }
                        // The loading bar cycles through 0 to 19 as the count grows. It shows
                        // activity, not progress toward an end.
                        pgbLoading.Value = arrHBItems.Count % pgbLoading.Maximum;
                    }

                    //get csos
                    files = d.GetFiles("*.cso");
                    foreach (FileInfo file in files)
                    {
                        // Compressed images take the same path as ISO files, but their metadata is
                        // read through libCiso.
                        if (!GetHBInfoForCso(file.FullName, out hbiIcon0))
                        {
                            hbiIcon0 = new HBInfo();
                        }
                        if (hbiIcon0.hbiThumbnail_Index < 0 || hbiIcon0.hbiThumbnail_Index >= imgLThumbnail.Images.Count)
                        {
                            hbiIcon0.hbiThumbnail_Index = 0;
                        }
                        if (hbiIcon0.hbiParamSfo.psTitle == "")
                        {
                            hbiIcon0.hbiParamSfo.psTitle = "{cannot get title}";
                        }
                        hbi = new HBItem(
                                    hbiIcon0.hbiParamSfo.psTitle,
                                    file.Name,
                                    file.DirectoryName,
                                    ((int)(file.Length / 1048576)),
                                    file.IsReadOnly,
                                    hbiIcon0.hbiThumbnail_Index,
                                    hbc,
                                    sLoc,
                                    myHBType.CSO,
                                    file.CreationTime,
                                    hbiIcon0
                                );
                        arrHBItems.Add(hbi);
                        if (file.IsReadOnly)
                        {
                            arrROItems.Add(hbi);
                            bReadOnlyFoundDuringLoad = true;
                        }
                        pgbLoading.Value = arrHBItems.Count % pgbLoading.Maximum;
                    }

                }
                else
                {
                    //check for Target Content Browser items
                    sub = d.GetDirectories("*%");
                    // Folders ending in '%' are scanned first. In the second pass, a plain folder
                    // whose '%' twin is already loaded can then be skipped, and the pair is
                    // treated as one SPLIT_EBOOT item.
                    foreach (System.IO.DirectoryInfo di3 in sub)
                    {
                        sStart4 = "";
                        // Names shorter than four characters can't start with CAT_. The value "ok"
                        // avoids a Substring exception and lets such folders through as items.
                        if (di3.Name.Length < 4)
                        {
                            sStart4 = "ok";
                        }
                        else
                        {
                            sStart4 = di3.Name.Substring(0, 4).ToUpper();
                        }

                        if (sStart4 != "CAT_")
                        {
                            files2 = di3.GetFiles("eboot.pbp", SearchOption.TopDirectoryOnly);
                            // A folder without an eboot.pbp still gets a row, with size 0, the
                            // default icon and NotFound, so the browser-mode save skips it.
                            if (files2.Length == 0)
                            {
                                arrHBItems.Add(new HBItem("{no eboot file}", di3.Name, di3.FullName, 0, false, 0, hbc, sLoc, myHBType.SPLIT_EBOOT, di3.LastWriteTime, new HBInfo(), myEbootFound.NotFound));
                            }
                            else
                            {
                                //get hb information
                                if (!GetHBInfoForPbp(files2[0].FullName, out hbiEb))
                                {
                                    hbiEb = new HBInfo();
                                }
                                if (hbiEb.hbiThumbnail_Index < 0 || hbiEb.hbiThumbnail_Index >= imgLThumbnail.Images.Count)
                                {
                                    hbiEb.hbiThumbnail_Index = 0;
                                }
                                if (hbiEb.hbiParamSfo.psTitle == "")
                                {
                                    hbiEb.hbiParamSfo.psTitle = "{cannot get title}";
                                }

                                //get actual size
                                if (myIniFile.EbootSize == "Eboot")
                                {
                                    iSize = files2[0].Length;
                                }
                                else
                                {
                                    iSize = myUtils.getSizeOfFolder(di3.FullName);
                                }
                                // Sizes above zero but under 1 MiB show as 1, so small homebrew
                                // does not read as empty. For example, 300,000 bytes gives 1, 0
                                // gives 0, and 5,500,000 gives 5.
                                iDispSize = (iSize > 0 && iSize < 1048576) ? 1 : (int)(iSize / 1048576);

                                // In browser mode, eboot.pbp is what the save stamps, so its
                                // read-only flag and write time are recorded. In context-menu
                                // mode, the folder's write time is used and the item is never
                                // counted as read-only.
                                if (chkTargetBrowser.Checked)
                                {
                                    hbi = new HBItem(hbiEb.hbiParamSfo.psTitle, di3.Name, di3.FullName, iDispSize, files2[0].IsReadOnly, hbiEb.hbiThumbnail_Index, hbc, sLoc, myHBType.SPLIT_EBOOT, files2[0].LastWriteTime, hbiEb, myEbootFound.Found);
                                    arrHBItems.Add(hbi);
                                    if (files2[0].IsReadOnly)
                                    {
                                        arrROItems.Add(hbi);
                                        bReadOnlyFoundDuringLoad = true;
                                    }
                                }
                                else
                                {
                                    arrHBItems.Add(new HBItem(hbiEb.hbiParamSfo.psTitle, di3.Name, di3.FullName, iDispSize, false, hbiEb.hbiThumbnail_Index, hbc, sLoc, myHBType.SPLIT_EBOOT, di3.LastWriteTime, hbiEb, myEbootFound.Found));
                                }
                            }
                            pgbLoading.Value = arrHBItems.Count % pgbLoading.Maximum;
                        }
                    }

                    //check for rest of PSP items
                    sub = d.GetDirectories();
                    foreach (System.IO.DirectoryInfo di4 in sub)
                    {
                        sStart4x = "";
                        if (di4.Name.Length < 4)
                        {
                            sStart4x = "ok";
                        }
                        else
                        {
                            sStart4x = di4.Name.Substring(0, 4).ToUpper();
                        }

                        if (sStart4x != "CAT_")
                        {
                            // The second pass also returns the '%' folders, which were handled
                            // above and are skipped here.
                            if (di4.Name.Substring(di4.Name.Length - 1, 1) != "%")
                            {
                                // Skips a plain folder whose name plus '%' was loaded in the first
                                // pass for this location and category. It is that split item's
                                // companion, and it is moved, renamed and dated together with it.
                                if (!HBItemExists(sLoc, hbc.DisplayName, di4.Name + "%"))
                                {
                                    files2x = di4.GetFiles("eboot.pbp", SearchOption.TopDirectoryOnly);
                                    if (files2x.Length == 0)
                                    {
                                        arrHBItems.Add(new HBItem("{no eboot file}", di4.Name, di4.FullName, 0, false, 0, hbc, sLoc, myHBType.EBOOT, di4.LastWriteTime, new HBInfo(), myEbootFound.NotFound));
                                    }
                                    else
                                    {
                                        //get hb information
                                        if (!GetHBInfoForPbp(files2x[0].FullName, out hbiEbx))
                                        {
                                            hbiEbx = new HBInfo();
                                        }
                                        if (hbiEbx.hbiThumbnail_Index < 0 || hbiEbx.hbiThumbnail_Index >= imgLThumbnail.Images.Count)
                                        {
                                            hbiEbx.hbiThumbnail_Index = 0;
                                        }
                                        if (hbiEbx.hbiParamSfo.psTitle == "")
                                        {
                                            hbiEbx.hbiParamSfo.psTitle = "{cannot get title}";
                                        }

                                        //get actual size
                                        if (myIniFile.EbootSize == "Eboot")
                                        {
                                            iSizex = files2x[0].Length;
                                        }
                                        else
                                        {
                                            iSizex = myUtils.getSizeOfFolder(di4.FullName);
                                        }
                                        iDispSizex = (iSizex > 0 && iSizex < 1048576) ? 1 : (int)(iSizex / 1048576);

                                        if (chkTargetBrowser.Checked)
                                        {
                                            hbiX = new HBItem(hbiEbx.hbiParamSfo.psTitle, di4.Name, di4.FullName, iDispSizex, files2x[0].IsReadOnly, hbiEbx.hbiThumbnail_Index, hbc, sLoc, myHBType.EBOOT, files2x[0].LastWriteTime, hbiEbx, myEbootFound.Found);
                                            arrHBItems.Add(hbiX);
                                            if (files2x[0].IsReadOnly)
                                            {
                                                arrROItems.Add(hbiX);
                                                bReadOnlyFoundDuringLoad = true;
                                            }
                                        }
                                        else
                                        {
                                            arrHBItems.Add(new HBItem(hbiEbx.hbiParamSfo.psTitle, di4.Name, di4.FullName, iDispSizex, false, hbiEbx.hbiThumbnail_Index, hbc, sLoc, myHBType.EBOOT, di4.LastWriteTime, hbiEbx, myEbootFound.Found));
                                        }
                                    }
                                    pgbLoading.Value = arrHBItems.Count % pgbLoading.Maximum;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a lock on a file, is reported once. The method then returns
                // false so the caller drops the partial list.
                String sMsg = "A problem was encountered when reading/refreshing item data.\nYour system says there's a lock...\n\n\"" + ex.Message + "\"\n\nClose all open files/folders and click 'Reload'";
                MessageBox.Show(sMsg, "Problem Reading Data", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }

        private string GenerateSearchPath(string sLoc)
        {
            // Maps a location key to a folder on the current drive: "ISO" to ISO, "GAME" to
            // PSP\GAME, "GAME150" to PSP\GAME150, and anything else to PSP\ plus the configured
            // game folder in uppercase. With drive "J:\" and GameFolder "extra", an unknown key
            // gives "J:\PSP\EXTRA".
            string sPath = driveText;
            switch (sLoc)
            {
                case "ISO":
                    sPath += "ISO";
                    break;
                case "GAME":
                    sPath += "PSP\\GAME";
                    break;
                case "GAME150":
                    sPath += "PSP\\GAME150";
                    break;
                default:
                    sPath = sPath + "PSP\\" + myIniFile.Game5xx.ToUpper();
                    break;
            }
            return sPath;
        }

        private bool HBItemExists(string sLoc, string sCat, string sName)
        {
            string sUID;
            // The key is location, category display name and name, joined by a "£!" separator and
            // uppercased, then compared with each item's UniqueID in a linear search. Uppercasing
            // makes the caller's casing irrelevant.
            sUID = sLoc + "£!" + sCat + "£!" + sName;
            sUID = sUID.ToUpper();
            foreach (HBItem hbi in arrHBItems)
            {
                if (hbi.UniqueID == sUID)
                {
                    return true;
                }
            }
            return false;
        }

        private void PopulateHBItemsArray()
        {
            // Rebuilds arrHBItems and arrROItems by scanning all four locations for each real
            // category. {All Items} is skipped because it has no folder. The first failed scan
            // clears the items and stops, so the grid shows nothing rather than part of the drive.
            if (arrHBItems != null)
            {
                arrHBItems.Clear();
            }
            else
            {
                arrHBItems = new ArrayList();
            }

            if (arrROItems != null)
            {
                arrROItems.Clear();
            }
            else
            {
                arrROItems = new List<HBItem>();
            }

            // The image list is reset first, so thumbnails added during this scan start right
            // after the default icon at index 0.
            ResetImageLists();
            pgbLoading.Value = 0;
            pgbLoading.Enabled = true;
            pgbLoading.Visible = true;
            // Repaints now, so the loading bar appears before the long scan blocks the UI thread.
            this.Refresh();
            bReadOnlyFoundDuringLoad = false;
            foreach (HBCategory hbc in arrCategories)
            {
                if (hbc.DisplayName != "{All Items}")
                {
                    if (!AddHBItems("ISO", hbc))
                    {
                        arrHBItems.Clear();
                        break;
                    }
                    if (!AddHBItems("GAME", hbc))
                    {
                        arrHBItems.Clear();
                        break;
                    }
                    if (!AddHBItems("GAME150", hbc))
                    {
                        arrHBItems.Clear();
                        break;
                    }
                    if (!AddHBItems(myIniFile.Game5xx.ToUpper(), hbc))
                    {
                        arrHBItems.Clear();
                        break;
                    }
                }
            }
            // ArrayList.Sort orders the items by HBItem's own comparison. In browser mode that
            // order is then reversed. Note that SaveList_TargetBrowser stamps increasing times
            // along the list, while SaveList stamps decreasing ones.
            arrHBItems.Sort();
            if (chkTargetBrowser.Checked)
            {
                arrHBItems.Reverse();
            }
            pgbLoading.Visible = false;
            pgbLoading.Enabled = false;
            // One progress step per item during a save.
            pgbSaving.Maximum = arrHBItems.Count;
        }

        private void PopulateGrid()
        {
            // Refills the list view from arrHBItems in array order, keeping the selected
            // category's items, or all items for {All Items}. The category (4), source (5) and
            // filename (1) cells are later used to find an item's array index, so they must stay
            // at those positions.
            lvISO.Items.Clear();

            if (arrHBItems != null)
            {
                foreach (HBItem hbi in arrHBItems)
                {
                    if (cboCategories.SelectedItem.ToString() == hbi.Category.DisplayName || cboCategories.SelectedItem.ToString() == "{All Items}")
                    {
                        // The length counts the category folder and a separator when the item is
                        // categorised. For example, "CAT_RPG" (7) and "game.iso" (8) give 7 + 1 +
                        // 8 = 16 chars; with WarningLength 15, the last column shows X.
                        int iCatLength = hbi.Category.DisplayName == "{Uncategorised}" ? 0 : hbi.Category.FullName.Length + 1;
                        string[] row1 = {
                            hbi.Title,
                            hbi.Name,
                            hbi.FileSizeMb + " mb",
                            hbi.Date.ToShortDateString() + " " + hbi.Date.ToLongTimeString(),
                            hbi.Category.DisplayName,
                            hbi.Location,
                            (iCatLength+hbi.Name.Length)+" chars",
                            (iCatLength+hbi.Name.Length) > myIniFile.WarningLength ? "X" : ""
                        };
                        // The row's image is the thumbnail index stored while loading, or 0 for
                        // the default icon.
                        lvISO.Items.Add(new ListViewItem(row1, hbi.ThumbIndex));
                    }
                }
            }
            toolStripStatusLabel1.Text = lvISO.Items.Count + " items.";
            SetGridHeaders();
        }

        private void SetGridHeaders()
        {
            // Restores the plain header texts, then tags the sorted column with " [>]" for
            // ascending or " [<]" for descending. Nothing is tagged while currentSortColumn is -1.
            lvISO.Columns[0].Text = "Title";
            lvISO.Columns[1].Text = "Filename";
            lvISO.Columns[2].Text = "Size";
            lvISO.Columns[3].Text = "(Relevant) Date";
            lvISO.Columns[4].Text = "Category";
            lvISO.Columns[5].Text = "Source";
            lvISO.Columns[6].Text = "Length";
            lvISO.Columns[7].Text = "!";

            if (currentSortColumn > -1 && currentSortColumn < lvISO.Columns.Count)
            {
                if (currentSortOrder == mySortOrder.Ascending)
                {
                    lvISO.Columns[currentSortColumn].Text += " [>]";
                }
                else
                {
                    lvISO.Columns[currentSortColumn].Text += " [<]";
                }
            }
        }

        private void ReSelectRow(int gridRowToSelect)
        {
            if (gridRowToSelect >= 0 && gridRowToSelect <= lvISO.Items.Count)
            {
                // Focuses the list and selects the given row, so the user keeps their place after
                // the grid has been rebuilt.
                lvISO.Select();
                lvISO.Items[gridRowToSelect].Selected = true;
            }
        }

        /// <summary>
        /// Moves the selected item into a chosen category folder within the same location. It
        /// returns false without changes when nothing is chosen, the category is unchanged or the
        /// target name is taken. It returns true when the disk changed and a reload is needed. For
        /// a split item, both the '%' folder and its companion are moved.
        /// </summary>
        private bool ChangeCategory(int gridIndex)
        {
            //get hbItem
            int iHbItemIndex = -1;
            string sNewName = "";

            ListViewItem lviSelectedItem;
            lviSelectedItem = lvISO.Items[gridIndex];
            // The grid row is mapped back to arrHBItems through its source, category and filename
            // cells. No match means nothing is done.
            iHbItemIndex = GetIndexOfHBItemFromArray(lviSelectedItem.SubItems[5].Text, lviSelectedItem.SubItems[4].Text, lviSelectedItem.SubItems[1].Text);
            if (iHbItemIndex < 0)
            {
                return false;
            }

            //get new category
            sChosenCategory = "";
            Form_CategoryTool fCategory = new Form_CategoryTool();
            fCategory.Text = "Choose A Category...";
            fCategory.StartPosition = FormStartPosition.CenterParent;
            fCategory.ShowDialog(this);
            if (sChosenCategory == "")
            {
                return false;
            }
            // Choosing the item's current category is a no-op.
            if (sChosenCategory == ((HBItem)(arrHBItems[iHbItemIndex])).Category.DisplayName)
            {
                return false;
            }

            //Barf if this already exists in the new location? (sloc,sCat,sName)
            string sTmpMsg;
            // First check, against the loaded items: an item with the same name already in the
            // target category and location.
            if (this.HBItemExists(((HBItem)(arrHBItems[iHbItemIndex])).Location, sChosenCategory, ((HBItem)(arrHBItems[iHbItemIndex])).Name))
            {
                sTmpMsg = "Unable to move item \"" + ((HBItem)(arrHBItems[iHbItemIndex])).Name + "\"\nto category \"" + sChosenCategory + "\" as it already exists\nin that category in the \"" + ((HBItem)(arrHBItems[iHbItemIndex])).Location + "\" folder.";
                MessageBox.Show(sTmpMsg, "Problem Changing Category", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //Barf if this already exists in the new location? (sloc,sCat,sName without the final '%' if it's a CB item)
            if (((HBItem)(arrHBItems[iHbItemIndex])).HBType == myHBType.SPLIT_EBOOT)
            {
                // A split item's companion, the name without '%', must also be free in the target
                // category.
                sNewName = ((HBItem)(arrHBItems[iHbItemIndex])).Name;
                sNewName = sNewName.Substring(0, sNewName.Length - 1);
                if (this.HBItemExists(((HBItem)(arrHBItems[iHbItemIndex])).Location, sChosenCategory, sNewName))
                {
                    sTmpMsg = "Unable to move item \"" + ((HBItem)(arrHBItems[iHbItemIndex])).Name + "\"\nto category \"" + sChosenCategory + "\" as \"" + sNewName + "\" already exists\nin that category in the \"" + ((HBItem)(arrHBItems[iHbItemIndex])).Location + "\" folder\nand this is a \"" + ((HBItem)(arrHBItems[iHbItemIndex])).HBType.ToString() + "\" item.";
                    MessageBox.Show(sTmpMsg, "Problem Changing Category", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            //move item
            string sPath = GenerateSearchPath(((HBItem)(arrHBItems[iHbItemIndex])).Location);
            string sPathDirTo = sPath;
            // {Uncategorised} means the location root; any other choice is a CAT_ folder, created
            // when missing. Example: "J:\PSP\GAME" and "RPG" give "J:\PSP\GAME\CAT_RPG".
            if (sChosenCategory != "{Uncategorised}")
            {
                sPathDirTo = sPathDirTo + "\\CAT_" + sChosenCategory;
                if (!Directory.Exists(sPathDirTo))
                {
                    Directory.CreateDirectory(sPathDirTo);
                }
            }

            string sPathFrom;
            string sPathTo;
            switch (((HBItem)(arrHBItems[iHbItemIndex])).Location)
            {
                case "ISO":
                    // For images, Path is the containing folder, so the file's own path adds the
                    // name. Compressed images are in the ISO location too and take this branch.
                    sPathFrom = ((HBItem)(arrHBItems[iHbItemIndex])).Path + "\\" + ((HBItem)(arrHBItems[iHbItemIndex])).Name;
                    sPathTo = sPathDirTo + "\\" + ((HBItem)(arrHBItems[iHbItemIndex])).Name;

                    // The disk is checked as well, since a file can exist there without having
                    // been loaded.
                    if (File.Exists(sPathTo))
                    {
                        sTmpMsg = "Unable to move item \"" + ((HBItem)(arrHBItems[iHbItemIndex])).Name + "\"\nto category \"" + sChosenCategory + "\" as it already exists\nin that category in the \"" + ((HBItem)(arrHBItems[iHbItemIndex])).Location + "\" folder.";
                        MessageBox.Show(sTmpMsg, "Problem Changing Category", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    File.Move(sPathFrom, sPathTo);
                    break;
                default:
                    if (((HBItem)(arrHBItems[iHbItemIndex])).HBType == myHBType.SPLIT_EBOOT)
                    {
                        //need to move both item and item-without-trailing-'%'-sign
                        string temp = ((HBItem)(arrHBItems[iHbItemIndex])).Path;
                        string sPerc2 = sPathDirTo + "\\" + ((HBItem)(arrHBItems[iHbItemIndex])).Name;
                        // Dropping the last character of both paths gives the companion folder, so
                        // "...\Foo%" becomes "...\Foo".
                        string temp2 = temp.Substring(0, temp.Length - 1);
                        string sPerc3 = sPerc2.Substring(0, sPerc2.Length - 1);

                        if (Directory.Exists(sPerc2))
                        {
                            sTmpMsg = "Unable to move item \"" + ((HBItem)(arrHBItems[iHbItemIndex])).Name + "\"\nto category \"" + sChosenCategory + "\" as it already exists\nin that category in the \"" + ((HBItem)(arrHBItems[iHbItemIndex])).Location + "\" folder.";
                            MessageBox.Show(sTmpMsg, "Problem Changing Category", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                        if (Directory.Exists(sPerc3))
                        {
                            sTmpMsg = "Unable to move item \"" + ((HBItem)(arrHBItems[iHbItemIndex])).Name + "\"\nto category \"" + sChosenCategory + "\" as \"" + sNewName + "\" already exists\nin that category in the \"" + ((HBItem)(arrHBItems[iHbItemIndex])).Location + "\" folder\nand this is a \"" + ((HBItem)(arrHBItems[iHbItemIndex])).HBType.ToString() + "\" item.";
                            MessageBox.Show(sTmpMsg, "Problem Changing Category", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        // The '%' folder is moved first, then its companion. Both targets were
                        // checked as free just above.
                        Directory.Move(temp, sPerc2);
                        Directory.Move(temp2, sPerc3);
                    }
                    else
                    {
                        //simple dir move
                        string temp = ((HBItem)(arrHBItems[iHbItemIndex])).Path;
                        string sPerc2 = sPathDirTo + "\\" + ((HBItem)(arrHBItems[iHbItemIndex])).Name;

                        if (Directory.Exists(sPerc2))
                        {
                            sTmpMsg = "Unable to move item \"" + ((HBItem)(arrHBItems[iHbItemIndex])).Name + "\"\nto category \"" + sChosenCategory + "\" as it already exists\nin that category in the \"" + ((HBItem)(arrHBItems[iHbItemIndex])).Location + "\" folder.";
                            MessageBox.Show(sTmpMsg, "Problem Changing Category", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                        // An ordinary homebrew folder moves as a single directory.
                        Directory.Move(temp, sPerc2);
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Renames the selected item through a dialog. An image's extension and a split item's
        /// trailing '%' are hidden while editing and added back afterwards, so the user edits only
        /// the base name. Returns true when the disk changed.
        /// </summary>
        private bool ChangeFilename(int gridIndex)
        {
            //get hbItem
            int iHbItemIndex = -1;

            ListViewItem lviSelectedItem;
            lviSelectedItem = lvISO.Items[gridIndex];
            iHbItemIndex = GetIndexOfHBItemFromArray(lviSelectedItem.SubItems[5].Text, lviSelectedItem.SubItems[4].Text, lviSelectedItem.SubItems[1].Text);
            if (iHbItemIndex < 0)
            {
                return false;
            }

            //get new filename
            string sFilename = ((HBItem)(arrHBItems[iHbItemIndex])).Name;
            //if ISO cut that out
            if (((HBItem)(arrHBItems[iHbItemIndex])).Location.ToUpper() == "ISO")
            {
                // Images end in ".iso" or ".cso", both four characters long.
                sFilename = sFilename.Substring(0, sFilename.Length - 4);
            }
            //if CB cut that out
            if (((HBItem)(arrHBItems[iHbItemIndex])).HBType == myHBType.SPLIT_EBOOT)
            {
                sFilename = sFilename.Substring(0, sFilename.Length - 1);
            }

            sChosenFilename = sFilename;
            Form_ChangeFilename fFilename = new Form_ChangeFilename();
            fFilename.Text = "Choose A Filename...";
            fFilename.StartPosition = FormStartPosition.CenterParent;
            fFilename.ShowDialog(this);
            // An empty result counts as cancelled, and an unchanged one needs no rename.
            if (sChosenFilename == "")
            {
                return false;
            }
            if (sChosenFilename == sFilename)
            {
                return false;
            }


            //work out details
            string sPath = "";
            string sPath2 = "";
            string sPath3 = "";
            string sPath4 = "";
            switch (((HBItem)(arrHBItems[iHbItemIndex])).Location.ToUpper())
            {
                case "ISO":
                    // The original extension is kept, chosen from the item type.
                    string sExt = ".iso";
                    if (((HBItem)(arrHBItems[iHbItemIndex])).HBType == myHBType.CSO)
                    {
                        sExt = ".cso";
                    }
                    sPath = ((HBItem)(arrHBItems[iHbItemIndex])).Path + "\\" + sFilename + sExt;
                    sPath3 = ((HBItem)(arrHBItems[iHbItemIndex])).Path + "\\" + sChosenFilename + sExt;

                    break;
                default:
                    // Replaces the name at the end of the folder path. Example: Path
                    // "J:\PSP\GAME\Foo%", Name "Foo%", new name "Bar" gives "J:\PSP\GAME\Bar%" for
                    // the item and "J:\PSP\GAME\Bar" for the companion, which is renamed from
                    // "J:\PSP\GAME\Foo".
                    sPath = ((HBItem)(arrHBItems[iHbItemIndex])).Path;
                    int iFilenameLength = ((HBItem)(arrHBItems[iHbItemIndex])).Name.Length;
                    int iPathLength = ((HBItem)(arrHBItems[iHbItemIndex])).Path.Length;
                    sPath3 = ((HBItem)(arrHBItems[iHbItemIndex])).Path.Substring(0, iPathLength - iFilenameLength);
                    sPath3 += sChosenFilename;
                    if (((HBItem)(arrHBItems[iHbItemIndex])).HBType == myHBType.SPLIT_EBOOT)
                    {
                        sPath2 = sPath.Substring(0, sPath.Length - 1);
                        sPath4 = sPath3;
                        sPath3 = sPath3 + '%';
                    }
                    break;
            }

            //check for filename in use
            string sTmpMsg;
            // Both new names are checked before anything is renamed, so a name clash does not
            // leave a split pair half renamed.
            switch (((HBItem)(arrHBItems[iHbItemIndex])).Location.ToUpper())
            {
                case "ISO":
                    if (File.Exists(sPath3))
                    {
                        sTmpMsg = "Unable to rename \"" + sFilename + "\"\nto \"" + sChosenFilename + "\" as that name is in use.";
                        MessageBox.Show(sTmpMsg, "Problem Changing Filename", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    // Renaming an image is a move within the same folder.
                    File.Move(sPath, sPath3);
                    break;
                default:
                    if (Directory.Exists(sPath3))
                    {
                        sTmpMsg = "Unable to rename \"" + sFilename + "\"\nto \"" + sChosenFilename + "\" as that name is in use.";
                        MessageBox.Show(sTmpMsg, "Problem Changing Filename", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    if (((HBItem)(arrHBItems[iHbItemIndex])).HBType == myHBType.SPLIT_EBOOT)
                    {
                        if (Directory.Exists(sPath4))
                        {
                            sTmpMsg = "Unable to rename \"" + sFilename + "\"\nto \"" + sChosenFilename + "\" as that name is in use.";
                            MessageBox.Show(sTmpMsg, "Problem Changing Filename", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    // The item folder is renamed first, then the split item's companion.
                    Directory.Move(sPath, sPath3);
                    if (((HBItem)(arrHBItems[iHbItemIndex])).HBType == myHBType.SPLIT_EBOOT)
                    {
                        Directory.Move(sPath2, sPath4);
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Shortens the selected item's name so that category folder, separator and name fit within
        /// WarningLength. It keeps the start of the name and adds "[...]". Returns false when the
        /// name already fits or too little room is left.
        /// </summary>
        private bool ReduceFilename(int gridIndex)
        {
            //get hbItem
            int iHbItemIndex = -1;

            ListViewItem lviSelectedItem;
            lviSelectedItem = lvISO.Items[gridIndex];
            iHbItemIndex = GetIndexOfHBItemFromArray(lviSelectedItem.SubItems[5].Text, lviSelectedItem.SubItems[4].Text, lviSelectedItem.SubItems[1].Text);
            if (iHbItemIndex < 0)
            {
                return false;
            }

            //get new filename
            string sFilename = ((HBItem)(arrHBItems[iHbItemIndex])).Name;
            string sCat = ((HBItem)(arrHBItems[iHbItemIndex])).Category.FullName;
            // Uses the same length rule as the grid's Length column: the category folder length
            // plus one, or 0 for {Uncategorised}.
            int iBaseLength = ((HBItem)(arrHBItems[iHbItemIndex])).Category.DisplayName == "{Uncategorised}" ? 0 : sCat.Length + 1;


            //check if filename is already shorter than limit, barf if it is...
            if (iBaseLength + sFilename.Length <= myIniFile.WarningLength)
            {
                // A name that already fits is left alone. A name that does not fit is longer than
                // the room computed below, so the Substring calls have enough characters.
                return false;
            }

            //calculate new ideal length
            int iLength = myIniFile.WarningLength;
            if (((HBItem)(arrHBItems[iHbItemIndex])).Category.DisplayName != "{Uncategorised}")
            {
                iLength = myIniFile.WarningLength - sCat.Length - 1;
            }


            //allow for extensions etc
            if (((HBItem)(arrHBItems[iHbItemIndex])).Location.ToUpper() == "ISO")
            {
                string sExt = ".iso";
                if (((HBItem)(arrHBItems[iHbItemIndex])).HBType == myHBType.CSO)
                {
                    sExt = ".cso";
                }
                // The 9 covers [...] plus a 4-character extension, 6 covers [...] plus the %, and
                // 5 covers [...] alone. A category name too long to leave that room keeps the
                // name as it is.
                if (iLength < 9) { return false; }
                // With 30 characters of room, an image keeps its first 21 characters, then "[...]"
                // and the extension: 21 + 5 + 4 = 30.
                sChosenFilename = sFilename.Substring(0, iLength - 9) + "[...]" + sExt;
            }
            else if (((HBItem)(arrHBItems[iHbItemIndex])).HBType == myHBType.SPLIT_EBOOT)
            {
                if (iLength < 6) { return false; }
                // The '%' is appended when the folder path is built below, so with the same room a
                // split item gets 24 + 5 + 1 = 30.
                sChosenFilename = sFilename.Substring(0, iLength - 6) + "[...]";
            }
            else
            {
                if (iLength < 5) { return false; }
                // An ordinary folder gets 25 + 5 = 30 characters.
                sChosenFilename = sFilename.Substring(0, iLength - 5) + "[...]";

            }


            if (sChosenFilename == "")
            {
                return false;
            }
            if (sChosenFilename == sFilename)
            {
                return false;
            }


            //work out details
            string sPath = "";
            string sPath2 = "";
            string sPath3 = "";
            string sPath4 = "";
            // Same path rules as ChangeFilename. The GAME and GAME150 labels share the default
            // branch with every other non-ISO location.
            switch (((HBItem)(arrHBItems[iHbItemIndex])).Location.ToUpper())
            {
                case "GAME":
                case "GAME150":
                default:
                    sPath = ((HBItem)(arrHBItems[iHbItemIndex])).Path;
                    int iFilenameLength = ((HBItem)(arrHBItems[iHbItemIndex])).Name.Length;
                    int iPathLength = ((HBItem)(arrHBItems[iHbItemIndex])).Path.Length;
                    sPath3 = ((HBItem)(arrHBItems[iHbItemIndex])).Path.Substring(0, iPathLength - iFilenameLength);
                    sPath3 += sChosenFilename;

                    if (((HBItem)(arrHBItems[iHbItemIndex])).HBType == myHBType.SPLIT_EBOOT)
                    {
                        sPath2 = sPath.Substring(0, sPath.Length - 1);
                        sPath4 = sPath3;
                        sPath3 = sPath3 + '%';
                    }
                    break;
                case "ISO":
                    // Here both names still carry the extension, so Path plus name is a full file
                    // path.
                    sPath = ((HBItem)(arrHBItems[iHbItemIndex])).Path + "\\" + sFilename;
                    sPath3 = ((HBItem)(arrHBItems[iHbItemIndex])).Path + "\\" + sChosenFilename;

                    break;
            }

            //check for filename in use
            string sTmpMsg;
            // The new names are checked before any rename, so a split pair is never left half
            // renamed.
            switch (((HBItem)(arrHBItems[iHbItemIndex])).Location.ToUpper())
            {
                case "GAME":
                case "GAME150":
                default:
                    if (Directory.Exists(sPath3))
                    {
                        sTmpMsg = "Unable to rename \"" + sFilename + "\"\nto \"" + sChosenFilename + "\" as that name is in use.";
                        MessageBox.Show(sTmpMsg, "Problem Changing Filename", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    if (((HBItem)(arrHBItems[iHbItemIndex])).HBType == myHBType.SPLIT_EBOOT)
                    {
                        if (Directory.Exists(sPath4))
                        {
                            sTmpMsg = "Unable to rename \"" + sFilename + "\"\nto \"" + sChosenFilename + "\" as that name is in use.";
                            MessageBox.Show(sTmpMsg, "Problem Changing Filename", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    Directory.Move(sPath, sPath3);
                    if (((HBItem)(arrHBItems[iHbItemIndex])).HBType == myHBType.SPLIT_EBOOT)
                    {
                        Directory.Move(sPath2, sPath4);
                    }
                    break;
                case "ISO":
                    if (File.Exists(sPath3))
                    {
                        sTmpMsg = "Unable to rename \"" + sFilename + "\"\nto \"" + sChosenFilename + "\" as that name is in use.";
                        MessageBox.Show(sTmpMsg, "Problem Changing Filename", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    File.Move(sPath, sPath3);
                    break;

            }

            return true;
        }

        /// <summary>
        /// Swaps the selected grid row with its neighbour above or below by moving the item inside
        /// arrHBItems. The caller checks that the neighbour exists. Returns the row's new grid
        /// index, or -1 when either row is not found in the array.
        /// </summary>
        private int MoveItem(myDirection mdDir)
        {
            int srcListViewIndex = lvISO.SelectedIndices[0];
            int tgtListViewIndex;

            if (mdDir == myDirection.Up)
            {
                tgtListViewIndex = lvISO.SelectedIndices[0] - 1;
            }
            else
            {
                tgtListViewIndex = lvISO.SelectedIndices[0] + 1;
            }

            int srcArrIndex = -1;
            int tgtArrIndex = -1;

            ListViewItem lvSrc = lvISO.Items[srcListViewIndex];
            // Grid rows map to array positions through their source, category and filename cells.
            srcArrIndex = GetIndexOfHBItemFromArray(lvSrc.SubItems[5].Text, lvSrc.SubItems[4].Text, lvSrc.SubItems[1].Text);
            if (srcArrIndex < 0)
            {
                return -1;
            }

            ListViewItem lvTgt = lvISO.Items[tgtListViewIndex];
            tgtArrIndex = GetIndexOfHBItemFromArray(lvTgt.SubItems[5].Text, lvTgt.SubItems[4].Text, lvTgt.SubItems[1].Text);
            if (tgtArrIndex < 0)
            {
                return -1;
            }

            // Removing the item first shifts later entries left. Inserting at the target's old
            // index therefore places it before the target when moving up and after it when moving
            // down. Example: source 3, target 4; after removal the target is at 3, and the item
            // goes to 4. In a filtered view, items of other categories between the two also end up
            // on the other side of the moved item.
            HBItem temp = (HBItem)arrHBItems[srcArrIndex];
            arrHBItems.RemoveAt(srcArrIndex);
            arrHBItems.Insert(tgtArrIndex, temp);

            return tgtListViewIndex;
        }

        /// <summary>
        /// Drag-and-drop counterpart. Moves one grid row's item to another row's array position
        /// with the same remove-then-insert rule and returns the target row.
        /// </summary>
        private int MoveItem(int gridIndexFrom, int gridIndexTo)
        {
            int srcArrIndex = -1;
            int tgtArrIndex = -1;

            ListViewItem lvSrc = lvISO.Items[gridIndexFrom];
            srcArrIndex = GetIndexOfHBItemFromArray(lvSrc.SubItems[5].Text, lvSrc.SubItems[4].Text, lvSrc.SubItems[1].Text);
            if (srcArrIndex < 0)
            {
                return -1;
            }

            ListViewItem lvTgt = lvISO.Items[gridIndexTo];
            tgtArrIndex = GetIndexOfHBItemFromArray(lvTgt.SubItems[5].Text, lvTgt.SubItems[4].Text, lvTgt.SubItems[1].Text);
            if (tgtArrIndex < 0)
            {
                return -1;
            }

            HBItem temp = (HBItem)arrHBItems[srcArrIndex];
            arrHBItems.RemoveAt(srcArrIndex);
            arrHBItems.Insert(tgtArrIndex, temp);

            return gridIndexTo;
        }

        private int GetIndexOfHBItemFromArray(string sLoc, string sCat, string sName)
        {
            // Returns the arrHBItems index of the item with the given source, category and name,
            // or -1 when none matches or nothing is loaded. The key is built the same way as in
            // HBItemExists.
            if (arrHBItems == null) { return -1; }
            string sUID;
            int iRetVal;
            sUID = sLoc + "£!" + sCat + "£!" + sName;
            sUID = sUID.ToUpper();
            foreach (HBItem hbi in arrHBItems)
            {
                if (hbi.UniqueID == sUID)
                {
                    // IndexOf gives the position of the item just matched.
                    iRetVal = arrHBItems.IndexOf(hbi);
                    return iRetVal;
                }
            }
            return -1;
        }

        private void SetReadOnlyStatus(string sFilePath, bool bStatus)
        {
            // Sets or clears the read-only attribute of a single file.
            System.IO.FileInfo f = new System.IO.FileInfo(sFilePath);
            f.IsReadOnly = bStatus;
        }

        /// <summary>
        /// Context-menu save. Walks arrHBItems in order and gives each item a time 60 seconds
        /// before the previous item's, so list order becomes descending timestamps. Images get a
        /// new creation time, folders a new write time, and a split item's companion a time one
        /// month earlier still. Each old time is logged for rollback.
        /// </summary>
        private void SaveList()
        {
            if (arrHBItems != null)
            {
                // Asked once for the whole save; declining cancels before anything changes.
                if (bReadOnlyFoundDuringLoad)
                {
                    String sMsgRO = "Read-Only items will need to be updated.\nIs it OK to update these?";
                    DialogResult drRO = MessageBox.Show(sMsgRO, "Update ReadOnly Files?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (drRO != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // The log covers only this save, so it starts empty.
                if (arrItemUpdates != null)
                {
                    arrItemUpdates.Clear();
                }
                else
                {
                    arrItemUpdates = new ArrayList();
                }
                pgbSaving.Value = 0;
                pgbSaving.Enabled = true;
                pgbSaving.Visible = true;

                DateTime dtBase = DateTime.Now;
                String sMsg;
                DialogResult dr;
                DateTime dtOrigDateTime;
                string sPath;

                foreach (HBItem hbi in arrHBItems)
                {
                    // Example: a save started at 12:00:00 gives the first item 11:59:00, the
                    // second 11:58:00, and so on.
                    dtBase = dtBase.AddSeconds(-60);
                    if (hbi.Location.ToUpper() == "ISO")
                    {
                        sPath = hbi.Path + "\\" + hbi.Name;
                        // The old time is read before the change so rollback can restore it.
                        dtOrigDateTime = File.GetCreationTime(sPath);
                        try
                        {
                            bool bAllOk = false;
                            // Retry loop. An IOException asks whether to try again; Yes loops, and
                            // any other answer rethrows to the outer catch. That catch offers to
                            // roll back what was already changed and then ends the save.
                            while (!bAllOk)
                            {
                                try
                                {
                                    // A read-only file is unlocked, stamped and locked again, so
                                    // its attribute is the same afterwards.
                                    if (hbi.IsReadOnly)
                                    {
                                        this.SetReadOnlyStatus(sPath, false);
                                        File.SetCreationTime(sPath, dtBase);
                                        this.SetReadOnlyStatus(sPath, true);
                                    }
                                    else
                                    {
                                        File.SetCreationTime(sPath, dtBase);
                                    }
                                    bAllOk = true;
                                    break;
                                }
                                catch (IOException exIo1)
                                {
                                    sMsg = "Unable to update file " + sPath + ".\n(Exception: " + exIo1.GetType().FullName + ")\n\nThe most likely reason is it is open in another application.\n\nTry Again?\n(Don't forget to close the file first...)";
                                    dr = MessageBox.Show(sMsg, "Problem Updating", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                    if (dr != DialogResult.Yes)
                                    {
                                        throw;
                                    }
                                }
                            }
                            // Logged with the flags RollbackItems checks, so the creation time is
                            // what gets restored.
                            arrItemUpdates.Add(new ItemUpdate(sPath, dtOrigDateTime, true, false, hbi.IsReadOnly));
                            pgbSaving.Value = Math.Min(pgbSaving.Value + 1, pgbSaving.Maximum);
                        }
                        catch (IOException exIo)
                        {
                            sMsg = "Unable to update file " + sPath + ".\n(Exception: " + exIo.GetType().FullName + ")\n\nThe most likely reason is it is open in another application.\n\nDo you wish to attempt to rollback changes?\n(Or \"Cancel\" and resave manually)";
                            dr = MessageBox.Show(sMsg, "Problem Updating", MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            if (dr == DialogResult.OK)
                            {
                                RollbackItems();
                            }
                            pgbSaving.Visible = false;
                            pgbSaving.Enabled = false;
                            return;
                        }
                    }
                    else
                    {
                        // For homebrew, Path is the folder, and the folder's last write time is
                        // what is stamped.
                        sPath = hbi.Path;
                        dtOrigDateTime = Directory.GetLastWriteTime(sPath);
                        try
                        {
                            bool bAllOk = false;
                            while (!bAllOk)
                            {
                                try
                                {
                                    Directory.SetLastWriteTime(sPath, dtBase);
                                    bAllOk = true;
                                    break;
                                }
                                catch (IOException exIo1)
                                {
                                    sMsg = "Unable to update folder " + sPath + ".\n(Exception: " + exIo1.GetType().FullName + ")\n\nThe most likely reason is it is open in Explorer.\n\nTry Again?\n(Don't forget to close the folder first...)";
                                    dr = MessageBox.Show(sMsg, "Problem Updating", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                    if (dr != DialogResult.Yes)
                                    {
                                        throw;
                                    }
                                }
                            }
                            arrItemUpdates.Add(new ItemUpdate(sPath, dtOrigDateTime, false, true, hbi.IsReadOnly));
                            pgbSaving.Value = Math.Min(pgbSaving.Value + 1, pgbSaving.Maximum);
                        }
                        catch (IOException exIo)
                        {
                            sMsg = "Unable to update folder " + sPath + ".\n(Exception: " + exIo.GetType().FullName + ")\n\nThe most likely reason is it is open in Explorer.\n\nDo you wish to attempt to rollback changes?\n(Or \"Cancel\" and resave manually)";
                            dr = MessageBox.Show(sMsg, "Problem Updating", MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            if (dr == DialogResult.OK)
                            {
                                RollbackItems();
                            }
                            pgbSaving.Visible = false;
                            pgbSaving.Enabled = false;
                            return;
                        }
                        // The companion folder of a split item (Path without its final '%') is
                        // stamped one month before the item's own time. It is logged for rollback
                        // but does not advance the progress bar.
                        if (hbi.HBType == myHBType.SPLIT_EBOOT)
                        {
                            sPath = hbi.Path;
                            sPath = sPath.Substring(0, sPath.Length - 1);
                            dtOrigDateTime = Directory.GetLastWriteTime(sPath);
                            DateTime dt2 = dtBase.AddMonths(-1);
                            try
                            {
                                bool bAllOk = false;
                                while (!bAllOk)
                                {
                                    try
                                    {
                                        Directory.SetLastWriteTime(sPath, dt2);
                                        bAllOk = true;
                                        break;
                                    }
                                    catch (IOException exIo1)
                                    {
                                        sMsg = "Unable to update folder " + sPath + ".\n(Exception: " + exIo1.GetType().FullName + ")\n\nThe most likely reason is it is open in Explorer.\n\nTry Again?\n(Don't forget to close the folder first...)";
                                        dr = MessageBox.Show(sMsg, "Problem Updating", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                        if (dr != DialogResult.Yes)
                                        {
                                            throw;
                                        }
                                    }
                                }
                                arrItemUpdates.Add(new ItemUpdate(sPath, dtOrigDateTime, false, true, hbi.IsReadOnly));
                            }
                            catch (IOException exIo)
                            {
                                sMsg = "Unable to update folder " + sPath + ".\n(Exception: " + exIo.GetType().FullName + ")\n\nThe most likely reason is it is open in Explorer.\n\nDo you wish to attempt to rollback changes?\n(Or \"Cancel\" and resave manually)";
                                dr = MessageBox.Show(sMsg, "Problem Updating", MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                if (dr == DialogResult.OK)
                                {
                                    RollbackItems();
                                }
                                pgbSaving.Visible = false;
                                pgbSaving.Enabled = false;
                                return;
                            }
                        }
                    }
                }
                pgbSaving.Visible = false;
                pgbSaving.Enabled = false;
            }
        }

        /// <summary>
        /// Content-browser save. Each successive item gets a time 60 seconds after the previous
        /// one's, so list order becomes ascending timestamps. Images get a new creation time.
        /// Folder items get a new write time on their eboot.pbp instead of on the folder, and items
        /// without an eboot are skipped. Retries and rollback work as in SaveList.
        /// </summary>
        private void SaveList_TargetBrowser()
        {
            if (arrHBItems != null)
            {
                if (bReadOnlyFoundDuringLoad)
                {
                    String sMsgRO = "Read-Only items will need to be updated.\nIs it OK to update these?";
                    DialogResult drRO = MessageBox.Show(sMsgRO, "Update ReadOnly Files?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (drRO != DialogResult.Yes)
                    {
                        return;
                    }
                }

                if (arrItemUpdates != null)
                {
                    arrItemUpdates.Clear();
                }
                else
                {
                    arrItemUpdates = new ArrayList();
                }
                pgbSaving.Value = 0;
                pgbSaving.Enabled = true;
                pgbSaving.Visible = true;

                DateTime dtBase = DateTime.Now;
                String sMsg;
                DialogResult dr;
                DateTime dtOrigDateTime;
                string sPath;

                foreach (HBItem hbi in arrHBItems)
                {
                    // Example: a save started at 12:00:00 gives the first item 12:01:00, the
                    // second 12:02:00, and so on.
                    dtBase = dtBase.AddSeconds(60);
                    if (hbi.Location.ToUpper() == "ISO")
                    {
                        sPath = hbi.Path + "\\" + hbi.Name;
                        dtOrigDateTime = File.GetCreationTime(sPath);
                        try
                        {
                            bool bAllOk = false;
                            while (!bAllOk)
                            {
                                try
                                {
                                    if (hbi.IsReadOnly)
                                    {
                                        this.SetReadOnlyStatus(sPath, false);
                                        File.SetCreationTime(sPath, dtBase);
                                        this.SetReadOnlyStatus(sPath, true);
                                    }
                                    else
                                    {
                                        File.SetCreationTime(sPath, dtBase);
                                    }
                                    bAllOk = true;
                                    break;
                                }
                                catch (IOException exIo1)
                                {
                                    sMsg = "Unable to update file " + sPath + ".\n(Exception: " + exIo1.GetType().FullName + ")\n\nThe most likely reason is it is open in another application.\n\nTry Again?\n(Don't forget to close the file first...)";
                                    dr = MessageBox.Show(sMsg, "Problem Updating", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                    if (dr != DialogResult.Yes)
                                    {
                                        throw;
                                    }
                                }
                            }
                            arrItemUpdates.Add(new ItemUpdate(sPath, dtOrigDateTime, true, false, hbi.IsReadOnly));
                            pgbSaving.Value = Math.Min(pgbSaving.Value + 1, pgbSaving.Maximum);
                        }
                        catch (IOException exIo)
                        {
                            sMsg = "Unable to update file " + sPath + ".\n(Exception: " + exIo.GetType().FullName + ")\n\nThe most likely reason is it is open in another application.\n\nDo you wish to attempt to rollback changes?\n(Or \"Cancel\" and resave manually)";
                            dr = MessageBox.Show(sMsg, "Problem Updating", MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            if (dr == DialogResult.OK)
                            {
                                RollbackItems();
                            }
                            pgbSaving.Visible = false;
                            pgbSaving.Enabled = false;
                            return;
                        }
                    }
                    else
                    {
                        // Only items whose eboot was found during loading have a file to stamp;
                        // NotFound items are left alone.
                        if (hbi.EbootFound == myEbootFound.Found)
                        {
                            sPath = hbi.Path + "\\eboot.pbp";
                            dtOrigDateTime = File.GetLastWriteTime(sPath);
                            try
                            {
                                bool bAllOk = false;
                                while (!bAllOk)
                                {
                                    try
                                    {
                                        if (hbi.IsReadOnly)
                                        {
                                            this.SetReadOnlyStatus(sPath, false);
                                            File.SetLastWriteTime(sPath, dtBase);
                                            this.SetReadOnlyStatus(sPath, true);
                                        }
                                        else
                                        {
                                            File.SetLastWriteTime(sPath, dtBase);
                                        }
                                        bAllOk = true;
                                        break;
                                    }
                                    catch (IOException exIo1)
                                    {
                                        sMsg = "Unable to update file " + sPath + ".\n(Exception: " + exIo1.GetType().FullName + ")\n\nThe most likely reason is it is open in another application.\n\nTry Again?\n(Don't forget to close the file first...)";
                                        dr = MessageBox.Show(sMsg, "Problem Updating", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                        if (dr != DialogResult.Yes)
                                        {
                                            throw;
                                        }
                                    }
                                }
                                // Logged as a file whose write time changed, so rollback restores
                                // the write time.
                                arrItemUpdates.Add(new ItemUpdate(sPath, dtOrigDateTime, true, true, hbi.IsReadOnly));
                                pgbSaving.Value = Math.Min(pgbSaving.Value + 1, pgbSaving.Maximum);
                            }
                            catch (IOException exIo)
                            {
                                sMsg = "Unable to update file " + sPath + ".\n(Exception: " + exIo.GetType().FullName + ")\n\nThe most likely reason is it is open in another application.\n\nDo you wish to attempt to rollback changes?\n(Or \"Cancel\" and resave manually)";
                                dr = MessageBox.Show(sMsg, "Problem Updating", MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                if (dr == DialogResult.OK)
                                {
                                    RollbackItems();
                                }
                                pgbSaving.Visible = false;
                                pgbSaving.Enabled = false;
                                return;
                            }
                            if (hbi.HBType == myHBType.SPLIT_EBOOT)
                            {
                                sPath = hbi.Path;
                                sPath = sPath.Substring(0, sPath.Length - 1);
                                sPath += "\\eboot.pbp";
                                // The companion's eboot.pbp is stamped one month after the item's
                                // time, and only if it exists. It uses the read-only flag recorded
                                // for the item itself.
                                if (File.Exists(sPath))
                                {
                                    dtOrigDateTime = File.GetLastWriteTime(sPath);
                                    DateTime dt2 = dtBase.AddMonths(1);
                                    try
                                    {
                                        bool bAllOk = false;
                                        while (!bAllOk)
                                        {
                                            try
                                            {
                                                if (hbi.IsReadOnly)
                                                {
                                                    this.SetReadOnlyStatus(sPath, false);
                                                    File.SetLastWriteTime(sPath, dt2);
                                                    this.SetReadOnlyStatus(sPath, true);
                                                }
                                                else
                                                {
                                                    File.SetLastWriteTime(sPath, dt2);
                                                }
                                                bAllOk = true;
                                                break;
                                            }
                                            catch (IOException exIo1)
                                            {
                                                sMsg = "Unable to update file " + sPath + ".\n(Exception: " + exIo1.GetType().FullName + ")\n\nThe most likely reason is it is open in another application.\n\nTry Again?\n(Don't forget to close the file first...)";
                                                dr = MessageBox.Show(sMsg, "Problem Updating", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                                if (dr != DialogResult.Yes)
                                                {
                                                    throw;
                                                }
                                            }
                                        }
                                        arrItemUpdates.Add(new ItemUpdate(sPath, dtOrigDateTime, true, true, hbi.IsReadOnly));
                                    }
                                    catch (IOException exIo)
                                    {
                                        sMsg = "Unable to update file " + sPath + ".\n(Exception: " + exIo.GetType().FullName + ")\n\nThe most likely reason is it is open in another application.\n\nDo you wish to attempt to rollback changes?\n(Or \"Cancel\" and resave manually)";
                                        dr = MessageBox.Show(sMsg, "Problem Updating", MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                        if (dr == DialogResult.OK)
                                        {
                                            RollbackItems();
                                        }
                                        pgbSaving.Visible = false;
                                        pgbSaving.Enabled = false;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                pgbSaving.Visible = false;
                pgbSaving.Enabled = false;
            }
        }

        private void RollbackItems()
        {
            // Restores every logged path to its recorded time, in log order. Each record's flags
            // choose between file and folder and between write time and creation time. Read-only
            // files are unlocked and relocked around the change. The save bar moves back one step
            // per entry, never below 0.
            foreach (ItemUpdate iu in arrItemUpdates)
            {
                if (iu.IsFile)
                {
                    if (iu.IsModifiedDateTime)
                    {
                        if (iu.IsReadOnly)
                        {
                            this.SetReadOnlyStatus(iu.FullPath, false);
                            File.SetLastWriteTime(iu.FullPath, iu.OrigDateTime);
                            this.SetReadOnlyStatus(iu.FullPath, true);
                        }
                        else
                        {
                            File.SetLastWriteTime(iu.FullPath, iu.OrigDateTime);
                        }
                    }
                    else
                    {
                        if (iu.IsReadOnly)
                        {
                            this.SetReadOnlyStatus(iu.FullPath, false);
                            File.SetCreationTime(iu.FullPath, iu.OrigDateTime);
                            this.SetReadOnlyStatus(iu.FullPath, true);
                        }
                        else
                        {
                            File.SetCreationTime(iu.FullPath, iu.OrigDateTime);
                        }
                    }
                }
                else
                {
                    if (iu.IsModifiedDateTime)
                    {
                        Directory.SetLastWriteTime(iu.FullPath, iu.OrigDateTime);
                    }
                    else
                    {
                        Directory.SetCreationTime(iu.FullPath, iu.OrigDateTime);
                    }
                }
                pgbSaving.Value = Math.Max(pgbSaving.Value - 1, 0);
            }
        }

        private void EnableAllControls(bool p)
        {
            // Toggles every interactive control, including the drive list.
            cboDrive.Enabled = p;
            this.EnableAllControlsExceptDriveList(p);
        }

        private void EnableAllControlsExceptDriveList(bool p)
        {
            btnReload.Enabled = p;
            chkTargetBrowser.Enabled = p;
            cboCategories.Enabled = p;
            btnSave.Enabled = p;
            btnUp.Enabled = p;
            btnDown.Enabled = p;
            btnExit.Enabled = p;
            // In browser mode the category sort button is always disabled and relabelled, whatever
            // p is.
            if (chkTargetBrowser.Checked)
            {
                btnSortCat.Text = "Categories Alphabetical";
                btnSortCat.Enabled = false;
            }
            else
            {
                btnSortCat.Text = "Sort Categories";
                btnSortCat.Enabled = p;
            }
            lvISO.Enabled = p;
        }

        private void SortItemArray()
        {
            // Dispatches on the clicked column index, in the grid's column order. An index outside
            // 0..7 leaves the array unchanged.
            switch (currentSortColumn)
            {
                case 0:
                    this.SortItemArrayByTitle(currentSortOrder);
                    break;
                case 1:
                    this.SortItemArrayByFilename(currentSortOrder);
                    break;
                case 2:
                    this.SortItemArrayByFileSize(currentSortOrder);
                    break;
                case 3:
                    this.SortItemArrayByRelevantDate(currentSortOrder);
                    break;
                case 4:
                    this.SortItemArrayByCategory(currentSortOrder);
                    break;
                case 5:
                    this.SortItemArrayBySource(currentSortOrder);
                    break;
                case 6:
                    this.SortItemArrayByLength(currentSortOrder);
                    break;
                case 7:
                    this.SortItemArrayByWarning(currentSortOrder);
                    break;
            }
        }

        private void SortItemArrayByTitle(mySortOrder mso)
        {
            // Exchange sort over arrHBItems limited to items of the selected category, or all
            // items for {All Items}. For each matching position i, every later matching position j
            // is compared and swapped when out of order, so items of other categories keep their
            // positions. Titles are compared in uppercase. Work grows with the square of the item
            // count.
            for (int i = 0; i < arrHBItems.Count; i++)
            {
                if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[i])).Category.DisplayName)
                {
                    for (int j = i + 1; j < arrHBItems.Count; j++)
                    {
                        if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[j])).Category.DisplayName)
                        {
                            if (mso == mySortOrder.Ascending)
                            {
                                if (((HBItem)(arrHBItems[i])).Title.ToUpper().CompareTo(((HBItem)(arrHBItems[j])).Title.ToUpper()) > 0)
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                            else
                            {
                                if (((HBItem)(arrHBItems[i])).Title.ToUpper().CompareTo(((HBItem)(arrHBItems[j])).Title.ToUpper()) < 0)
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void SortItemArrayByFilename(mySortOrder mso)
        {
            // Same exchange sort, keyed on the uppercased item name.
            for (int i = 0; i < arrHBItems.Count; i++)
            {
                if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[i])).Category.DisplayName)
                {
                    for (int j = i + 1; j < arrHBItems.Count; j++)
                    {
                        if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[j])).Category.DisplayName)
                        {
                            if (mso == mySortOrder.Ascending)
                            {
                                if (((HBItem)(arrHBItems[i])).Name.ToUpper().CompareTo(((HBItem)(arrHBItems[j])).Name.ToUpper()) > 0)
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                            else
                            {
                                if (((HBItem)(arrHBItems[i])).Name.ToUpper().CompareTo(((HBItem)(arrHBItems[j])).Name.ToUpper()) < 0)
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void SortItemArrayByFileSize(mySortOrder mso)
        {
            // Same exchange sort, keyed on size in MiB. Equal sizes are never swapped.
            for (int i = 0; i < arrHBItems.Count; i++)
            {
                if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[i])).Category.DisplayName)
                {
                    for (int j = i + 1; j < arrHBItems.Count; j++)
                    {
                        if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[j])).Category.DisplayName)
                        {
                            if (mso == mySortOrder.Ascending)
                            {
                                if (((HBItem)(arrHBItems[i])).FileSizeMb > ((HBItem)(arrHBItems[j])).FileSizeMb)
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                            else
                            {
                                if (((HBItem)(arrHBItems[i])).FileSizeMb < ((HBItem)(arrHBItems[j])).FileSizeMb)
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void SortItemArrayByRelevantDate(mySortOrder mso)
        {
            // Same exchange sort, keyed on the item date taken from disk at load time.
            for (int i = 0; i < arrHBItems.Count; i++)
            {
                if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[i])).Category.DisplayName)
                {
                    for (int j = i + 1; j < arrHBItems.Count; j++)
                    {
                        if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[j])).Category.DisplayName)
                        {
                            if (mso == mySortOrder.Ascending)
                            {
                                if (((HBItem)(arrHBItems[i])).Date > ((HBItem)(arrHBItems[j])).Date)
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                            else
                            {
                                if (((HBItem)(arrHBItems[i])).Date < ((HBItem)(arrHBItems[j])).Date)
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void SortItemArrayByCategory(mySortOrder mso)
        {
            // Same exchange sort, keyed on the uppercased category display name.
            for (int i = 0; i < arrHBItems.Count; i++)
            {
                if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[i])).Category.DisplayName)
                {
                    for (int j = i + 1; j < arrHBItems.Count; j++)
                    {
                        if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[j])).Category.DisplayName)
                        {
                            if (mso == mySortOrder.Ascending)
                            {
                                if (((HBItem)(arrHBItems[i])).Category.DisplayName.ToUpper().CompareTo(((HBItem)(arrHBItems[j])).Category.DisplayName.ToUpper()) > 0)
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                            else
                            {
                                if (((HBItem)(arrHBItems[i])).Category.DisplayName.ToUpper().CompareTo(((HBItem)(arrHBItems[j])).Category.DisplayName.ToUpper()) < 0)
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void SortItemArrayBySource(mySortOrder mso)
        {
            // Same exchange sort, keyed on the uppercased source location name.
            for (int i = 0; i < arrHBItems.Count; i++)
            {
                if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[i])).Category.DisplayName)
                {
                    for (int j = i + 1; j < arrHBItems.Count; j++)
                    {
                        if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[j])).Category.DisplayName)
                        {
                            if (mso == mySortOrder.Ascending)
                            {
                                if (((HBItem)(arrHBItems[i])).Location.ToUpper().CompareTo(((HBItem)(arrHBItems[j])).Location.ToUpper()) > 0)
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                            else
                            {
                                if (((HBItem)(arrHBItems[i])).Location.ToUpper().CompareTo(((HBItem)(arrHBItems[j])).Location.ToUpper()) < 0)
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void SortItemArrayByLength(mySortOrder mso)
        {
            // Keyed on the same length as the grid's Length column: category folder, separator and
            // name, with no category part for {Uncategorised}.
            for (int i = 0; i < arrHBItems.Count; i++)
            {
                if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[i])).Category.DisplayName)
                {
                    for (int j = i + 1; j < arrHBItems.Count; j++)
                    {
                        if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[j])).Category.DisplayName)
                        {
                            int l0 = ((HBItem)(arrHBItems[i])).Category.FullName.Length + 1;
                            if (((HBItem)(arrHBItems[i])).Category.DisplayName == "{Uncategorised}")
                            {
                                l0 = 0;
                            }
                            int l1 = ((HBItem)(arrHBItems[i])).Name.Length;
                            int l2 = ((HBItem)(arrHBItems[j])).Category.FullName.Length + 1;
                            if (((HBItem)(arrHBItems[j])).Category.DisplayName == "{Uncategorised}")
                            {
                                l2 = 0;
                            }
                            int l3 = ((HBItem)(arrHBItems[j])).Name.Length;

                            if (mso == mySortOrder.Ascending)
                            {
                                if ((l0 + l1) > (l2 + l3))
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                            else
                            {
                                if ((l0 + l1) < (l2 + l3))
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void SortItemArrayByWarning(mySortOrder mso)
        {
            // Splits the matching items into within-limit and over-limit groups, without ordering
            // items inside either group. Ascending swaps only when i is over WarningLength and j
            // is within it, so within-limit items come first; descending puts over-limit items
            // first. Example with limit 30 and lengths [35, 20]: ascending gives [20, 35].
            for (int i = 0; i < arrHBItems.Count; i++)
            {
                if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[i])).Category.DisplayName)
                {
                    for (int j = i + 1; j < arrHBItems.Count; j++)
                    {
                        if (cboCategories.Text == "{All Items}" || cboCategories.Text == ((HBItem)(arrHBItems[j])).Category.DisplayName)
                        {
                            int l0 = ((HBItem)(arrHBItems[i])).Category.FullName.Length + 1;
                            int l1 = ((HBItem)(arrHBItems[i])).Name.Length;
                            int l2 = ((HBItem)(arrHBItems[j])).Category.FullName.Length + 1;
                            int l3 = ((HBItem)(arrHBItems[j])).Name.Length;
                            if (((HBItem)(arrHBItems[i])).Category.DisplayName == "{Uncategorised}")
                            {
                                l0 = 0;
                            }
                            if (((HBItem)(arrHBItems[j])).Category.DisplayName == "{Uncategorised}")
                            {
                                l2 = 0;
                            }

                            if (mso == mySortOrder.Ascending)
                            {
                                if ((l0 + l1) > myIniFile.WarningLength && (l2 + l3) <= myIniFile.WarningLength)
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                            else
                            {
                                if ((l0 + l1) <= myIniFile.WarningLength && (l2 + l3) > myIniFile.WarningLength)
                                {
                                    HBItem temp = (HBItem)arrHBItems[i];
                                    arrHBItems[i] = arrHBItems[j];
                                    arrHBItems[j] = temp;
                                }
                            }
                        }
                    }
                }
            }
        }

        #region Ini functions

        private void LoadIniFile()
        {
            // Reads pspHBSortTool.ini from the program folder line by line. Each key is matched
            // case-insensitively as a line prefix, and a line must be longer than its key, so
            // empty values are skipped. Unknown keys and values change nothing. Example:
            // "warninglength= 40" sets 40, while "Target=other" is ignored.
            myIniFile = new IniFile();
            try
            {
                string[] sFiles = Directory.GetFiles(Application.StartupPath, "pspHBSortTool.ini", SearchOption.TopDirectoryOnly);
                if (sFiles != null && sFiles.Length > 0)
                {
                    string[] sIni = System.IO.File.ReadAllLines(Application.StartupPath + "\\pspHBSortTool.ini");
                    string tmp;
                    foreach (string sLine in sIni)
                    {
                        tmp = "";
                        // A non-numeric WarningLength is ignored; the range is enforced later in
                        // InterpretIniFile.
                        if (sLine.Length > 14 && sLine.Substring(0, 14).ToUpper() == "WARNINGLENGTH=")
                        {
                            tmp = sLine.Substring(14).Trim();
                            int iWarningLength = 0;
                            bool bTryParseWarningLength = Int32.TryParse(tmp, out iWarningLength);
                            if (bTryParseWarningLength)
                            {
                                myIniFile.WarningLength = iWarningLength;
                            }
                        }
                        if (sLine.Length > 11 && sLine.Substring(0, 11).ToUpper() == "GAMEFOLDER=")
                        {
                            tmp = sLine.Substring(11).Trim();
                            if (tmp.Length > 0)
                            {
                                myIniFile.Game5xx = tmp;
                            }
                        }
                        if (sLine.Length > 7 && sLine.Substring(0, 7).ToUpper() == "TARGET=")
                        {
                            tmp = sLine.Substring(7).Trim();
                            // Only the three known targets are accepted, and each is stored in a
                            // fixed spelling whatever case the file used.
                            switch (tmp.ToUpper())
                            {
                                case "CONTEXTMENU":
                                    myIniFile.Target = "ContextMenu";
                                    break;
                                case "CONTENTBROWSER":
                                    myIniFile.Target = "ContentBrowser";
                                    break;
                                case "MULTIPLEMS":
                                    myIniFile.Target = "MultipleMS";
                                    break;
                            }
                        }
                        if (sLine.Length > 10 && sLine.Substring(0, 10).ToUpper() == "EBOOTSIZE=")
                        {
                            tmp = sLine.Substring(10).Trim();
                            switch (tmp.ToUpper())
                            {
                                case "FOLDER":
                                    myIniFile.EbootSize = "Folder";
                                    break;
                                case "EBOOT":
                                    myIniFile.EbootSize = "Eboot";
                                    break;
                            }
                        }
                        if (sLine.Length > 12 && sLine.Substring(0, 12).ToUpper() == "INCLUDEPIC1=")
                        {
                            tmp = sLine.Substring(12).Trim();
                            // Yes/no flags accept TRUE, T, YES or Y and FALSE, F, NO or N, in any
                            // case.
                            switch (tmp.ToUpper())
                            {
                                case "TRUE":
                                case "T":
                                case "YES":
                                case "Y":
                                    myIniFile.IncludePic1 = true;
                                    break;
                                case "FALSE":
                                case "F":
                                case "NO":
                                case "N":
                                    myIniFile.IncludePic1 = false;
                                    break;
                            }
                        }
                        if (sLine.Length > 15 && sLine.Substring(0, 15).ToUpper() == "STARTMAXIMISED=")
                        {
                            tmp = sLine.Substring(15).Trim();
                            switch (tmp.ToUpper())
                            {
                                case "TRUE":
                                case "T":
                                case "YES":
                                case "Y":
                                    myIniFile.StartMaximised = true;
                                    break;
                                case "FALSE":
                                case "F":
                                case "NO":
                                case "N":
                                    myIniFile.StartMaximised = false;
                                    break;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any read error is shown, and the form keeps whatever was parsed before it.
                MessageBox.Show(ex.ToString());
            }
        }

        private void InterpretIniFile()
        {
            // Applies settings to the UI. WarningLength is clamped to 9..99, so 5 becomes 9 and
            // 150 becomes 99. ContentBrowser checks the target box. Eboot selects eboot-only
            // sizing, and any other value whole-folder sizing. StartMaximised sets the window
            // state.
            if (myIniFile.WarningLength < 9) { myIniFile.WarningLength = 9; }
            if (myIniFile.WarningLength > 99) { myIniFile.WarningLength = 99; }
            if (myIniFile.Target == "ContentBrowser")
            {
                chkTargetBrowser.CheckState = CheckState.Checked;
            }
            if (myIniFile.EbootSize == "Eboot")
            {
                showWholeFolderToolStripMenuItem.Checked = false;
                showEbootOnlyToolStripMenuItem.Checked = true;
            }
            else
            {
                showWholeFolderToolStripMenuItem.Checked = true;
                showEbootOnlyToolStripMenuItem.Checked = false;
            }
            if (myIniFile.StartMaximised)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        /// Rewrites the ini file from scratch with all six keys, in the format LoadIniFile reads,
        /// for example "IncludePic1=Yes". The last line has no trailing newline. A failed delete is
        /// shown, but writing is still attempted.
        /// </summary>
        private void SaveIniFile()
        {
            string[] sFiles;
            try
            {
                sFiles = Directory.GetFiles(Application.StartupPath, "pspHBSortTool.ini", SearchOption.TopDirectoryOnly);
                if (sFiles != null && sFiles.Length > 0)
                {
                    System.IO.File.Delete(Application.StartupPath + "\\pspHBSortTool.ini");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            StreamWriter sw = System.IO.File.CreateText(Application.StartupPath + "\\pspHBSortTool.ini");
            sw.WriteLine("WarningLength=" + myIniFile.WarningLength.ToString());
            sw.WriteLine("GameFolder=" + myIniFile.Game5xx);
            sw.WriteLine("Target=" + myIniFile.Target);
            sw.WriteLine("EbootSize=" + myIniFile.EbootSize);
            sw.WriteLine("IncludePic1=" + (myIniFile.IncludePic1 ? "Yes" : "No"));
            sw.Write("StartMaximised=" + (myIniFile.StartMaximised ? "Yes" : "No"));
            sw.Close();

        }

        private void SaveIniFileIfExists()
        {
            // Writes only when an ini file already exists. Settings changed from the UI therefore
            // persist only once a file has been created, for example with Save Settings To Ini
            // File.
            try
            {
                string[] sFiles = Directory.GetFiles(Application.StartupPath, "pspHBSortTool.ini", SearchOption.TopDirectoryOnly);
                if (sFiles != null && sFiles.Length > 0)
                {
                    this.SaveIniFile();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        #endregion

        #region Maintenance functions

        private void CleanUpCategoryFolders()
        {
            // Runs CleanUpFolder on the same four locations that are scanned for items.
            CleanUpFolder("ISO");
            CleanUpFolder("GAME");
            CleanUpFolder("GAME150");
            CleanUpFolder(myIniFile.Game5xx.ToUpper());
        }

        private void CleanUpFolder(string sLoc)
        {
            // Deletes each CAT_ folder that holds no files and no subfolders and leaves the
            // others. A failure is shown and stops the rest of this location.
            string sPath = GenerateSearchPath(sLoc);
            if (!Directory.Exists(sPath))
            {
                return;
            }
            try
            {
                DirectoryInfo d = new DirectoryInfo(sPath);
                DirectoryInfo[] subs = d.GetDirectories("CAT_*");
                foreach (DirectoryInfo di in subs)
                {
                    DirectoryInfo[] subs2 = di.GetDirectories();
                    FileInfo[] sub3 = di.GetFiles();
                    if (subs2.Length == 0 && sub3.Length == 0)
                    {
                        di.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void RemoveReadOnlyFlags()
        {
            // Clears the read-only flag on each recorded item's file. That is eboot.pbp for eboot
            // items loaded in browser mode, and otherwise Path plus Name, which for images is the
            // image file.
            if (arrROItems != null && arrROItems.Count > 0)
            {
                string sPath;
                foreach (HBItem hbi in arrROItems)
                {
                    sPath = hbi.Path;
                    if ((hbi.HBType == myHBType.EBOOT || hbi.HBType == myHBType.SPLIT_EBOOT) && hbi.EbootFound == myEbootFound.Found && chkTargetBrowser.Checked)
                    {
                        sPath = sPath + "\\eboot.pbp";
                    }
                    else
                    {
                        sPath = sPath + "\\" + hbi.Name;
                    }
                    SetReadOnlyStatus(sPath, false);
                }
            }
        }

        #endregion

        #region ShowPopupInfo Method

        private void ShowPopupInfo(int gridIndex)
        {
            // Opens a modal popup listing the item's file details and the values read from its
            // PARAM.SFO, with its icon and optional background picture.
            int iHbItemIndex = -1;

            ListViewItem lviSelectedItem;
            lviSelectedItem = lvISO.Items[gridIndex];
            iHbItemIndex = GetIndexOfHBItemFromArray(lviSelectedItem.SubItems[5].Text, lviSelectedItem.SubItems[4].Text, lviSelectedItem.SubItems[1].Text);
            if (iHbItemIndex < 0)
            {
                return;
            }

            Form_PopupInfo fInfo = new Form_PopupInfo();
            fInfo.StartPosition = FormStartPosition.CenterParent;
            HBItem hbi = (HBItem)arrHBItems[iHbItemIndex];
            String[] lviSubItems = new String[2];

            fInfo.Text = "File Information for " + hbi.Name;

            // The full-size icon and pic1 are present only when they were read during loading.
            if (hbi.HBInfo.hbiIcon0 != null)
            {
                fInfo.pbxIcon0.Image = hbi.HBInfo.hbiIcon0;
            }

            if (hbi.HBInfo.hbiPic1 != null)
            {
                fInfo.BackgroundImage = hbi.HBInfo.hbiPic1;
            }

            //FileInfo
            fInfo.lvFileInfo.Items.Clear();
            lviSubItems[0] = "FileName";
            lviSubItems[1] = hbi.Name;
            fInfo.lvFileInfo.Items.Add(new ListViewItem(lviSubItems));

            lviSubItems[0] = "FileType";
            lviSubItems[1] = hbi.HBType.ToString();
            fInfo.lvFileInfo.Items.Add(new ListViewItem(lviSubItems));

            lviSubItems[0] = "FileSize";
            lviSubItems[1] = hbi.FileSizeMb.ToString() + " mb";
            fInfo.lvFileInfo.Items.Add(new ListViewItem(lviSubItems));

            lviSubItems[0] = "Location";
            lviSubItems[1] = hbi.Location + " folder";
            fInfo.lvFileInfo.Items.Add(new ListViewItem(lviSubItems));

            lviSubItems[0] = "Category";
            lviSubItems[1] = hbi.Category.DisplayName;
            fInfo.lvFileInfo.Items.Add(new ListViewItem(lviSubItems));


            //HbInfo
            fInfo.lvHBInfo.Items.Clear();
            lviSubItems[0] = "TITLE";
            lviSubItems[1] = hbi.HBInfo.hbiParamSfo.psTitle;
            fInfo.lvHBInfo.Items.Add(new ListViewItem(lviSubItems));

            lviSubItems[0] = "DISC_ID";
            // A disc ID equal to "UCJS10041" is displayed as "n/a".
            lviSubItems[1] = hbi.HBInfo.hbiParamSfo.psDiscId == "UCJS10041" ? "n/a" : hbi.HBInfo.hbiParamSfo.psDiscId;
            fInfo.lvHBInfo.Items.Add(new ListViewItem(lviSubItems));

            lviSubItems[0] = "PSP_SYSTEM_VER";
            lviSubItems[1] = hbi.HBInfo.hbiParamSfo.psSystemVer;
            fInfo.lvHBInfo.Items.Add(new ListViewItem(lviSubItems));

            lviSubItems[0] = "CATEGORY";
            lviSubItems[1] = hbi.HBInfo.hbiParamSfo.psCategory;
            fInfo.lvHBInfo.Items.Add(new ListViewItem(lviSubItems));

            lviSubItems[0] = "PARENTAL_LEVEL";
            // A parental level of -1 is displayed as {not found}.
            lviSubItems[1] = hbi.HBInfo.hbiParamSfo.psParentalLevel == -1 ? "{not found}" : hbi.HBInfo.hbiParamSfo.psParentalLevel.ToString();
            fInfo.lvHBInfo.Items.Add(new ListViewItem(lviSubItems));

            fInfo.ShowDialog(this);

        }

        #endregion

        #region HBInfo Methods

        private bool GetHBInfoForIso(string sLoc, out HBInfo hbInfo)
        {
            // Reads icon0.png, param.sfo and, when IncludePic1 is set, pic1.png from the psp_game
            // folder of the ISO 9660 image through DiscUtils' CDReader. A missing entry is
            // skipped; any other error closes the stream and returns false. A found icon is kept
            // at full size and also as a 72 x 40 thumbnail appended to imgLThumbnail, and the
            // thumbnail's index is stored.
            hbInfo = new HBInfo();
            System.IO.FileStream fs = System.IO.File.Open(sLoc, FileMode.Open, FileAccess.Read);
            try
            {
                CDReader cdr = new CDReader(fs, true);
                Stream s;
                try
                {
                    s = cdr.OpenFile(@"psp_game\icon0.png", FileMode.Open);
                    if (s != null)
                    {
                        Image imgBackground = Image.FromStream(s);
                        hbInfo.hbiIcon0 = imgBackground;
                        Image icon0 = imgBackground.GetThumbnailImage(72, 40, null, IntPtr.Zero);

                        imgLThumbnail.Images.Add(icon0);
                        // Index of the thumbnail just appended.
                        hbInfo.hbiThumbnail_Index = imgLThumbnail.Images.Count - 1;
                    }
                    s.Close();
                }
                catch (FileNotFoundException)
                {
                }
                if (myIniFile.IncludePic1)
                {
                    try
                    {
                        s = cdr.OpenFile(@"psp_game\pic1.png", FileMode.Open);
                        if (s != null)
                        {
                            Image img = Image.FromStream(s);
                            hbInfo.hbiPic1 = img;
                        }
                        s.Close();
                    }
                    catch (FileNotFoundException)
                    {
                    }
                }
                try
                {
                    s = cdr.OpenFile(@"psp_game\param.sfo", FileMode.Open);
                    ParamSfo hbParamSfo;
                    if (s != null)
                    {
                        if (this.DecodeParamSfo(s, out hbParamSfo))
                        {
                            hbInfo.hbiParamSfo = hbParamSfo;
                        }
                    }
                    s.Close();
                }
                catch (FileNotFoundException)
                {
                }
            }
            catch (Exception)
            {
                fs.Close();
                return false;
            }

            fs.Close();
            return true;
        }

        private bool GetHBInfoForCso(string sLoc, out HBInfo hbInfo)
        {
            // Reads the same three entries from a compressed image through libCiso, asking for
            // pic1 only when IncludePic1 is set. An invalid header or index, or a failed read,
            // returns false. Entries that come back null are skipped.
            hbInfo = new HBInfo();
            libCiso.ciso objCiso = new libCiso.ciso(sLoc);
            if (!objCiso.ValidHeader || !objCiso.ValidIndex)
            {
                return false;
            }

            System.IO.MemoryStream msIcon0;
            System.IO.MemoryStream msPic1;
            System.IO.MemoryStream msParamSfo;

            if (this.myIniFile.IncludePic1)
            {
                if (!objCiso.GetIconPic1AndParamSfo(out msIcon0, out msPic1, out msParamSfo))
                {
                    return false;
                }
            }
            else
            {
                if (!objCiso.GetIconAndParamSfo(out msIcon0, out msParamSfo))
                {
                    return false;
                }
                msPic1 = null;
            }

            if (msIcon0 != null)
            {
                Image imgBackground = Image.FromStream(msIcon0);
                hbInfo.hbiIcon0 = imgBackground;
                Image icon0 = imgBackground.GetThumbnailImage(72, 40, null, IntPtr.Zero);
                imgLThumbnail.Images.Add(icon0);
                hbInfo.hbiThumbnail_Index = imgLThumbnail.Images.Count - 1;
            }

            if (msPic1 != null)
            {
                Image img = Image.FromStream(msPic1);
                hbInfo.hbiPic1 = img;
            }

            ParamSfo hbParamSfo;
            if (msParamSfo != null)
            {
                if (this.DecodeParamSfo(msParamSfo, out hbParamSfo))
                {
                    hbInfo.hbiParamSfo = hbParamSfo;
                }
            }

            return true;
        }

        private bool GetHBInfoForPbp(string sLoc, out HBInfo hbInfo)
        {
            // Reads an EBOOT.PBP. The first 40 bytes hold the offsets named below, and each
            // section's length is the gap to the next offset read. Example: param.sfo at 40 and
            // icon0 at 1,000 give a 960-byte param.sfo. A section is read only when its length is
            // positive and it lies inside the file; otherwise the defaults stay.
            hbInfo = new HBInfo();
            // The file is opened with FileShare.None; it is closed before each return, and before
            // a bad icon's throw from Image.FromStream is passed on.
            System.IO.FileStream fs = new FileStream(sLoc, FileMode.Open, FileAccess.Read, FileShare.None);
            int iBytesRead;
            byte[] buffer;
            buffer = new byte[40];
            iBytesRead = fs.Read(buffer, 0, 40);
            if (iBytesRead != 40)
            {
                fs.Close();
                return false;
            }
            int iOffsetParamSfo = System.BitConverter.ToInt32(buffer, 8);
            int iOffsetIcon0Png = System.BitConverter.ToInt32(buffer, 12);
            int iOffsetIcon1Pmf = System.BitConverter.ToInt32(buffer, 16);
            int iOffsetPic1Png = System.BitConverter.ToInt32(buffer, 24);
            int iOffsetSnd0At3 = System.BitConverter.ToInt32(buffer, 28);

            int iLenParamSfo = iOffsetIcon0Png - iOffsetParamSfo;
            int iLenIcon0Png = iOffsetIcon1Pmf - iOffsetIcon0Png;
            int iLenPic1Png = iOffsetSnd0At3 - iOffsetPic1Png;
            byte[] bIcon0, bPic1, bParamSfo;

            // The bound is written as offset <= length - size, so adding offset and size can never
            // overflow.
            if (iLenIcon0Png > 0 && iOffsetIcon0Png >= 0 && iOffsetIcon0Png <= fs.Length - iLenIcon0Png)
            {
                bIcon0 = new byte[iLenIcon0Png];
                fs.Seek(iOffsetIcon0Png, System.IO.SeekOrigin.Begin);
                iBytesRead = fs.Read(bIcon0, 0, iLenIcon0Png);

                if (iBytesRead == iLenIcon0Png)
                {
                    MemoryStream m = new MemoryStream(bIcon0);
                    Image imgBackground;
                    try
                    {
                        imgBackground = Image.FromStream(m);
                    }
                    catch (Exception)
                    {
                        fs.Close();
                        throw;
                    }
                    hbInfo.hbiIcon0 = imgBackground;
                    Image icon0 = imgBackground.GetThumbnailImage(72, 40, null, IntPtr.Zero);
                    imgLThumbnail.Images.Add(icon0);
                    hbInfo.hbiThumbnail_Index = imgLThumbnail.Images.Count - 1;
                }
            }

            // pic1 must also be shorter than the file. An image that cannot be decoded is ignored
            // instead of failing the whole read.
            if (myIniFile.IncludePic1 && (iLenPic1Png > 0 && iLenPic1Png < fs.Length) && iOffsetPic1Png >= 0 && iOffsetPic1Png <= fs.Length - iLenPic1Png)
            {
                bPic1 = new byte[iLenPic1Png];
                fs.Seek(iOffsetPic1Png, System.IO.SeekOrigin.Begin);
                iBytesRead = fs.Read(bPic1, 0, iLenPic1Png);

                if (iBytesRead == iLenPic1Png)
                {
                    try
                    {
                        MemoryStream m = new MemoryStream(bPic1);
                        Image imgBackground = Image.FromStream(m);
                        hbInfo.hbiPic1 = imgBackground;
                    }
                    catch (ArgumentException)
                    {
                        //image invalid
                    }
                }
            }

            // param.sfo is decoded from a memory copy. A decode failure leaves the default
            // ParamSfo in place.
            if (iLenParamSfo > 0 && iOffsetParamSfo >= 0 && iOffsetParamSfo <= fs.Length - iLenParamSfo)
            {
                bParamSfo = new byte[iLenParamSfo];
                fs.Seek(iOffsetParamSfo, System.IO.SeekOrigin.Begin);
                iBytesRead = fs.Read(bParamSfo, 0, iLenParamSfo);

                if (iBytesRead == iLenParamSfo)
                {
                    MemoryStream m = new MemoryStream(bParamSfo);
                    ParamSfo hbParamSfo;
                    if (this.DecodeParamSfo(m, out hbParamSfo))
                    {
                        hbInfo.hbiParamSfo = hbParamSfo;
                    }
                }
            }

            fs.Close();

            return true;
        }

        private bool DecodeParamSfo(Stream streamParamSfo, out ParamSfo paramSfo)
        {
            // Parses a PARAM.SFO from the start of the stream. A 20-byte header gives the
            // key-table offset (byte 8), the value-table offset (byte 12) and the entry count
            // (byte 16), and 16-byte entries follow from byte 20. The key table is taken to end
            // where values start, and the value table to run to the end of the stream. Returns
            // false only for a bad header or a short read.
            paramSfo = new ParamSfo();
            int iBytesRead;
            byte[] buffer;
            buffer = new byte[20];
            streamParamSfo.Seek(0, System.IO.SeekOrigin.Begin);
            iBytesRead = streamParamSfo.Read(buffer, 0, 20);
            if (iBytesRead != 20)
            {
                return false;
            }

            int iOffsetKeys = System.BitConverter.ToInt32(buffer, 8);
            int iOffsetValues = System.BitConverter.ToInt32(buffer, 12);
            int iIndexSize = System.BitConverter.ToInt32(buffer, 16);
            int iOffsetEnd = (int)streamParamSfo.Length;

            // Keys must come before values, and values must start inside the stream, so both table
            // lengths come out positive.
            if (iOffsetKeys < 0 || iOffsetValues <= iOffsetKeys || iOffsetValues >= iOffsetEnd) { return false; }

            int iLenEntries1 = iOffsetValues - iOffsetKeys;
            int iLenEntries2 = iOffsetEnd - iOffsetValues;

            if (iLenEntries1 == 0) { return false; }
            if (iLenEntries2 == 0) { return false; }

            byte[] bEntries1;
            byte[] bEntries2;

            //key names
            bEntries1 = new byte[iLenEntries1];
            streamParamSfo.Seek(iOffsetKeys, System.IO.SeekOrigin.Begin);
            iBytesRead = streamParamSfo.Read(bEntries1, 0, iLenEntries1);
            if (iBytesRead != iLenEntries1)
            {
                return false;
            }

            //values
            bEntries2 = new byte[iLenEntries2];
            streamParamSfo.Seek(iOffsetValues, System.IO.SeekOrigin.Begin);
            iBytesRead = streamParamSfo.Read(bEntries2, 0, iLenEntries2);
            if (iBytesRead != iLenEntries2)
            {
                return false;
            }

            // Back to the first index entry, now that both tables have been read.
            streamParamSfo.Seek(20, System.IO.SeekOrigin.Begin);

            for (int i = 0; i < iIndexSize; i++)
            {
                byte[] buf = new byte[16];
                iBytesRead = streamParamSfo.Read(buf, 0, 16);
                if (iBytesRead != 16)
                {
                    break;
                }

                // Each entry gives a key offset (16-bit, at 0), a value length (at 4) and a value
                // offset (at 12), each offset relative to its table. An entry whose value would
                // run past the value table is skipped.
                int iPos1 = System.BitConverter.ToInt16(buf, 0);
                int iLen1 = System.BitConverter.ToInt32(buf, 4);
                int iPos2 = System.BitConverter.ToInt32(buf, 12);

                if (iPos1 < 0 || iLen1 <= 0 || iPos2 < 0 || iPos2 > bEntries2.Length - iLen1)
                {
                    continue;
                }

                string sEntryKey5 = "";
                string sEntryKey6 = "";
                string sEntryKey7 = "";
                string sEntryKey8 = "";
                string sEntryKey14 = "";
                // Keys are compared as fixed-length prefixes of 5, 6, 7, 8 and 14 characters, the
                // lengths of the key names checked below. A prefix is read only when enough key
                // bytes remain.
                if (bEntries1.Length - iPos1 >= 5) { try { sEntryKey5 = new string(System.Text.Encoding.ASCII.GetChars(bEntries1, iPos1, 5)); } catch (Exception) { sEntryKey5 = ""; } }
                if (bEntries1.Length - iPos1 >= 6) { try { sEntryKey6 = new string(System.Text.Encoding.ASCII.GetChars(bEntries1, iPos1, 6)); } catch (Exception) { sEntryKey6 = ""; } }
                if (bEntries1.Length - iPos1 >= 7) { try { sEntryKey7 = new string(System.Text.Encoding.ASCII.GetChars(bEntries1, iPos1, 7)); } catch (Exception) { sEntryKey7 = ""; } }
                if (bEntries1.Length - iPos1 >= 8) { try { sEntryKey8 = new string(System.Text.Encoding.ASCII.GetChars(bEntries1, iPos1, 8)); } catch (Exception) { sEntryKey8 = ""; } }
                if (bEntries1.Length - iPos1 >= 14) { try { sEntryKey14 = new string(System.Text.Encoding.ASCII.GetChars(bEntries1, iPos1, 14)); } catch (Exception) { sEntryKey14 = ""; } }

                // TITLE matches only when the sixth character is not '_', so longer keys beginning
                // with TITLE_ are skipped.
                if ("TITLE" == sEntryKey5.ToUpper() && "TITLE_" != sEntryKey6.ToUpper())
                {
                    // The value is read as ASCII over its stated length, and one trailing NUL is
                    // trimmed, so "Game\0" becomes "Game".
                    paramSfo.psTitle = new string(System.Text.Encoding.ASCII.GetChars(bEntries2, iPos2, iLen1));
                    //remove trailing '\0'
                    if (paramSfo.psTitle.Substring(paramSfo.psTitle.Length - 1, 1) == "\0")
                    {
                        paramSfo.psTitle = paramSfo.psTitle.Substring(0, paramSfo.psTitle.Length - 1);
                    }
                }
                else if ("DISC_ID" == sEntryKey7.ToUpper())
                {
                    paramSfo.psDiscId = new string(System.Text.Encoding.ASCII.GetChars(bEntries2, iPos2, iLen1));
                    //remove trailing '\0'
                    if (paramSfo.psDiscId.Substring(paramSfo.psDiscId.Length - 1, 1) == "\0")
                    {
                        paramSfo.psDiscId = paramSfo.psDiscId.Substring(0, paramSfo.psDiscId.Length - 1);
                    }
                }
                else if ("CATEGORY" == sEntryKey8.ToUpper())
                {
                    paramSfo.psCategory = new string(System.Text.Encoding.ASCII.GetChars(bEntries2, iPos2, iLen1));
                    //remove trailing '\0'
                    if (paramSfo.psCategory.Substring(paramSfo.psCategory.Length - 1, 1) == "\0")
                    {
                        paramSfo.psCategory = paramSfo.psCategory.Substring(0, paramSfo.psCategory.Length - 1);
                    }
                }
                else if ("PARENTAL_LEVEL" == sEntryKey14.ToUpper())
                {
                    if (bEntries2.Length - iPos2 >= 4)
                    {
                        // PARENTAL_LEVEL is a 32-bit integer, read only when four bytes remain in
                        // the value table.
                        paramSfo.psParentalLevel = System.BitConverter.ToInt32(bEntries2, iPos2);
                    }
                }
                else if ("PSP_SYSTEM_VER" == sEntryKey14.ToUpper())
                {
                    paramSfo.psSystemVer = new string(System.Text.Encoding.ASCII.GetChars(bEntries2, iPos2, iLen1));
                    //remove trailing '\0'
                    if (paramSfo.psSystemVer.Substring(paramSfo.psSystemVer.Length - 1, 1) == "\0")
                    {
                        paramSfo.psSystemVer = paramSfo.psSystemVer.Substring(0, paramSfo.psSystemVer.Length - 1);
                    }
                }
            }
            return true;
        }
        #endregion

        #region ImageList methods

        private void ResetImageLists()
        {
            // Empties the thumbnail list and adds the embedded missing_icon_01.png as index 0, the
            // icon that items fall back to. A resource failure is reported and leaves the list
            // empty.
            imgLThumbnail.Images.Clear();
            try
            {
                System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                System.IO.Stream myStream = myAssembly.GetManifestResourceStream("pspHBSortTool.Resources.missing_icon_01.png");
                imgLThumbnail.Images.Add(Image.FromStream(myStream).GetThumbnailImage(72, 40, null, IntPtr.Zero));
            }
            catch
            {
                MessageBox.Show("Error accessing resources!");
            }
        }

        #endregion
        #endregion
    }
}
