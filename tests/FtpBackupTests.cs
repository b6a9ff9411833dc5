/*
 * Uploads the zip made by a copy run to a local FTP server and checks the success and error
 * messages shown on the FTP page. Each test instance starts a python3 pyftpdlib server on a
 * loopback port with a fresh root folder, waits until the port accepts connections, and kills the
 * process on Dispose, so every test gets its own server. ToFtpPage makes the zip through the copy
 * page and fills the FTP fields; Upload presses backup! and waits until the upload's status is
 * shown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static AMBackup.Tests.FormDriver;

namespace AMBackup.Tests
{
    /// <summary>Runs against Debian's pyftpdlib, started on a free port of this machine.</summary>
    public class FtpBackupTests : IDisposable
    {
        private Process server;
        /// <summary>
        /// Field initializers run before the constructor, so the port and root folder are ready for
        /// the server's command line.
        /// </summary>
        private int port = FreePort();
        private string root = NewFolder();

        public FtpBackupTests()
        {
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + port + " -u lee -P s3cret -d " + root + " -w") { UseShellExecute = false, RedirectStandardError = true });
            server.ErrorDataReceived += delegate { };
            server.BeginErrorReadLine();
            DateTime end = DateTime.Now.AddSeconds(20);
            // Polls with a TCP connect every 100 ms until the server accepts, rethrowing the
            // connection error once 20 seconds have passed.
            while (true)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    break;
                }
                catch (SocketException)
                {
                    if (DateTime.Now > end)
                        throw;
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            server.Kill();
        }

        /// <summary>
        /// Binding to port 0 lets the system pick an unused port, which is read back and released;
        /// a port taken this way with no server started on it gives a refused connection in the
        /// tests.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int free = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return free;
        }

        /// <summary>Makes the zip on page 3, then fills in the FTP page.</summary>
        private AMBackup3.AMBackup ToFtpPage(string dest, string password, int serverPort)
        {
            string drive = NewFolder();
            Write(drive + "/a/photo.jpg", "A");
            AMBackup3.AMBackup form = Open();
            // With radioButton3 one next reaches the drive and types page, and after the copy run
            // one more next opens the FTP page.
            Find<RadioButton>(form, "radioButton3").Checked = true;
            Find<TextBox>(form, "textBox8").Text = "upload.zip";
            Click(form, "next");
            SetDrive(form, drive);
            Find<CheckBox>(form, "imgCheckBox").Checked = true;
            Click(form, "next");
            Find<TextBox>(form, "textBox2").Text = dest;
            RunCopy(form);
            Click(form, "next");
            Assert.Equal("FTP Backup: Upload your Data to a FTP Server", Text(form, "pageLabel"));
            Find<TextBox>(form, "textBox3").Text = "localhost";
            // Non-digits typed into the port box are dropped, so 2121ab reads back as 2121, as
            // checked below.
            Find<TextBox>(form, "textBox4").Text = serverPort + "ab";
            Find<TextBox>(form, "textBox5").Text = "lee";
            Find<TextBox>(form, "textBox6").Text = password;
            Find<TextBox>(form, "textBox7").Text = "backups";
            Assert.Equal(serverPort.ToString(), Text(form, "textBox4"));
            return form;
        }

        /// <summary>Presses backup! on the FTP page and waits until the page is enabled again and the upload's status is shown.</summary>
        private static AMBackup3.AMBackup Upload(AMBackup3.AMBackup form)
        {
            Click(form, "go");
            // The result is read from label19 only once it shows neither the uploading status nor
            // an Uploading: progress line and go reads backup! again.
            Pump(() => Text(form, "go") == "backup!" && Text(form, "label19") != form.status_UPLOADING && !Text(form, "label19").StartsWith("Uploading: "));
            Assert.True(Find<TextBox>(form, "textBox3").Enabled);
            return form;
        }

        [Fact]
        public void UploadsTheZipIntoTheUploadDirectory()
        {
            string dest = NewFolder();
            using (AMBackup3.AMBackup form = Upload(ToFtpPage(dest, "s3cret", port)))
            {
                Assert.Equal(form.status_DONE, Text(form, "label19"));
                // The uploaded file must equal the local zip byte for byte, under the backups
                // directory of the server root.
                Assert.Equal(File.ReadAllBytes(dest + "/upload.zip"), File.ReadAllBytes(root + "/backups/upload.zip"));
            }
        }

        [Fact]
        public void AWrongPasswordOrNoServerSaysWhy()
        {
            using (AMBackup3.AMBackup form = Upload(ToFtpPage(NewFolder(), "wrong", port)))
                Assert.Equal("FTP Login Failed: Incorrect username or password", Text(form, "label19"));
            // A fresh port from FreePort has no server behind it, so the connection is refused.
            using (AMBackup3.AMBackup form = Upload(ToFtpPage(NewFolder(), "s3cret", FreePort())))
                Assert.Equal("FTP Connection Failed: Couldn't connect to remote server", Text(form, "label19"));
        }

        [Fact]
        public void AMissingZipOrAnEmptyPortSaysWhy()
        {
            string dest = NewFolder();
            using (AMBackup3.AMBackup form = ToFtpPage(dest, "s3cret", port))
            {
                // Deleting the zip after the copy run makes the upload itself fail, and no file
                // appears on the server.
                File.Delete(dest + "/upload.zip");
                Upload(form);
                Assert.StartsWith("FTP Upload Failed: ", Text(form, "label19"));
                Assert.False(File.Exists(root + "/backups/upload.zip"));

                // An empty port is rejected as soon as go is pressed, before any upload starts, so
                // the message can be read straight after the click without pumping.
                Find<TextBox>(form, "textBox4").Text = "";
                Click(form, "go");
                Assert.Equal("Error: port must be from 1 to 65535", Text(form, "label19"));
            }
        }
    }
}
