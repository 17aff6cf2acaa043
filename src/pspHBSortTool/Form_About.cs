using System;
using System.Windows.Forms;

namespace pspHBSortTool
{
    public partial class Form_About : Form
    {
        public Form_About()
        {
            InitializeComponent();
        }

        private void Form_About_Load(object sender, EventArgs e)
        {
            // The main window's title already holds the program's title and version.
            lblTitle.Text = this.Owner.Text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
