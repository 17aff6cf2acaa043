/*
 * Checks what loading shows and what the readers underneath return. This covers the sample items
 * with their title, size, category, type, length and warning columns, and the ciso reader's header
 * and index checks. It also covers DecodeParamSfo on whole and cut data, a PBP with broken
 * offsets, the category filter and column sort, the two size modes, and reading and saving the ini
 * settings. Private handlers and controls are reached by name through stick.Call and stick.Field.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using libCiso;
using Xunit;

namespace pspHBSortTool.Tests
{
    public class LoadTests
    {
        /// <summary>
        /// Each of the six names appears once. The CSO row shows its PARAM.SFO title, type ISO and
        /// the uncategorised label. The category box starts with its two fixed entries, and
        /// GAME.iso points at a real thumbnail, not slot 0.
        /// </summary>
        [Fact]
        public void LoadingListsEachItemOnceWithItsDetails()
        {
            using (TestStick stick = new TestStick().Build())
            {
                stick.Open();
                Assert.Equal(new[] { "CSOGAME.cso", "GAME.iso", "HOMEBREW", "NO_EBOOT_FOLDER_WITH_A_NAME_LONGER_THAN_40", "RPG", "SPLIT%" }, stick.Names().OrderBy(n => n).ToArray());
                Assert.Equal(new[] { "Cso Game", "ISO", "{Uncategorised}" }, new[] { stick.Row("CSOGAME.cso").SubItems[0].Text, stick.Row("CSOGAME.cso").SubItems[5].Text, stick.Row("CSOGAME.cso").SubItems[4].Text });
                Assert.Equal("Iso Game", stick.Row("GAME.iso").SubItems[0].Text);
                // Columns 1 and 3 (name and date) are skipped. The rest read title Rpg, 1 mb,
                // category RPG, type GAME, 11 chars for CAT_RPG/RPG, and no warning flag.
                Assert.Equal(new[] { "Rpg", "1 mb", "RPG", "GAME", "11 chars", "" }, stick.Row("RPG").SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).Where((s, i) => i != 1 && i != 3).ToArray());
                Assert.Equal("Split", stick.Row("SPLIT%").SubItems[0].Text);
                // A folder without an eboot shows the placeholder title and 0 mb. Its 42
                // characters exceed the 40 that the reduce test cuts names to, so column 7 holds
                // X.
                Assert.Equal(new[] { "{no eboot file}", "0 mb", "42 chars", "X" }, new[] { 0, 2, 6, 7 }.Select(i => stick.Row("NO_EBOOT_FOLDER_WITH_A_NAME_LONGER_THAN_40").SubItems[i].Text).ToArray());
                Assert.Equal(new object[] { "{All Items}", "{Uncategorised}", "RPG" }, stick.Field<ComboBox>("cboCategories").Items.Cast<object>().ToArray());
                // Six images for six rows, with slot 0 counted among them.
                Assert.Equal(6, stick.Field<ImageList>("imgLThumbnail").Images.Count);
                Assert.NotEqual(0, stick.Row("GAME.iso").ImageIndex);
            }
        }

        /// <summary>
        /// Builds a CSO from an image that holds an icon and a PARAM.SFO. A good file must yield
        /// both byte for byte and no PIC1. A changed magic byte and a 20-byte file must both fail
        /// the header check.
        /// </summary>
        [Fact]
        public void CsoReaderChecksHeaderAndIndexAndReadsIconAndParamSfo()
        {
            using (TestStick stick = new TestStick())
            {
                byte[] icon0 = TestStick.Png(Color.Blue);
                byte[] sfo = TestStick.Sfo("Cso Game", "ULES00002", "2.00");
                byte[] cso = TestStick.Cso(TestStick.RawImage(icon0, sfo), 20, 4);
                stick.File("good.cso", cso);
                ciso good = new ciso(stick.Root + "good.cso");
                MemoryStream msIcon, msPic1, msParamSfo;
                Assert.True(good.GetIconAndParamSfo(out msIcon, out msParamSfo));
                Assert.Equal(icon0, msIcon.ToArray());
                Assert.Equal(sfo, msParamSfo.ToArray());
                Assert.True(good.GetIconPic1AndParamSfo(out msIcon, out msPic1, out msParamSfo));
                Assert.Equal(new object[] { icon0, null, sfo }, new object[] { msIcon.ToArray(), msPic1, msParamSfo.ToArray() });

                byte[] badMagic = (byte[])cso.Clone();
                badMagic[0] = (byte)'X';
                stick.File("magic.cso", badMagic);
                Assert.False(new ciso(stick.Root + "magic.cso").ValidHeader);

                stick.File("short.cso", cso.Take(20).ToArray());
                Assert.False(new ciso(stick.Root + "short.cso").ValidHeader);

                // The 24-byte CISO header survives along with only ten four-byte index entries, so
                // the header passes but the index and the read fail.
                stick.File("index.cso", cso.Take(24 + 10 * 4).ToArray());
                ciso cutIndex = new ciso(stick.Root + "index.cso");
                Assert.True(cutIndex.ValidHeader);
                Assert.False(cutIndex.ValidIndex);
                Assert.False(cutIndex.GetIconAndParamSfo(out msIcon, out msParamSfo));
            }
        }

        /// <summary>
        /// A whole PARAM.SFO block decodes to title, disc id, system version, category MG and
        /// parental level 1. A stream that stops where the value table begins returns false.
        /// </summary>
        [Fact]
        public void DecodeParamSfoNeedsTheWholeBlock()
        {
            using (TestStick stick = new TestStick())
            {
                stick.Open();
                byte[] sfo = TestStick.Sfo("Title", "ULUS10001", "1.50");
                // The method is called by reflection, so its out ParamSfo comes back in args[1]
                // after the call.
                object[] args = { new MemoryStream(sfo), null };
                Assert.True((bool)stick.Call("DecodeParamSfo", args));
                ParamSfo ps = (ParamSfo)args[1];
                Assert.Equal(new object[] { "Title", "ULUS10001", "1.50", "MG", 1 }, new object[] { ps.psTitle, ps.psDiscId, ps.psSystemVer, ps.psCategory, ps.psParentalLevel });

                // Cut where the value table starts: no values, so nothing is decoded.
                int iOffsetValues = BitConverter.ToInt32(sfo, 12);
                args = new object[] { new MemoryStream(sfo, 0, iOffsetValues), null };
                Assert.False((bool)stick.Call("DecodeParamSfo", args));
                // Even on failure the out value is a ParamSfo holding the placeholder title, not
                // null.
                Assert.Equal("{not found}", ((ParamSfo)args[1]).psTitle);
            }
        }

        /// <summary>
        /// The PARAM.SFO offset at byte 8 is set to the file length and the offset at byte 16 to
        /// 40, so the offsets no longer rise. The folder still loads as a row, but with the
        /// placeholder title and the missing-icon slot 0.
        /// </summary>
        [Fact]
        public void PbpWhoseOffsetsDoNotRiseLoadsWithoutTitleOrIcon()
        {
            using (TestStick stick = new TestStick())
            {
                byte[] pbp = TestStick.Pbp(TestStick.Sfo("Bad", "X", "1"), TestStick.Png(Color.Green), new byte[0]);
                BitConverter.GetBytes(pbp.Length).CopyTo(pbp, 8);
                BitConverter.GetBytes(40).CopyTo(pbp, 16);
                stick.File("PSP/GAME/BAD/eboot.pbp", pbp);
                stick.Open();
                Assert.Equal("{not found}", stick.Row("BAD").SubItems[0].Text);
                Assert.Equal(0, stick.Row("BAD").ImageIndex);
            }
        }

        /// <summary>
        /// Choosing RPG filters the grid to that category, and the filter survives a reload.
        /// Clicking the filename column once sorts by upper-cased ordinal text and marks the header
        /// [&gt;]. A second click reverses the order and marks it [&lt;].
        /// </summary>
        [Fact]
        public void CategoryFilterAndColumnSort()
        {
            using (TestStick stick = new TestStick().Build())
            {
                stick.Open();
                ComboBox cboCategories = stick.Field<ComboBox>("cboCategories");
                cboCategories.SelectedItem = "RPG";
                Assert.Equal(new[] { "RPG" }, stick.Names());
                stick.Click("btnReload_Click");
                Assert.Equal(new[] { "RPG" }, stick.Names());

                cboCategories.SelectedItem = "{All Items}";
                stick.Call("lvISO_ColumnClick", stick.Grid, new ColumnClickEventArgs(1));
                Assert.Equal(stick.Names().OrderBy(n => n.ToUpper(), StringComparer.Ordinal), stick.Names());
                Assert.Equal("Filename [>]", stick.Grid.Columns[1].Text);
                stick.Call("lvISO_ColumnClick", stick.Grid, new ColumnClickEventArgs(1));
                Assert.Equal(stick.Names().OrderByDescending(n => n.ToUpper(), StringComparer.Ordinal), stick.Names());
                Assert.Equal("Filename [<]", stick.Grid.Columns[1].Text);
            }
        }

        /// <summary>
        /// A 3 MB data file beside the eboot makes whole-folder mode show 3 mb against 1 mb in
        /// eboot-only mode. Switching back restores the folder figure.
        /// </summary>
        [Fact]
        public void EbootSizeShowsWholeFolderOrEbootOnly()
        {
            using (TestStick stick = new TestStick().Build())
            {
                stick.File("PSP/GAME/HOMEBREW/DATA.BIN", new byte[3 * 1048576]);
                stick.Open();
                Assert.Equal("3 mb", stick.Row("HOMEBREW").SubItems[2].Text);
                stick.Click("showEbootOnlyToolStripMenuItem_Click");
                Assert.Equal("1 mb", stick.Row("HOMEBREW").SubItems[2].Text);
                stick.Click("showWholeFolderToolStripMenuItem_Click");
                Assert.Equal("3 mb", stick.Row("HOMEBREW").SubItems[2].Text);
            }
        }

        /// <summary>
        /// Mixed-case values in the ini (contentbrowser, EBOOT, y, no) are honoured on open, and a
        /// save writes every key back in fixed spelling. A WarningLength of 5 comes out as 9 and
        /// 200 as 99.
        /// </summary>
        [Fact]
        public void IniIsReadBackWithWarningLengthHeldAndSavedWithEverySetting()
        {
            try
            {
                using (TestStick stick = new TestStick().Build())
                {
                    // Written after Build and before Open so the form reads it while opening.
                    File.WriteAllText(TestStick.IniPath, "WarningLength=5\nGameFolder=game6xx\nTarget=contentbrowser\nEbootSize=EBOOT\nIncludePic1=y\nStartMaximised=no\n");
                    stick.Open();
                    Assert.True(stick.Field<CheckBox>("chkTargetBrowser").Checked);
                    Assert.True(stick.Field<ToolStripMenuItem>("showEbootOnlyToolStripMenuItem").Checked);
                    Assert.Equal("X", stick.Row("CSOGAME.cso").SubItems[7].Text);
                    // HOMEBREW, at 8 characters, stays unflagged, which fits a length of 9 rather
                    // than the 5 in the file.
                    Assert.Equal("", stick.Row("HOMEBREW").SubItems[7].Text);

                    stick.Click("saveSettingsToIniFileToolStripMenuItem_Click");
                    Assert.Equal("WarningLength=9\nGameFolder=game6xx\nTarget=ContentBrowser\nEbootSize=Eboot\nIncludePic1=Yes\nStartMaximised=No", File.ReadAllText(TestStick.IniPath).Replace("\r", ""));
                }
                using (TestStick stick = new TestStick())
                {
                    File.WriteAllText(TestStick.IniPath, "WarningLength=200\n");
                    stick.Open();
                    stick.Click("saveSettingsToIniFileToolStripMenuItem_Click");
                    // Keys missing from this ini are saved as GAME5XX, ContextMenu, Folder and No.
                    Assert.StartsWith("WarningLength=99\nGameFolder=GAME5XX\nTarget=ContextMenu\nEbootSize=Folder\nIncludePic1=No", File.ReadAllText(TestStick.IniPath).Replace("\r", ""));
                }
            }
            finally
            {
                // Deleted in finally so the ini does not leak into the next test.
                File.Delete(TestStick.IniPath);
            }
        }
    }
}
