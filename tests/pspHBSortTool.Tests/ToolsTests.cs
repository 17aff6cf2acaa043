/*
 * Runs Form_Main's Tools menu and exit handlers against a stick made by TestStick.Build, answering
 * each confirmation box through TestStick.Answering. Each test then checks folders and read-only
 * flags on disk. Each test also asserts the captions of the modal windows that opened, so an extra
 * or missing dialog fails it.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace pspHBSortTool.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void CleanUpCategoryFoldersDeletesOnlyEmptyOnes()
        {
            using (TestStick stick = new TestStick().Build())
            {
                stick.Open();
                // Build leaves ISO/CAT_RPG empty while PSP/GAME/CAT_RPG holds the RPG homebrew, so
                // only the first should be removed.
                Assert.Equal(new[] { "Are you sure?" }, TestStick.Answering(() => stick.Click("cleanUpCategoryFoldersToolStripMenuItem_Click"), TestStick.Press("Yes")));
                Assert.False(Directory.Exists(stick.Root + "ISO/CAT_RPG"));
                Assert.True(Directory.Exists(stick.Root + "PSP/GAME/CAT_RPG"));
            }
        }

        [Fact]
        public void CleanUpReadOnlyItemsClearsTheFlagInBothTargets()
        {
            using (TestStick stick = new TestStick().Build())
            {
                new FileInfo(stick.Root + "ISO/GAME.iso").IsReadOnly = true;
                new FileInfo(stick.Root + "PSP/GAME/HOMEBREW/eboot.pbp").IsReadOnly = true;
                stick.Open();
                Assert.Equal(new[] { "Are you sure?" }, TestStick.Answering(() => stick.Click("cleanUpReadOnlyItemsToolStripMenuItem_Click"), TestStick.Press("Yes")));
                Assert.False(new FileInfo(stick.Root + "ISO/GAME.iso").IsReadOnly);
                // While the browser target is unchecked only the ISO side is cleaned, so the eboot
                // keeps its flag.
                Assert.True(new FileInfo(stick.Root + "PSP/GAME/HOMEBREW/eboot.pbp").IsReadOnly);

                stick.Field<CheckBox>("chkTargetBrowser").Checked = true;
                // Setting Checked does not run the click handler, so it is called directly to make
                // the form act on the new state.
                stick.Click("chkTargetBrowser_Click");
                Assert.Equal(new[] { "Are you sure?" }, TestStick.Answering(() => stick.Click("cleanUpReadOnlyItemsToolStripMenuItem_Click"), TestStick.Press("Yes")));
                Assert.False(new FileInfo(stick.Root + "PSP/GAME/HOMEBREW/eboot.pbp").IsReadOnly);

                // With both flags already cleared, a third run finds nothing and shows a different
                // box.
                Assert.Equal(new[] { "No Items Found" }, TestStick.Answering(() => stick.Click("cleanUpReadOnlyItemsToolStripMenuItem_Click"), TestStick.Press("OK")));
            }
        }

        [Fact]
        public void ExitMenuAndExitButtonCloseTheWindow()
        {
            using (TestStick stick = new TestStick())
            {
                stick.Open();
                stick.Click("exitToolStripMenuItem_Click");
                Assert.True(stick.Form.IsDisposed);
                // The first window was disposed, so Open builds and shows a fresh one before the
                // button is tried.
                stick.Open();
                stick.Click("btnExit_Click");
                Assert.True(stick.Form.IsDisposed);
            }
        }
    }
}
