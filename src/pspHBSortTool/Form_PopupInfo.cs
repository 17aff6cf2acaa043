/*
 * Dialog whose public picture box and two lists are filled elsewhere; its own code only closes it.
 */
using System;
using System.Windows.Forms;

namespace pspHBSortTool
{
    public partial class Form_PopupInfo : Form
    {
        public Form_PopupInfo()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
