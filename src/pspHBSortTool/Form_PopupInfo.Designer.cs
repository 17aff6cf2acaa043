namespace pspHBSortTool
{
    partial class Form_PopupInfo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.pbxIcon0 = new System.Windows.Forms.PictureBox();
            this.lvFileInfo = new System.Windows.Forms.ListView();
            this.chFileKey = new System.Windows.Forms.ColumnHeader();
            this.chFileValue = new System.Windows.Forms.ColumnHeader();
            this.lvHBInfo = new System.Windows.Forms.ListView();
            this.chHBKey = new System.Windows.Forms.ColumnHeader();
            this.chHBValue = new System.Windows.Forms.ColumnHeader();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon0)).BeginInit();
            this.SuspendLayout();
            // 
            // pbxIcon0
            // 
            this.pbxIcon0.BackColor = System.Drawing.Color.Transparent;
            this.pbxIcon0.Location = new System.Drawing.Point(12, 12);
            this.pbxIcon0.Name = "pbxIcon0";
            this.pbxIcon0.Size = new System.Drawing.Size(144, 80);
            this.pbxIcon0.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxIcon0.TabIndex = 0;
            this.pbxIcon0.TabStop = false;
            // 
            // lvFileInfo
            // 
            this.lvFileInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFileKey,
            this.chFileValue});
            this.lvFileInfo.FullRowSelect = true;
            this.lvFileInfo.Location = new System.Drawing.Point(12, 104);
            this.lvFileInfo.Name = "lvFileInfo";
            this.lvFileInfo.Size = new System.Drawing.Size(460, 105);
            this.lvFileInfo.TabIndex = 1;
            this.lvFileInfo.UseCompatibleStateImageBehavior = false;
            this.lvFileInfo.View = System.Windows.Forms.View.Details;
            // 
            // chFileKey
            // 
            this.chFileKey.Text = "File";
            this.chFileKey.Width = 120;
            // 
            // chFileValue
            // 
            this.chFileValue.Text = "Value";
            this.chFileValue.Width = 320;
            // 
            // lvHBInfo
            // 
            this.lvHBInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chHBKey,
            this.chHBValue});
            this.lvHBInfo.FullRowSelect = true;
            this.lvHBInfo.Location = new System.Drawing.Point(12, 215);
            this.lvHBInfo.Name = "lvHBInfo";
            this.lvHBInfo.Size = new System.Drawing.Size(460, 105);
            this.lvHBInfo.TabIndex = 2;
            this.lvHBInfo.UseCompatibleStateImageBehavior = false;
            this.lvHBInfo.View = System.Windows.Forms.View.Details;
            // 
            // chHBKey
            // 
            this.chHBKey.Text = "PARAM.SFO";
            this.chHBKey.Width = 120;
            // 
            // chHBValue
            // 
            this.chHBValue.Text = "Value";
            this.chHBValue.Width = 320;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(397, 326);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // Form_PopupInfo
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(484, 361);
            this.Controls.Add(this.pbxIcon0);
            this.Controls.Add(this.lvFileInfo);
            this.Controls.Add(this.lvHBInfo);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_PopupInfo";
            this.ShowInTaskbar = false;
            this.Text = "File Information";
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon0)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.PictureBox pbxIcon0;
        public System.Windows.Forms.ListView lvFileInfo;
        private System.Windows.Forms.ColumnHeader chFileKey;
        private System.Windows.Forms.ColumnHeader chFileValue;
        public System.Windows.Forms.ListView lvHBInfo;
        private System.Windows.Forms.ColumnHeader chHBKey;
        private System.Windows.Forms.ColumnHeader chHBValue;
        private System.Windows.Forms.Button btnClose;
    }
}
