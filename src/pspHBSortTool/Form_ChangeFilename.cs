/*
 * Edits a file name passed in and out through the owner's sChosenFilename. Load fills the box from
 * it, OK writes the text back, and Cancel clears it to "" (the same value OK gives for an emptied
 * box).
 */
using System;
using System.Windows.Forms;

namespace pspHBSortTool
{
    public partial class Form_ChangeFilename : Form
    {
        public Form_ChangeFilename()
        {
            InitializeComponent();
        }

        private void Form_ChangeFilename_Load(object sender, EventArgs e)
        {
            txtFilename.Text = ((Form_Main)this.Owner).sChosenFilename;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ((Form_Main)this.Owner).sChosenFilename = txtFilename.Text;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            ((Form_Main)this.Owner).sChosenFilename = "";
            this.Close();
        }
    }
}
