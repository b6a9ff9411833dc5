/*
 * Drives the backup form through its copy page and checks what lands in the destination folder,
 * using FormDriver's helpers to open the form, fill controls by name and pump events until a run
 * ends. Each test builds a source tree, picks file types on page 3, sets a destination and presses
 * backup!, then compares a sorted relative listing of the destination with the expected layout.
 * The tests cover repeated types and folders, a second run that copies nothing new, cancelling
 * mid-run, and the zip option with its failure path.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static AMBackup.Tests.FormDriver;

namespace AMBackup.Tests
{
    public class CopyBackupTests
    {
        /// <summary>
        /// Returns every file under folder, at any depth, as a path relative to folder (the +1
        /// drops the separator), sorted ordinally so the expected arrays can be written in a fixed
        /// order; for example dest/Images/jpg/photo.jpg becomes Images/jpg/photo.jpg.
        /// </summary>
        private static string[] Listing(string folder)
        {
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(f => f.Substring(folder.Length + 1)).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void CopiesByTypeMyDocumentsAndChosenFoldersOnceAndSkipsIgnoredOnes()
        {
            // HOME is set by test.runsettings; the drive is the folder above it.
            string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string drive = Path.GetDirectoryName(home);
            // Every folder on the drive except home is deleted, dest included, so leftovers of an
            // earlier run cannot change the listing; home is kept but its top-level files are
            // removed.
            foreach (string old in Directory.GetDirectories(drive).Where(d => d != home))
                Directory.Delete(old, true);
            foreach (string old in Directory.GetFiles(home))
                File.Delete(old);
            // Two photo.jpg files with different contents test a name clash, and PIC.JPG in upper
            // case still lands under jpg; report.doc is of no chosen type and must not be copied.
            Write(home + "/letter.txt", "my letter");
            Write(drive + "/a/photo.jpg", "A");
            Write(drive + "/b/photo.jpg", "BB");
            Write(drive + "/a/PIC.JPG", "big");
            Write(drive + "/music/song.mp3", "la");
            Write(drive + "/notes.txt", "notes");
            Write(drive + "/report.doc", "not chosen");
            // skip.jpg would match the image type, so its absence shows the ignore list is obeyed;
            // data.bin matches no type and can only arrive through the chosen folder.
            Write(drive + "/ignored/skip.jpg", "skip");
            Write(drive + "/extra/data.bin", "extra");
            string dest = drive + "/dest";

            using (AMBackup3.AMBackup form = Open())
            {
                // Going to page 3 and one step back lands on the page with the drive list and type
                // check boxes; the later next returns to page 3, where the destination box is.
                ToCopyPage(form, "radioButton1");
                Click(form, "back");
                SetDrive(form, drive);
                Find<CheckBox>(form, "imgCheckBox").Checked = true;
                Find<CheckBox>(form, "audiocheckBox").Checked = true;
                Find<CheckBox>(form, "checkBox4").Checked = true;
                // jpg repeats Pictures and txt repeats itself: each keeps its first folder
                Find<TextBox>(form, "textBox1").Text = "txt,jpg,txt";
                Click(form, "next");
                Find<TextBox>(form, "textBox2").Text = dest;
                // The handlers' private parts are called directly with the folder passed twice,
                // skipping the folder picker; home's .mono and .config folders are ignored so
                // whatever they hold stays out of the listing.
                Call(form, "addFolderToIgnore", drive + "/ignored", drive + "/ignored");
                Call(form, "addFolderToIgnore", home + "/.mono", home + "/.mono");
                Call(form, "addFolderToIgnore", home + "/.config", home + "/.config");
                Call(form, "addFolderToDialog", drive + "/extra", drive + "/extra");

                RunCopy(form);

                // My Documents is copied into a folder named after the current user, so for user
                // tester it is tester.My Documents.
                string mydoc = Environment.UserName + ".My Documents";
                // Seven files: notes.txt appears once although txt is listed twice, and letter.txt
                // appears only under My Documents although the drive scan also reaches it, so each
                // file is copied once.
                Assert.Equal(new[] { "Audio/mp3/song.mp3", "Images/jpg/PIC.JPG", "Images/jpg/photo.jpg", "Images/jpg/photo1.jpg", "custom extensions/txt/notes.txt", "extra/data.bin", mydoc + "/letter.txt" }, Listing(dest));
                // The two photos are told apart by content only, since which source gets the 1
                // suffix depends on the order folders are walked; sorting the texts makes the
                // check order-free.
                Assert.Equal(new[] { "A", "BB" }, new[] { "photo.jpg", "photo1.jpg" }.Select(f => File.ReadAllText(dest + "/Images/jpg/" + f)).OrderBy(t => t));
                Assert.Equal("Files Copied: 7", Text(form, "label21"));

                // A second run over unchanged sources copies nothing and still leaves seven files,
                // so files already in dest are not copied again under a new suffix.
                RunCopy(form);

                Assert.Equal("Files Copied: 0", Text(form, "label21"));
                Assert.Equal(7, Listing(dest).Length);
            }
        }

        [Fact]
        public void CancelStopsTheRunAndEnablesThePageAgain()
        {
            // Fifty images give the run enough work that the second press of go, made from the
            // label handler when it reads Files Checked: 5, lands while the run is still going.
            string drive = NewFolder();
            for (int i = 0; i < 50; i++)
                Write(drive + "/pictures/p" + i + ".jpg", "x" + i);
            string dest = NewFolder();

            using (AMBackup3.AMBackup form = Open())
            {
                ToCopyPage(form, "radioButton1");
                Click(form, "back");
                SetDrive(form, drive);
                Find<CheckBox>(form, "imgCheckBox").Checked = true;
                Click(form, "next");
                Find<TextBox>(form, "textBox2").Text = dest;
                Label checkedLabel = Find<Label>(form, "label22");
                // The handler runs on the UI thread as the counter changes, so the cancel happens
                // between files; both the count and the listing then stop at exactly 5.
                checkedLabel.TextChanged += delegate
                {
                    if (checkedLabel.Text == "Files Checked: 5")
                        Click(form, "go");
                };

                Click(form, "go");
                // The wait is on the DONE status, which the cancelled run also reaches.
                Pump(() => Text(form, "label8") == form.status_DONE);

                Assert.Equal("Files Checked: 5", checkedLabel.Text);
                Assert.Equal(5, Listing(dest).Length);
                // button3 and next being enabled again shows the page's controls are restored
                // after a cancel.
                Assert.True(Find<Button>(form, "button3").Enabled);
                Assert.True(Find<Button>(form, "next").Enabled);
            }
        }

        [Fact]
        public void TheZipOptionLeavesOneZipOfTheCopyAndNoTempFolderOrSaysItFailed()
        {
            string drive = NewFolder();
            Write(drive + "/a/photo.jpg", "A");
            Write(drive + "/notes.txt", "notes");
            string dest = NewFolder();

            using (AMBackup3.AMBackup form = Open())
            {
                Find<CheckBox>(form, "zipCheckBox").Checked = true;
                // Characters not allowed in a file name are stripped as they are typed:
                // my/ba:ck*up?.zip becomes mybackup.zip.
                Find<TextBox>(form, "textBox8").Text = "my/ba:ck*up?.zip";
                Assert.Equal("mybackup.zip", Text(form, "textBox8"));
                ToCopyPage(form, "radioButton1");
                Click(form, "back");
                SetDrive(form, drive);
                Find<CheckBox>(form, "imgCheckBox").Checked = true;
                Find<TextBox>(form, "textBox1").Text = "txt";
                Click(form, "next");
                Find<TextBox>(form, "textBox2").Text = dest;

                RunCopy(form);

                // Only the zip remains in dest; the temp folder holding the copy that was zipped
                // is removed after a successful zip.
                Assert.Equal(new[] { "mybackup.zip" }, Listing(dest));
                using (ZipArchive zip = ZipFile.OpenRead(dest + "/mybackup.zip"))
                    Assert.Equal(new[] { "Images/jpg/photo.jpg", "custom extensions/txt/notes.txt" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal));
                // zipprogress ends at 100 after a successful zip.
                Assert.Equal(100, Find<ProgressBar>(form, "zipprogress").Value);

                // a folder where the zip goes: the zip fails, and the copy stays in temp
                File.Delete(dest + "/mybackup.zip");
                Write(dest + "/mybackup.zip/kept.txt", "kept");
                Click(form, "go");
                // The run is awaited by hand instead of with RunCopy, because RunCopy asserts the
                // DONE status, which a failed zip does not show.
                Pump(() => Text(form, "go") == "backup!");
                Assert.Equal("Status: zip failed", Text(form, "label8"));
                // kept.txt surviving shows the existing folder is left untouched, while the copied
                // files stay under dest/temp.
                Assert.Equal(new[] { "mybackup.zip/kept.txt", "temp/Images/jpg/photo.jpg", "temp/custom extensions/txt/notes.txt" }, Listing(dest));
            }
        }
    }
}
