/*
 * Checks that the main window opens with the tool's name and version as its title, and that its
 * drive list already offers the root entry before any stick is added.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace pspHBSortTool.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowStartsWithTitleAndDriveList()
        {
            Application.EnableVisualStyles();
            using (TestStick stick = new TestStick())
            {
                stick.Form = new Form_Main();
                stick.Form.Show();
                Assert.Equal("pspHBSortTool v" + typeof(Form_Main).Assembly.GetName().Version.ToString(2), stick.Form.Text);
                Assert.Contains("/", stick.Field<ComboBox>("cboDrive").Items.Cast<object>().Select(o => o.ToString()));
            }
        }
    }
}
