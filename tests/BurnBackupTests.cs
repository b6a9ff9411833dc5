/*
 * Exercises the form's burn page from end to end. The constructor points the drive's disc at a
 * file, and each test opens the form on the burn page, drops paths on the tree through its
 * drag-drop handler and presses buttons. Progress is followed by recording every text the status
 * label takes into statuses and pumping until a condition on them holds. Finished images are read
 * back with DiscUtils' CDReader to check the file names they hold.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DiscUtils.Iso9660;
using Xunit;
using static AMBackup.Tests.FormDriver;

namespace AMBackup.Tests
{
    public class BurnBackupTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so no two tests share a disc file.
        /// </summary>
        private string disc = NewFolder() + "/disc.iso";
        /// <summary>
        /// Every text the status label takes, in order; Press clears it before each button.
        /// </summary>
        private List<string> statuses = new List<string>();

        public BurnBackupTests()
        {
            // The start command puts stubs/ on PATH for regsvr32; the stand-in drive's disc is a file.
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
            Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("STARBURN_DISC", disc);
        }

        private AMBackup3.AMBackup ToBurnPage()
        {
            AMBackup3.AMBackup form = Open();
            ToCopyPage(form, "radioButton2");
            Click(form, "next");
            Assert.Equal("Burn Backup: Burn your data to CD or DVD", Text(form, "pageLabel"));
            // The label reads "0MB of 700MB" for the blank disc, so waiting for it means the disc
            // has been read before anything is dropped.
            Pump(() => Text(form, "label13") == "0MB of 700MB");
            Label status = Find<Label>(form, "stbStatus");
            // Subscribed only after the page is ready, so texts from opening the form are not
            // recorded.
            status.TextChanged += delegate { statuses.Add(status.Text); };
            return form;
        }

        /// <summary>Drops the paths on the tree and waits for the worker, which disables the buttons and enables them again.</summary>
        private static void Drop(AMBackup3.AMBackup form, params string[] paths)
        {
            Button burn = Find<Button>(form, "burnbutton");
            bool disabled = false;
            // The flag latches once the button is seen disabled, so the wait cannot end before the
            // worker has even started.
            EventHandler seen = delegate { disabled |= !burn.Enabled; };
            burn.EnabledChanged += seen;
            Call(form, "treeView1_DragDrop", Find<TreeView>(form, "treeView1"), new DragEventArgs(new DataObject(DataFormats.FileDrop, paths), 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
            Pump(() => disabled && burn.Enabled);
            burn.EnabledChanged -= seen;
        }

        private void Press(AMBackup3.AMBackup form, string button, string last)
        {
            // Cleared first so that a status from an earlier press cannot end this wait.
            statuses.Clear();
            Click(form, button);
            Pump(() => statuses.Contains(last));
        }

        private static string[] Listing(string iso)
        {
            // Joliet paths come back with a leading separator and a ";1" version, so
            // "\docs\letter.txt;1" becomes "docs/letter.txt"; sorting ordinally makes the result
            // independent of the listing order.
            using (FileStream image = File.OpenRead(iso))
                return new CDReader(image, true).GetFiles("", "*.*", SearchOption.AllDirectories).Select(f => f.Replace('\\', '/').TrimStart('/').Split(';')[0]).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        /// <summary>A folder with two files and a single file, the tree that Drop makes of them.</summary>
        private static string[] Content()
        {
            string folder = NewFolder();
            Write(folder + "/docs/letter.txt", "a letter");
            // 300000 zero bytes make the size label show 0.3MB.
            File.WriteAllBytes(folder + "/docs/scan.png", new byte[300000]);
            Write(folder + "/single.bin", "single");
            return new[] { folder + "/docs", folder + "/single.bin" };
        }

        [Fact]
        public void BurnsTheTreeRefusesAUsedDiscAndBurnsAgainAfterAnErase()
        {
            string removed = NewFolder() + "/removed.bin";
            // Together with Content's 300014 bytes, this makes 2300014 bytes, shown as 2.2MB;
            // without it, 300014 bytes round to 0.3MB.
            File.WriteAllBytes(removed, new byte[2000000]);
            using (AMBackup3.AMBackup form = ToBurnPage())
            {
                Assert.Single(Find<ComboBox>(form, "comboBox2").Items);
                Drop(form, Content().Concat(new[] { removed }).ToArray());
                Assert.Equal("2.2MB of 700MB", Text(form, "label13"));

                TreeView tree = Find<TreeView>(form, "treeView1");
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "removed.bin");
                tree.ContextMenuStrip.Items["removeSelectionToolStripMenuItem"].PerformClick();
                // Only the two top-level nodes, docs and single.bin, should remain.
                Pump(() => tree.GetNodeCount(false) == 2);
                Assert.Equal("0.3MB of 700MB", Text(form, "label13"));

                Press(form, "burnbutton", "Ready");
                Assert.Contains("Finished - Disc burned successfully", statuses);
                Assert.Equal(new[] { "docs/letter.txt", "docs/scan.png", "single.bin" }, Listing(disc));

                // The disc file now holds an image, so a second burn must be refused.
                Press(form, "burnbutton", "Please use an empty disc");

                // Prepares a Yes answer for the question that erasing asks.
                Answer(question => question.DialogResult = DialogResult.Yes);
                Press(form, "erasediscbutton", "Ready");
                Assert.Contains("Erasing disc", statuses);

                // The erase deleted the disc file, so the disc counts as blank again.
                Press(form, "burnbutton", "Ready");
                Assert.Contains("Finished - Disc burned successfully", statuses);
            }
        }

        [Fact]
        public void CountsAFileDroppedTwiceOnceAndRemovesItOnce()
        {
            string twice = NewFolder() + "/twice.bin";
            File.WriteAllBytes(twice, new byte[2000000]);
            using (AMBackup3.AMBackup form = ToBurnPage())
            {
                Drop(form, twice);
                Drop(form, twice);
                TreeView tree = Find<TreeView>(form, "treeView1");
                // Counting nested nodes as well shows that the second drop added nothing; 2000000
                // bytes then show once as 1.9MB.
                Assert.Equal(1, tree.GetNodeCount(true));
                Assert.Equal("1.9MB of 700MB", Text(form, "label13"));

                tree.SelectedNode = tree.Nodes[0];
                tree.ContextMenuStrip.Items["removeSelectionToolStripMenuItem"].PerformClick();
                Pump(() => tree.GetNodeCount(false) == 0);
                Assert.Equal("0MB of 700MB", Text(form, "label13"));
            }
        }

        [Fact]
        public void AFileGoneBeforeTheBurnFailsTheImageAndLeavesNothingBusy()
        {
            string gone = NewFolder() + "/gone.bin";
            File.WriteAllBytes(gone, new byte[1000]);
            using (AMBackup3.AMBackup form = ToBurnPage())
            {
                Drop(form, gone);
                // Deleted after the drop, so the tree still lists the file but building the image
                // cannot read it.
                File.Delete(gone);

                Press(form, "burnbutton", "Image generation failed");
                // The button is enabled again only once the failed worker has restored the form.
                Pump(() => Find<Button>(form, "burnbutton").Enabled);

                // Closing asks to cancel a running burn while isBusy is set.
                Assert.False((bool)typeof(AMBackup3.AMBackup).GetField("isBusy", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form));
            }
        }

        [Fact]
        public void SavesTheTreeAsAnIso()
        {
            string iso = NewFolder() + "/backup.iso";
            using (AMBackup3.AMBackup form = ToBurnPage())
            {
                Drop(form, Content());
                // the part of the Save ISO handler after its file dialog
                typeof(AMBackup3.AMBackup).GetField("ISOFileName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, iso);
                // Run on its own thread so this thread can keep pumping messages while the image
                // is written.
                new Thread(form.SaveImageToFile).Start();
                Pump(() => statuses.Contains("Ready"));

                Assert.Contains("Saved the ISO image", statuses);
                Assert.Equal(new[] { "docs/letter.txt", "docs/scan.png", "single.bin" }, Listing(iso));
            }
        }

        [Fact]
        public void CancelStopsABurnInProgress()
        {
            string big = NewFolder() + "/big.bin";
            // Each 64 KB chunk is under one percent of an image this large, so every percent is
            // reported, 50 included.
            File.WriteAllBytes(big, new byte[8000000]);
            using (AMBackup3.AMBackup form = ToBurnPage())
            {
                Drop(form, big);
                Label status = Find<Label>(form, "stbStatus");
                status.TextChanged += delegate
                {
                    // At 50 percent, pressing go with a Yes answer asks for the running burn to be
                    // cancelled.
                    if (status.Text == "Burning: 50% complete")
                    {
                        Answer(question => question.DialogResult = DialogResult.Yes);
                        Click(form, "go");
                    }
                };

                Press(form, "burnbutton", "Burn failed");
                // "Burn failed" is followed by "Ready" once the form has recovered.
                Pump(() => statuses.Last() == "Ready");

                // Cancellation is checked before each chunk is written, so no percent past the
                // cancel point should appear.
                Assert.DoesNotContain("Burning: 51% complete", statuses);
                Assert.True(Find<Button>(form, "burnbutton").Enabled);
            }
        }
    }
}
