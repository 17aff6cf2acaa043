/*
 * Exercises reordering and saving. Rows are moved up, down and by drag and drop, then the order is
 * saved as folder or eboot times and read back after a reload, so disk and grid order are checked
 * together. FolderItems keeps only names without a dot, which drops the ISO and CSO files. The
 * save, rollback and content-browser cases then check times on the remaining folders.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace pspHBSortTool.Tests
{
    public class SaveTests
    {
        private static string[] FolderItems(TestStick stick)
        {
            // A dot marks a file item such as GAME.iso; the sample folder names contain none.
            return stick.Names().Where(n => !n.Contains(".")).ToArray();
        }

        /// <summary>
        /// HOMEBREW and SPLIT% sit at positions 2 and 3, after the two file items. Up swaps SPLIT%
        /// into 2 and down swaps it back to 3, with the selection following it. Up on row 0 changes
        /// nothing and keeps row 0 selected.
        /// </summary>
        [Fact]
        public void MoveUpAndDownSwapWithTheNeighbourAndKeepTheSelection()
        {
            using (TestStick stick = new TestStick().Build())
            {
                stick.Open();
                Assert.Equal(new[] { "HOMEBREW", "SPLIT%" }, stick.Names().Skip(2).Take(2));
                stick.Select("SPLIT%");
                stick.Click("btnUp_Click");
                Assert.Equal(new[] { "SPLIT%", "HOMEBREW" }, stick.Names().Skip(2).Take(2));
                Assert.Equal(2, stick.Grid.SelectedIndices[0]);
                stick.Click("btnDown_Click");
                Assert.Equal(new[] { "HOMEBREW", "SPLIT%" }, stick.Names().Skip(2).Take(2));
                Assert.Equal(3, stick.Grid.SelectedIndices[0]);

                string[] before = stick.Names().ToArray();
                stick.Grid.Items[0].Selected = true;
                stick.Click("btnUp_Click");
                Assert.Equal(before, stick.Names());
                Assert.Equal(0, stick.Grid.SelectedIndices[0]);
            }
        }

        /// <summary>
        /// The drop point is five pixels in from the left and halfway down the HOMEBREW row, turned
        /// into screen coordinates. It places the selected RPG at HOMEBREW's position, pushes the
        /// rest down and reselects RPG at grid index 2.
        /// </summary>
        [Fact]
        public void DragAndDropMovesTheItemToTheDropRow()
        {
            using (TestStick stick = new TestStick().Build())
            {
                stick.Open();
                stick.Select("RPG");
                Rectangle r = stick.Row("HOMEBREW").Bounds;
                Point p = stick.Grid.PointToScreen(new Point(r.Left + 5, r.Top + r.Height / 2));
                stick.Call("lvISO_DragDrop", stick.Grid, new DragEventArgs(null, 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move));
                Assert.Equal(new[] { "RPG", "HOMEBREW", "SPLIT%", "NO_EBOOT_FOLDER_WITH_A_NAME_LONGER_THAN_40" }, FolderItems(stick));
                Assert.Equal(2, stick.Grid.SelectedIndices[0]);
            }
        }

        /// <summary>
        /// After RPG is moved up and saved with no windows shown, folder times fall by 60 seconds
        /// per row in grid order, starting near now. The SPLIT twin is dated one month before
        /// SPLIT%, and a reload lists the same order.
        /// </summary>
        [Fact]
        public void SaveWritesFolderTimesNewestFirstAndTheSplitTwinAMonthEarlier()
        {
            using (TestStick stick = new TestStick().Build())
            {
                stick.Open();
                stick.Select("RPG");
                stick.Click("btnUp_Click");
                string[] order = FolderItems(stick);
                Assert.Empty(TestStick.Answering(() => stick.Click("btnSave_Click")));
                // RPG lives inside CAT_RPG, so its path gains that folder; the other items sit
                // directly in PSP/GAME.
                DateTime[] times = order.Select(n => Directory.GetLastWriteTime(stick.Root + "PSP/GAME/" + (n == "RPG" ? "CAT_RPG/" : "") + n)).ToArray();
                for (int i = 1; i < times.Length; i++)
                {
                    // Earlier rows are newer: each gap, previous minus next, must be 60 seconds.
                    Assert.Equal(60, (times[i - 1] - times[i]).TotalSeconds, 0);
                }
                Assert.True(times[0] > DateTime.Now.AddMinutes(-5));
                Assert.Equal(Directory.GetLastWriteTime(stick.Root + "PSP/GAME/SPLIT%").AddMonths(-1), Directory.GetLastWriteTime(stick.Root + "PSP/GAME/SPLIT"));

                stick.Click("btnReload_Click");
                Assert.Equal(order, FolderItems(stick));
            }
        }

        /// <summary>
        /// With the content-browser target the times run the other way, rising 60 seconds per row,
        /// and are written on each eboot.pbp. The folder without an eboot is left out, and a
        /// read-only eboot raises one prompt answered Yes. That file is read-only again afterwards.
        /// </summary>
        [Fact]
        public void SaveToTheContentBrowserWritesRisingEbootTimesAndAsksAboutReadOnlyItems()
        {
            using (TestStick stick = new TestStick().Build())
            {
                new FileInfo(stick.Root + "PSP/GAME/HOMEBREW/eboot.pbp").IsReadOnly = true;
                stick.Open();
                // Setting Checked does not raise the Click event, so the handler is called by
                // name.
                stick.Field<CheckBox>("chkTargetBrowser").Checked = true;
                stick.Click("chkTargetBrowser_Click");
                stick.Select("RPG");
                stick.Click("btnUp_Click");
                string[] order = FolderItems(stick).Where(n => !n.StartsWith("NO_EBOOT")).ToArray();
                Assert.Equal(new[] { "Update ReadOnly Files?" }, TestStick.Answering(() => stick.Click("btnSave_Click"), TestStick.Press("Yes")));
                DateTime[] times = order.Select(n => File.GetLastWriteTime(stick.Root + "PSP/GAME/" + (n == "RPG" ? "CAT_RPG/" : "") + n + "/eboot.pbp")).ToArray();
                for (int i = 1; i < times.Length; i++)
                {
                    Assert.Equal(60, (times[i] - times[i - 1]).TotalSeconds, 0);
                }
                Assert.True(new FileInfo(stick.Root + "PSP/GAME/HOMEBREW/eboot.pbp").IsReadOnly);

                stick.Click("btnReload_Click");
                Assert.Equal(order, FolderItems(stick).Where(n => !n.StartsWith("NO_EBOOT")));
            }
        }

        /// <summary>
        /// Deleting the RPG folder makes the save fail partway. Two Problem Updating boxes follow,
        /// the first answered No and the second OK. The times already written are then put back:
        /// HOMEBREW to OldDate and SPLIT to one minute before it.
        /// </summary>
        [Fact]
        public void RollbackPutsBackTheTimesAlreadyWritten()
        {
            using (TestStick stick = new TestStick().Build())
            {
                stick.Open();
                Directory.Delete(stick.Root + "PSP/GAME/CAT_RPG/RPG", true);
                Assert.Equal(new[] { "Problem Updating", "Problem Updating" }, TestStick.Answering(() => stick.Click("btnSave_Click"), TestStick.Press("No"), TestStick.Press("OK")));
                Assert.Equal(TestStick.OldDate, Directory.GetLastWriteTime(stick.Root + "PSP/GAME/HOMEBREW"));
                Assert.Equal(TestStick.OldDate.AddMinutes(-1), Directory.GetLastWriteTime(stick.Root + "PSP/GAME/SPLIT"));
            }
        }

        /// <summary>
        /// Ticking the target writes Target=ContentBrowser to the ini at once, reloads HOMEBREW
        /// with its eboot.pbp date instead of the folder's, and disables the category sort button.
        /// </summary>
        [Fact]
        public void TargetContentBrowserIsWrittenToTheIniAndReloadsWithEbootDates()
        {
            try
            {
                File.WriteAllText(TestStick.IniPath, "WarningLength=40\n");
                using (TestStick stick = new TestStick().Build())
                {
                    File.SetLastWriteTime(stick.Root + "PSP/GAME/HOMEBREW/eboot.pbp", new DateTime(2021, 6, 1, 8, 0, 0));
                    stick.Open();
                    stick.Field<CheckBox>("chkTargetBrowser").Checked = true;
                    stick.Click("chkTargetBrowser_Click");
                    Assert.Contains("Target=ContentBrowser", File.ReadAllText(TestStick.IniPath));
                    Assert.StartsWith(new DateTime(2021, 6, 1).ToShortDateString(), stick.Row("HOMEBREW").SubItems[3].Text);
                    Assert.False(stick.Field<Button>("btnSortCat").Enabled);
                }
            }
            finally
            {
                File.Delete(TestStick.IniPath);
            }
        }
    }
}
