/*
 * Drives Form_Main's dialogs through a TestStick fixture whose files live under stick.Root, mostly
 * with the sample items that Build creates. Each test opens the main form, selects a row by name,
 * invokes a handler by its method name and answers the windows that appear with scripted actions,
 * one action per window in order. It then checks folders on disk and the grid rows. The string
 * arrays compared with Answering's result are the titles of the windows that came up, in order.
 * Type builds the most common answer: fill one named control, then press a button.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace pspHBSortTool.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// The returned delegate writes the text before pressing the button, so the dialog's OK
        /// handler sees the new value.
        /// </summary>
        private static Action<Form> Type(string control, string text, string button)
        {
            return delegate(Form f)
            {
                TestStick.Control<Control>(f, control).Text = text;
                TestStick.Press(button)(f);
            };
        }

        /// <summary>
        /// Moving HOMEBREW to ACTION renames it into CAT_ACTION and updates the grid. Moving SPLIT%
        /// to RPG carries its twin folder SPLIT along. A move onto a category that already holds a
        /// HOMEBREW folder shows a problem box and leaves the item where it was.
        /// </summary>
        [Fact]
        public void ChangeCategoryMovesItemAndSplitTwinAndRefusesAClash()
        {
            using (TestStick stick = new TestStick().Build())
            {
                stick.Open();
                stick.Select("HOMEBREW");
                Assert.Equal(new[] { "Choose A Category..." }, TestStick.Answering(() => stick.Click("changeCategoryToolStripMenuItem_Click"), Type("cboCategory", "ACTION", "btnOK")));
                Assert.True(Directory.Exists(stick.Root + "PSP/GAME/CAT_ACTION/HOMEBREW"));
                // Sub-item 4 of a row is the category column.
                Assert.Equal("ACTION", stick.Row("HOMEBREW").SubItems[4].Text);

                stick.Select("SPLIT%");
                TestStick.Answering(() => stick.Click("changeCategoryToolStripMenuItem_Click"), Type("cboCategory", "RPG", "btnOK"));
                Assert.True(Directory.Exists(stick.Root + "PSP/GAME/CAT_RPG/SPLIT%"));
                Assert.True(Directory.Exists(stick.Root + "PSP/GAME/CAT_RPG/SPLIT"));
                // The twin is gone from PSP/GAME, so both halves of the split item moved together.
                Assert.False(Directory.Exists(stick.Root + "PSP/GAME/SPLIT"));

                // Plants a second HOMEBREW inside CAT_RPG and reloads, so the name clash exists
                // before the next move is tried.
                stick.Homebrew("PSP/GAME/CAT_RPG/HOMEBREW", "Clash", 5);
                stick.Click("btnReload_Click");
                stick.Select("HOMEBREW");
                // Two answers for two windows: the category chooser, then the error box dismissed
                // with OK.
                Assert.Equal(new[] { "Choose A Category...", "Problem Changing Category" }, TestStick.Answering(() => stick.Click("changeCategoryToolStripMenuItem_Click"), Type("cboCategory", "RPG", "btnOK"), TestStick.Press("OK")));
                Assert.True(Directory.Exists(stick.Root + "PSP/GAME/CAT_ACTION/HOMEBREW"));
            }
        }

        /// <summary>
        /// Renaming SPLIT% renames both SPLIT% and its twin SPLIT. Renaming HOMEBREW to RENAMED
        /// then fails, because the twin already took PSP/GAME/RENAMED. An empty name leaves
        /// GAME.iso untouched.
        /// </summary>
        [Fact]
        public void EditFileNameRenamesAndAnEmptyNameChangesNothing()
        {
            using (TestStick stick = new TestStick().Build())
            {
                stick.Open();
                stick.Select("SPLIT%");
                TestStick.Answering(() => stick.Click("editFileNameToolStripMenuItem_Click"), Type("txtFilename", "RENAMED", "btnOK"));
                Assert.True(Directory.Exists(stick.Root + "PSP/GAME/RENAMED%"));
                Assert.True(Directory.Exists(stick.Root + "PSP/GAME/RENAMED"));
                Assert.NotNull(stick.Row("RENAMED%"));

                stick.Select("HOMEBREW");
                Assert.Equal(new[] { "Choose A Filename...", "Problem Changing Filename" }, TestStick.Answering(() => stick.Click("editFileNameToolStripMenuItem_Click"), Type("txtFilename", "RENAMED", "btnOK"), TestStick.Press("OK")));
                Assert.True(Directory.Exists(stick.Root + "PSP/GAME/HOMEBREW"));

                stick.Select("GAME.iso");
                TestStick.Answering(() => stick.Click("editFileNameToolStripMenuItem_Click"), Type("txtFilename", "", "btnOK"));
                Assert.True(File.Exists(stick.Root + "ISO/GAME.iso"));
                // Six rows is the sample count after loading, so the empty rename neither added
                // nor lost an item.
                Assert.Equal(6, stick.Grid.Items.Count);
            }
        }

        /// <summary>
        /// The 42-character name keeps its first 35 characters plus the five of [...], making 40.
        /// Its length column (6) then reads 40 chars and the warning flag (7) is cleared.
        /// </summary>
        [Fact]
        public void ReduceFilenameCutsTheNameToTheWarningLength()
        {
            using (TestStick stick = new TestStick().Build())
            {
                stick.Open();
                stick.Select("NO_EBOOT_FOLDER_WITH_A_NAME_LONGER_THAN_40");
                stick.Click("reduceFilenameToWarningLengthToolStripMenuItem_Click");
                Assert.True(Directory.Exists(stick.Root + "PSP/GAME/NO_EBOOT_FOLDER_WITH_A_NAME_LONGER_[...]"));
                Assert.Equal(new[] { "40 chars", "" }, new[] { 6, 7 }.Select(i => stick.Row("NO_EBOOT_FOLDER_WITH_A_NAME_LONGER_[...]").SubItems[i].Text).ToArray());

                // A category name that leaves no room for "[...]" keeps the name as it is.
                Directory.CreateDirectory(stick.Root + "PSP/GAME/CAT_CATEGORY_NAME_OF_THIRTY_SIX_CHAR/FOLDER");
                stick.Click("btnReload_Click");
                stick.Select("FOLDER");
                stick.Click("reduceFilenameToWarningLengthToolStripMenuItem_Click");
                // CAT_CATEGORY_NAME_OF_THIRTY_SIX_CHAR plus the separator uses 37 of the 40
                // characters, leaving 3, fewer than the five that [...] needs.
                Assert.True(Directory.Exists(stick.Root + "PSP/GAME/CAT_CATEGORY_NAME_OF_THIRTY_SIX_CHAR/FOLDER"));
            }
        }

        /// <summary>
        /// Setting the level to 9 flags CSOGAME.cso, at 11 characters, in column 7. HOMEBREW, at 8
        /// characters, stays unflagged.
        /// </summary>
        [Fact]
        public void AdjustWarningLevelRecomputesTheFlags()
        {
            using (TestStick stick = new TestStick().Build())
            {
                stick.Open();
                Assert.Equal("", stick.Row("CSOGAME.cso").SubItems[7].Text);
                TestStick.Answering(() => stick.Click("adjustWarningLevelToolStripMenuItem_Click"), Type("nudWarningLevel", "9", "btnOK"));
                Assert.Equal("X", stick.Row("CSOGAME.cso").SubItems[7].Text);
                Assert.Equal("", stick.Row("HOMEBREW").SubItems[7].Text);
            }
        }

        /// <summary>
        /// The info popup for GAME.iso lists five PARAM.SFO rows, read here as name=value. With
        /// IncludePic1=Yes in the ini, pressing Return on a row opens the same popup with both the
        /// icon and the PIC1 background loaded.
        /// </summary>
        [Fact]
        public void FileInformationShowsTheParamSfoRows()
        {
            using (TestStick stick = new TestStick().Build())
            {
                stick.Open();
                stick.Select("GAME.iso");
                string[] rows = null;
                TestStick.Answering(() => stick.Click("showFileInfoToolStripMenuItem_Click"), delegate(Form f)
                {
                    rows = ((Form_PopupInfo)f).lvHBInfo.Items.Cast<ListViewItem>().Select(lvi => lvi.SubItems[0].Text + "=" + lvi.SubItems[1].Text).ToArray();
                    TestStick.Press("Close")(f);
                });
                Assert.Equal(new[] { "TITLE=Iso Game", "DISC_ID=ULUS10001", "PSP_SYSTEM_VER=1.50", "CATEGORY=MG", "PARENTAL_LEVEL=1" }, rows);
            }
            // The ini is written before Build and Open so it is in place when the form opens. It
            // is deleted in finally so a failing assert leaves no settings behind for other tests.
            try
            {
                File.WriteAllText(TestStick.IniPath, "IncludePic1=Yes\n");
                using (TestStick stick = new TestStick().Build())
                {
                    stick.Open();
                    stick.Select("HOMEBREW");
                    bool[] images = null;
                    // Return is sent through the grid's KeyUp handler rather than the menu
                    // handler.
                    TestStick.Answering(() => stick.Call("lvISO_KeyUp", stick.Grid, new KeyEventArgs(Keys.Return)), delegate(Form f)
                    {
                        images = new[] { ((Form_PopupInfo)f).pbxIcon0.Image != null, f.BackgroundImage != null };
                        TestStick.Press("Close")(f);
                    });
                    Assert.Equal(new[] { true, true }, images);
                }
            }
            finally
            {
                File.Delete(TestStick.IniPath);
            }
        }

        /// <summary>
        /// CAT_RPG is dated newer than CAT_ACTION in both sources, so the sort dialog lists RPG
        /// first. Moving ACTION up and saving stamps ACTION one minute after RPG in both ISO and
        /// PSP/GAME, close to now, and the form's in-memory category copy takes the new date.
        /// </summary>
        [Fact]
        public void SortCategoriesWritesTheNewOrderToEverySource()
        {
            using (TestStick stick = new TestStick().Build())
            {
                Directory.CreateDirectory(stick.Root + "ISO/CAT_ACTION");
                Directory.CreateDirectory(stick.Root + "PSP/GAME/CAT_ACTION");
                foreach (string sSource in new[] { "ISO/", "PSP/GAME/" })
                {
                    // RPG keeps OldDate and ACTION gets a day earlier, so newest first reads RPG,
                    // ACTION.
                    Directory.SetLastWriteTime(stick.Root + sSource + "CAT_RPG", TestStick.OldDate);
                    Directory.SetLastWriteTime(stick.Root + sSource + "CAT_ACTION", TestStick.OldDate.AddDays(-1));
                }
                stick.Open();
                string[] listed = null;
                TestStick.Answering(() => stick.Click("btnSortCat_Click"), delegate(Form f)
                {
                    ListBox lbCategories = TestStick.Control<ListBox>(f, "lbCategories");
                    listed = lbCategories.Items.Cast<string>().ToArray();
                    lbCategories.SelectedIndex = 1;
                    TestStick.Press("btnUp")(f);
                    TestStick.Press("btnSave")(f);
                });
                Assert.Equal(new[] { "RPG", "ACTION" }, listed);
                foreach (string sSource in new[] { "ISO/", "PSP/GAME/" })
                {
                    DateTime dtAction = Directory.GetLastWriteTime(stick.Root + sSource + "CAT_ACTION");
                    // Sixty seconds apart, compared after rounding to zero decimals, so 59.6
                    // seconds would also pass.
                    Assert.Equal(60, (dtAction - Directory.GetLastWriteTime(stick.Root + sSource + "CAT_RPG")).TotalSeconds, 0);
                    Assert.True(dtAction > DateTime.Now.AddMinutes(-5));
                }
                // arrCatCopy is read straight off the form; its ACTION entry must carry the date
                // just written to the ISO folder.
                Assert.Equal(Directory.GetLastWriteTime(stick.Root + "ISO/CAT_ACTION"), stick.Form.arrCatCopy.Cast<HBCategory>().Single(c => c.DisplayName == "ACTION").Date);
            }
            // This stick skips Build and holds only an uncategorised homebrew folder, so there are
            // no categories and the sort button only shows a No Categories box.
            using (TestStick stick = new TestStick())
            {
                stick.Homebrew("PSP/GAME/HOMEBREW", "Homebrew", 0);
                stick.Open();
                Assert.Equal(new[] { "No Categories" }, TestStick.Answering(() => stick.Click("btnSortCat_Click")));
            }
        }

        [Fact]
        public void AboutShowsTitleAndVersion()
        {
            using (TestStick stick = new TestStick())
            {
                stick.Open();
                string shown = null;
                TestStick.Answering(() => stick.Click("aboutToolStripMenuItem_Click"), delegate(Form f)
                {
                    shown = TestStick.Control<Label>(f, "lblTitle").Text;
                    TestStick.Press("OK")(f);
                });
                // The about title is the program name, then v, then the first two parts of the
                // assembly version: 1.4 for 1.4.0.0.
                Assert.Equal("pspHBSortTool v" + typeof(Form_Main).Assembly.GetName().Version.ToString(2), shown);
            }
        }
    }
}
