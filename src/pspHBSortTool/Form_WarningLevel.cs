/*
 * Lets the user edit the owner's warning level. On load it copies Form_Main.iNewWarningLevel into
 * the numeric box. OK writes the box value back and closes the form, and Cancel closes it without
 * writing.
 */
using System;
using System.Windows.Forms;

namespace pspHBSortTool
{
    public partial class Form_WarningLevel : Form
    {
        public Form_WarningLevel()
        {
            InitializeComponent();
        }

        private void Form_WarningLevel_Load(object sender, EventArgs e)
        {
            // Owner must be a Form_Main, or this cast throws. A level outside the box's Minimum to
            // Maximum range makes the Value assignment throw.
            nudWarningLevel.Value = ((Form_Main)this.Owner).iNewWarningLevel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ((Form_Main)this.Owner).iNewWarningLevel = (int)nudWarningLevel.Value;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
