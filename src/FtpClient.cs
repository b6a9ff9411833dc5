/*
 * Uploads files to an FTP server over one control connection, opening a new passive-mode data
 * connection for each upload. Login must run first: it connects, reads the 220 greeting and sends
 * USER, then PASS only if the server answers 331. Every command goes through send, which writes
 * one line and reads the answer into the shared replyCode and reply fields that callers then test.
 * Upload reports its progress to the form passed to addForm, so addForm must be called before any
 * upload.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using AMBackup3;

namespace FTPC
{
    /// <summary>
    /// A small FTP client for the backup form: one control connection, passive mode, binary
    /// uploads. A refused command throws with the server's reply text.
    /// </summary>
    public class FtpClient
    {
        /// <summary>
        /// Set only once the login ends in a 230 reply, and cleared by Close.
        /// </summary>
        public bool loggedin;

        private string server;
        private string username;
        private string password;
        private int timeout;
        private int port;
        private AMBackup form;
        private TcpClient control;
        private TcpClient data;
        private StreamReader reader;
        /// <summary>
        /// The three-digit code and full last line of the latest reply; each command overwrites
        /// both.
        /// </summary>
        private int replyCode;
        private string reply;

        /// <summary>timeout is in seconds.</summary>
        public FtpClient(string server, string username, string password, int timeout, int port)
        {
            this.server = server;
            this.username = username;
            this.password = password;
            this.timeout = timeout;
            this.port = port;
        }

        public void addForm(AMBackup form)
        {
            this.form = form;
        }

        public void Login()
        {
            // A failure to connect, a timeout, or a missing greeting is rethrown with the server
            // and port in the message.
            try
            {
                control = connect(server, port);
                reader = new StreamReader(control.GetStream(), Encoding.UTF8);
                readReply();
            }
            catch (Exception e)
            {
                throw new Exception("Couldn't connect to remote server " + server + ":" + port + ": " + e.Message);
            }
            if (replyCode != 220)
                throw new Exception("Couldn't connect to remote server: " + reply);

            send("USER " + username);
            // A server that accepts the user without a password answers 230 at once, so PASS is
            // skipped; after a 331, the PASS reply must be 230.
            if (replyCode == 331)
                send("PASS " + password);
            if (replyCode != 230)
                throw new Exception("Authentication failed: " + reply);
            loggedin = true;
        }

        /// <summary>An empty name leaves the server as it is.</summary>
        public void MakeDir(string directory)
        {
            if (directory != "")
                expect("MKD " + directory, 257);
        }

        /// <summary>An empty name stays in the current directory.</summary>
        public void ChangeDir(string directory)
        {
            if (directory != "")
                expect("CWD " + directory, 250);
        }

        /// <summary>
        /// Stores the local file in binary mode under its own name, showing the percent sent on
        /// the form.
        /// </summary>
        public void Upload(string path)
        {
            // opened first, so that a file that can't be read sends nothing to the server
            using (FileStream file = File.OpenRead(path))
            {
                expect("TYPE I", 200);
                expect("PASV", 227);
                // 227 Entering Passive Mode (h1,h2,h3,h4,p1,p2)
                string[] address = reply.Substring(reply.IndexOf('(') + 1).Split(')')[0].Split(',');
                data = connect(String.Join(".", address, 0, 4), int.Parse(address[4]) * 256 + int.Parse(address[5]));

                send("STOR " + Path.GetFileName(path));
                // Both 125 and 150 mean the server is waiting for data on the new connection.
                if (replyCode != 150 && replyCode != 125)
                    throw new Exception(reply);

                NetworkStream stream = data.GetStream();
                byte[] buffer = new byte[65536];
                long sent = 0;
                int percent = -1;
                int read;
                while ((read = file.Read(buffer, 0, buffer.Length)) > 0)
                {
                    stream.Write(buffer, 0, read);
                    sent += read;
                    // For a 200000-byte file, the first 65536-byte chunk gives 6553600/200000 = 32
                    // percent; the form is told only when this value changes.
                    int now = (int)(sent * 100 / file.Length);
                    if (now != percent)
                        form.ShowProgressFTP(now);
                    percent = now;
                }
            }
            // Closing the data connection marks the end of the file, and only then does the server
            // send its final 226 or 250 reply.
            data.Close();
            readReply();
            if (replyCode != 226 && replyCode != 250)
                throw new Exception(reply);
        }

        public void Close()
        {
            loggedin = false;
            if (data != null)
                data.Close();
            if (control != null)
            {
                // A failed QUIT is ignored so that the control connection is still closed.
                try
                {
                    send("QUIT");
                }
                catch { }
                control.Close();
                control = null;
            }
        }

        private TcpClient connect(string host, int port)
        {
            TcpClient client = new TcpClient();
            IAsyncResult connecting = client.BeginConnect(host, port, null, null);
            // The wait is in milliseconds, so timeout is in seconds times 1000; if it expires, the
            // half-open client is closed.
            if (!connecting.AsyncWaitHandle.WaitOne(timeout * 1000))
            {
                client.Close();
                throw new TimeoutException("no answer in " + timeout + " seconds");
            }
            client.EndConnect(connecting);
            // Later reads and writes on this connection fail after the same timeout.
            client.ReceiveTimeout = timeout * 1000;
            client.SendTimeout = timeout * 1000;
            return client;
        }

        private void expect(string command, int code)
        {
            send(command);
            if (replyCode != code)
                throw new Exception(reply);
        }

        private void send(string command)
        {
            byte[] line = Encoding.UTF8.GetBytes(command + "\r\n");
            control.GetStream().Write(line, 0, line.Length);
            readReply();
        }

        /// <summary>Reads one reply; a multi-line one ("123-...") up to its last line ("123 ...").</summary>
        private void readReply()
        {
            string line = reader.ReadLine();
            // A multi-line reply begins with the code and a dash, such as "211-", and lines are
            // skipped until one starts with "211 ".
            if (line != null && line.Length > 3 && line[3] == '-')
            {
                string last = line.Substring(0, 3) + " ";
                while (line != null && !line.StartsWith(last))
                    line = reader.ReadLine();
            }
            // A null line means the stream ended, and that or a line too short to hold a code
            // counts as a closed connection.
            if (line == null || line.Length < 3)
                throw new IOException("The server closed the connection");
            reply = line;
            replyCode = int.Parse(line.Substring(0, 3));
        }
    }
}
