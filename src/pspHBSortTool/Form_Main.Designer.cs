namespace pspHBSortTool
{
    partial class Form_Main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Main));
            this.panel1 = new System.Windows.Forms.Panel();
            this.pgbLoading = new System.Windows.Forms.ProgressBar();
            this.btnReload = new System.Windows.Forms.Button();
            this.cboDrive = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.adjustWarningLevelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showWholeFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showEbootOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.saveSettingsToIniFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cleanUpCategoryFoldersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cleanUpReadOnlyItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lvISO = new System.Windows.Forms.ListView();
            this.chTitle = new System.Windows.Forms.ColumnHeader();
            this.chFilename = new System.Windows.Forms.ColumnHeader();
            this.chSize = new System.Windows.Forms.ColumnHeader();
            this.chDate = new System.Windows.Forms.ColumnHeader();
            this.chCategory = new System.Windows.Forms.ColumnHeader();
            this.chLocation = new System.Windows.Forms.ColumnHeader();
            this.chLen = new System.Windows.Forms.ColumnHeader();
            this.chLenW = new System.Windows.Forms.ColumnHeader();
            this.imgLThumbnail = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.changeCategoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editFileNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reduceFilenameToWarningLengthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showFileInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pgbSaving = new System.Windows.Forms.ProgressBar();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.cboCategories = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnSortCat = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chkTargetBrowser = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.pgbLoading);
            this.panel1.Controls.Add(this.btnReload);
            this.panel1.Controls.Add(this.cboDrive);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(12, 34);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(509, 35);
            this.panel1.TabIndex = 1;
            // 
            // pgbLoading
            // 
            this.pgbLoading.Enabled = false;
            this.pgbLoading.Location = new System.Drawing.Point(276, 8);
            this.pgbLoading.Maximum = 20;
            this.pgbLoading.Name = "pgbLoading";
            this.pgbLoading.Size = new System.Drawing.Size(223, 15);
            this.pgbLoading.TabIndex = 3;
            this.pgbLoading.Visible = false;
            // 
            // btnReload
            // 
            this.btnReload.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnReload.Location = new System.Drawing.Point(195, 4);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(72, 23);
            this.btnReload.TabIndex = 2;
            this.btnReload.Text = "Reload";
            this.btnReload.UseVisualStyleBackColor = true;
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // cboDrive
            // 
            this.cboDrive.FormattingEnabled = true;
            this.cboDrive.Items.AddRange(new object[] {
            "C:\\",
            "J:\\"});
            this.cboDrive.Location = new System.Drawing.Point(68, 5);
            this.cboDrive.Name = "cboDrive";
            this.cboDrive.Size = new System.Drawing.Size(121, 21);
            this.cboDrive.TabIndex = 1;
            this.cboDrive.SelectedIndexChanged += new System.EventHandler(this.cboDrive_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "PSP Drive:";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 410);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(798, 22);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(42, 17);
            this.toolStripStatusLabel1.Text = "Loaded";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(798, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(100, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.adjustWarningLevelToolStripMenuItem,
            this.eBToolStripMenuItem,
            this.toolStripSeparator2,
            this.saveSettingsToIniFileToolStripMenuItem});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.settingsToolStripMenuItem.Text = "Settings";
            // 
            // adjustWarningLevelToolStripMenuItem
            // 
            this.adjustWarningLevelToolStripMenuItem.Name = "adjustWarningLevelToolStripMenuItem";
            this.adjustWarningLevelToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.adjustWarningLevelToolStripMenuItem.Text = "Adjust Warning Level";
            this.adjustWarningLevelToolStripMenuItem.Click += new System.EventHandler(this.adjustWarningLevelToolStripMenuItem_Click);
            // 
            // eBToolStripMenuItem
            // 
            this.eBToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showWholeFolderToolStripMenuItem,
            this.showEbootOnlyToolStripMenuItem});
            this.eBToolStripMenuItem.Name = "eBToolStripMenuItem";
            this.eBToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.eBToolStripMenuItem.Text = "Eboot Size";
            // 
            // showWholeFolderToolStripMenuItem
            // 
            this.showWholeFolderToolStripMenuItem.Checked = true;
            this.showWholeFolderToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showWholeFolderToolStripMenuItem.Name = "showWholeFolderToolStripMenuItem";
            this.showWholeFolderToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.showWholeFolderToolStripMenuItem.Text = "Show Whole Folder";
            this.showWholeFolderToolStripMenuItem.Click += new System.EventHandler(this.showWholeFolderToolStripMenuItem_Click);
            // 
            // showEbootOnlyToolStripMenuItem
            // 
            this.showEbootOnlyToolStripMenuItem.Name = "showEbootOnlyToolStripMenuItem";
            this.showEbootOnlyToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.showEbootOnlyToolStripMenuItem.Text = "Show Eboot Only";
            this.showEbootOnlyToolStripMenuItem.Click += new System.EventHandler(this.showEbootOnlyToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(197, 6);
            // 
            // saveSettingsToIniFileToolStripMenuItem
            // 
            this.saveSettingsToIniFileToolStripMenuItem.Name = "saveSettingsToIniFileToolStripMenuItem";
            this.saveSettingsToIniFileToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.saveSettingsToIniFileToolStripMenuItem.Text = "Save Settings To Ini File";
            this.saveSettingsToIniFileToolStripMenuItem.Click += new System.EventHandler(this.saveSettingsToIniFileToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cleanUpCategoryFoldersToolStripMenuItem,
            this.cleanUpReadOnlyItemsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // cleanUpCategoryFoldersToolStripMenuItem
            // 
            this.cleanUpCategoryFoldersToolStripMenuItem.Name = "cleanUpCategoryFoldersToolStripMenuItem";
            this.cleanUpCategoryFoldersToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.cleanUpCategoryFoldersToolStripMenuItem.Text = "Clean Up Category Folders";
            this.cleanUpCategoryFoldersToolStripMenuItem.Click += new System.EventHandler(this.cleanUpCategoryFoldersToolStripMenuItem_Click);
            // 
            // cleanUpReadOnlyItemsToolStripMenuItem
            // 
            this.cleanUpReadOnlyItemsToolStripMenuItem.Name = "cleanUpReadOnlyItemsToolStripMenuItem";
            this.cleanUpReadOnlyItemsToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.cleanUpReadOnlyItemsToolStripMenuItem.Text = "Clean Up ReadOnly Items";
            this.cleanUpReadOnlyItemsToolStripMenuItem.Click += new System.EventHandler(this.cleanUpReadOnlyItemsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(111, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // lvISO
            // 
            this.lvISO.AllowDrop = true;
            this.lvISO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvISO.AutoArrange = false;
            this.lvISO.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTitle,
            this.chFilename,
            this.chSize,
            this.chDate,
            this.chCategory,
            this.chLocation,
            this.chLen,
            this.chLenW});
            this.lvISO.FullRowSelect = true;
            this.lvISO.GridLines = true;
            this.lvISO.Location = new System.Drawing.Point(12, 116);
            this.lvISO.MultiSelect = false;
            this.lvISO.Name = "lvISO";
            this.lvISO.Size = new System.Drawing.Size(774, 291);
            this.lvISO.SmallImageList = this.imgLThumbnail;
            this.lvISO.TabIndex = 6;
            this.lvISO.UseCompatibleStateImageBehavior = false;
            this.lvISO.View = System.Windows.Forms.View.Details;
            this.lvISO.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvISO_MouseDoubleClick);
            this.lvISO.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvISO_MouseClick);
            this.lvISO.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvISO_DragDrop);
            this.lvISO.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvISO_ColumnClick);
            this.lvISO.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvISO_DragEnter);
            this.lvISO.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvISO_KeyUp);
            this.lvISO.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvISO_ItemDrag);
            // 
            // chTitle
            // 
            this.chTitle.Text = "Title";
            this.chTitle.Width = 255;
            // 
            // chFilename
            // 
            this.chFilename.Tag = "tagFilename";
            this.chFilename.Text = "Filename";
            this.chFilename.Width = 275;
            // 
            // chSize
            // 
            this.chSize.Text = "Size";
            // 
            // chDate
            // 
            this.chDate.Text = "(Relevant) Date";
            this.chDate.Width = 125;
            // 
            // chCategory
            // 
            this.chCategory.Text = "Category";
            this.chCategory.Width = 95;
            // 
            // chLocation
            // 
            this.chLocation.Text = "Source";
            this.chLocation.Width = 65;
            // 
            // chLen
            // 
            this.chLen.Text = "Length";
            this.chLen.Width = 65;
            // 
            // chLenW
            // 
            this.chLenW.Text = ">";
            this.chLenW.Width = 30;
            // 
            // imgLThumbnail
            // 
            this.imgLThumbnail.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLThumbnail.ImageStream")));
            this.imgLThumbnail.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLThumbnail.Images.SetKeyName(0, "missing_icon_01.png");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeCategoryToolStripMenuItem,
            this.editFileNameToolStripMenuItem,
            this.reduceFilenameToWarningLengthToolStripMenuItem,
            this.showFileInfoToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(158, 92);
            // 
            // changeCategoryToolStripMenuItem
            // 
            this.changeCategoryToolStripMenuItem.Name = "changeCategoryToolStripMenuItem";
            this.changeCategoryToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.changeCategoryToolStripMenuItem.Text = "Change Category...";
            this.changeCategoryToolStripMenuItem.Click += new System.EventHandler(this.changeCategoryToolStripMenuItem_Click);
            // 
            // editFileNameToolStripMenuItem
            // 
            this.editFileNameToolStripMenuItem.Name = "editFileNameToolStripMenuItem";
            this.editFileNameToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.editFileNameToolStripMenuItem.Text = "Edit Filename...";
            this.editFileNameToolStripMenuItem.Click += new System.EventHandler(this.editFileNameToolStripMenuItem_Click);
            // 
            // reduceFilenameToWarningLengthToolStripMenuItem
            // 
            this.reduceFilenameToWarningLengthToolStripMenuItem.Name = "reduceFilenameToWarningLengthToolStripMenuItem";
            this.reduceFilenameToWarningLengthToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.reduceFilenameToWarningLengthToolStripMenuItem.Text = "Reduce Filename...";
            this.reduceFilenameToWarningLengthToolStripMenuItem.Click += new System.EventHandler(this.reduceFilenameToWarningLengthToolStripMenuItem_Click);
            // 
            // showFileInfoToolStripMenuItem
            // 
            this.showFileInfoToolStripMenuItem.Name = "showFileInfoToolStripMenuItem";
            this.showFileInfoToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.showFileInfoToolStripMenuItem.Text = "Show File Info...";
            this.showFileInfoToolStripMenuItem.Click += new System.EventHandler(this.showFileInfoToolStripMenuItem_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.pgbSaving);
            this.panel2.Controls.Add(this.btnUp);
            this.panel2.Controls.Add(this.btnDown);
            this.panel2.Controls.Add(this.cboCategories);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Location = new System.Drawing.Point(12, 75);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(669, 35);
            this.panel2.TabIndex = 3;
            // 
            // pgbSaving
            // 
            this.pgbSaving.Enabled = false;
            this.pgbSaving.Location = new System.Drawing.Point(474, 8);
            this.pgbSaving.Name = "pgbSaving";
            this.pgbSaving.Size = new System.Drawing.Size(185, 15);
            this.pgbSaving.TabIndex = 5;
            this.pgbSaving.Visible = false;
            // 
            // btnUp
            // 
            this.btnUp.Image = global::pspHBSortTool.Properties.Resources.imgUp;
            this.btnUp.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnUp.Location = new System.Drawing.Point(302, 4);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(72, 23);
            this.btnUp.TabIndex = 3;
            this.btnUp.Text = "Move Up";
            this.btnUp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Image = global::pspHBSortTool.Properties.Resources.imgDown;
            this.btnDown.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDown.Location = new System.Drawing.Point(380, 4);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(85, 23);
            this.btnDown.TabIndex = 4;
            this.btnDown.Text = "Move Down";
            this.btnDown.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // cboCategories
            // 
            this.cboCategories.FormattingEnabled = true;
            this.cboCategories.Location = new System.Drawing.Point(68, 5);
            this.cboCategories.Name = "cboCategories";
            this.cboCategories.Size = new System.Drawing.Size(121, 21);
            this.cboCategories.TabIndex = 1;
            this.cboCategories.SelectedIndexChanged += new System.EventHandler(this.cboCategories_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Categories:";
            // 
            // btnSave
            // 
            this.btnSave.Image = global::pspHBSortTool.Properties.Resources.SaveAll;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSave.Location = new System.Drawing.Point(195, 4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(101, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save Changes";
            this.btnSave.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(687, 34);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(99, 35);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnSortCat
            // 
            this.btnSortCat.Location = new System.Drawing.Point(687, 75);
            this.btnSortCat.Name = "btnSortCat";
            this.btnSortCat.Size = new System.Drawing.Size(99, 35);
            this.btnSortCat.TabIndex = 5;
            this.btnSortCat.Text = "Sort Categories";
            this.btnSortCat.UseVisualStyleBackColor = true;
            this.btnSortCat.Click += new System.EventHandler(this.btnSortCat_Click);
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.chkTargetBrowser);
            this.panel3.Location = new System.Drawing.Point(527, 34);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(154, 35);
            this.panel3.TabIndex = 2;
            // 
            // chkTargetBrowser
            // 
            this.chkTargetBrowser.AutoSize = true;
            this.chkTargetBrowser.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkTargetBrowser.Location = new System.Drawing.Point(3, 8);
            this.chkTargetBrowser.Name = "chkTargetBrowser";
            this.chkTargetBrowser.Size = new System.Drawing.Size(138, 17);
            this.chkTargetBrowser.TabIndex = 0;
            this.chkTargetBrowser.Text = "Target Content Browser";
            this.chkTargetBrowser.UseVisualStyleBackColor = true;
            this.chkTargetBrowser.Click += new System.EventHandler(this.chkTargetBrowser_Click);
            // 
            // Form_Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(798, 432);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.btnSortCat);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lvISO);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(806, 466);
            this.Name = "Form_Main";
            this.Text = "pspHBSortTool";
            this.Load += new System.EventHandler(this.Form_Main_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboDrive;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ListView lvISO;
        private System.Windows.Forms.ColumnHeader chFilename;
        private System.Windows.Forms.ColumnHeader chDate;
        private System.Windows.Forms.ColumnHeader chCategory;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox cboCategories;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnReload;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.ColumnHeader chLocation;
        private System.Windows.Forms.ColumnHeader chLen;
        private System.Windows.Forms.ColumnHeader chLenW;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnSortCat;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox chkTargetBrowser;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem adjustWarningLevelToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem saveSettingsToIniFileToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader chSize;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem changeCategoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editFileNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reduceFilenameToWarningLengthToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showWholeFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showEbootOnlyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cleanUpCategoryFoldersToolStripMenuItem;
        private System.Windows.Forms.ImageList imgLThumbnail;
        private System.Windows.Forms.ColumnHeader chTitle;
        private System.Windows.Forms.ToolStripMenuItem showFileInfoToolStripMenuItem;

        private System.Windows.Forms.ProgressBar pgbSaving;
        private System.Windows.Forms.ProgressBar pgbLoading;
        private System.Windows.Forms.ToolStripMenuItem cleanUpReadOnlyItemsToolStripMenuItem;
    }
}
