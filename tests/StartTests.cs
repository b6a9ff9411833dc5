/*
 * Checks the form's start page, that its destination and FTP fields persist between runs, and its
 * about box. The persistence test closes one form so the fields are saved under the current user's
 * registry, then opens another and expects the same values back. The about box is answered from a
 * timer through Answer, since clicking btnAbout does not return until that dialog closes.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static AMBackup.Tests.FormDriver;

namespace AMBackup.Tests
{
    public class StartTests
    {
        [Fact]
        public void OpensOnTheFirstPage()
        {
            using (AMBackup3.AMBackup form = Open())
            {
                Assert.Equal("How would you like to backup your data?", Text(form, "pageLabel"));
                Assert.False(Find<Button>(form, "back").Enabled);
                Assert.True(Find<Button>(form, "next").Enabled);
            }
        }

        [Fact]
        public void ANewStartShowsTheLastDestinationAndFtpFields()
        {
            // This form is not in a using block because closing it is what saves the fields, and
            // the checks below need them stored first.
            AMBackup3.AMBackup form = Open();
            Find<TextBox>(form, "textBox2").Text = "/srv/backups";
            Find<TextBox>(form, "textBox3").Text = "ftp.example.test";
            Find<TextBox>(form, "textBox4").Text = "2121";
            Find<TextBox>(form, "textBox5").Text = "lee";
            Find<TextBox>(form, "textBox6").Text = "s3cret";
            Find<TextBox>(form, "textBox7").Text = "nightly";
            form.Close();

            // The password is stored in a form other than the typed text, yet the new form shows
            // the typed text again.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Lee Harlow\\AMBackup"))
                Assert.NotEqual("s3cret", key.GetValue("FTPPassword"));

            using (AMBackup3.AMBackup again = Open())
            {
                Assert.Equal("/srv/backups", Text(again, "textBox2"));
                Assert.Equal("ftp.example.test", Text(again, "textBox3"));
                Assert.Equal("2121", Text(again, "textBox4"));
                Assert.Equal("lee", Text(again, "textBox5"));
                Assert.Equal("s3cret", Text(again, "textBox6"));
                Assert.Equal("nightly", Text(again, "textBox7"));
            }
        }

        [Fact]
        public void TheAboutBoxShowsTitleVersionAndCopyrightAndCloses()
        {
            using (AMBackup3.AMBackup form = Open())
            {
                string shown = null;
                Answer(about =>
                {
                    shown = Text(about, "titleLabel") + "|" + Text(about, "versionLabel") + "|" + Text(about, "copyrightLabel");
                    Click(about, "okButton");
                });
                // Click returns only after the dialog closes, so shown is set by then; the next
                // click afterwards shows the form still responds and moves to page 2.
                Click(form, "btnAbout");

                Assert.Equal("AMBackup|Version 3.4|Lee Harlow © 2006", shown);
                Click(form, "next");
                Assert.Equal("What do you want to backup?", Text(form, "pageLabel"));
            }
        }
    }
}
