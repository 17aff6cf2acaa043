using System;
using System.Windows.Forms;

namespace pspHBSortTool
{
    public partial class Form_CategoryTool : Form
    {
        public Form_CategoryTool()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lists every category an item can be moved to; {Uncategorised} stays, as it is the
        /// source folder itself. A name typed in that is not listed becomes a new CAT_ folder.
        /// </summary>
        private void Form_CategoryTool_Load(object sender, EventArgs e)
        {
            foreach (HBCategory hbc in ((Form_Main)this.Owner).arrCatCopy)
            {
                if (hbc.DisplayName != "{All Items}")
                {
                    cboCategory.Items.Add(hbc.DisplayName);
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ((Form_Main)this.Owner).sChosenCategory = cboCategory.Text;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
