/*
 * Runs a wizard-style Windows Forms window that backs up user data in one of three ways: copying
 * matched files and chosen folders into a destination folder (optionally zipped), burning a
 * hand-picked file tree to CD or DVD through StarBurn, or uploading the zip from a copy backup to
 * an FTP server. showPage switches between content panels and records currentPage, which
 * next_Click and back_Click use to move through the pages. Long work runs on background threads:
 * performBackup hands copying and zipping to BackupEngine, and the burn, erase and ISO methods
 * drive a StarBurn device. Worker threads report back through the public update and status
 * methods, which re-enter the UI thread with Invoke when they need to. Settings are read from the
 * current user's registry in the constructor and written back when the window closes, with the FTP
 * password protected per user.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;
using ComponentAce;
using ComponentAce.Compression;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using StarBurn;

namespace AMBackup3
{
    /// <summary>
    /// Main window and the only shared state: hashtables describing what to copy, ignore or burn,
    /// counters shown on the pages, and references to the zip, FTP and burn objects. Handlers on
    /// the UI thread fill that state, and worker threads read it while they run.
    /// </summary>
    public class AMBackup : System.Windows.Forms.Form
    {
        /// <summary>
        /// P/Invoke declaration of the shell32 SHGetFileInfo call, with flag values for asking it
        /// for a file's large or small icon.
        /// </summary>
        private class Win32
        {
            /// <summary>
            /// SHGFI_ICON asks for an icon handle, and the size flag picks which icon, so the two
            /// are OR-ed together in uFlags.
            /// </summary>
            public const uint SHGFI_ICON = 0x100;
            public const uint SHGFI_LARGEICON = 0x0; // 'Large icon
            public const uint SHGFI_SMALLICON = 0x1; // 'Small icon
            [DllImport("shell32.dll")]
            public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);
        }
        /// <summary>
        /// Managed copy of the shell's file-info record in field order. The two ByValTStr buffers,
        /// 260 and 80 characters, make the marshaler copy the strings inline as fixed-size arrays
        /// instead of as pointers.
        /// </summary>
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        };

        /// <summary>
        /// Tree node for the burn list. Text shows only the file or folder name, while AbsoluteName
        /// keeps the full path used as the burntree key and as the source when the disc image is
        /// built. IsFolder decides whether CreateJolietImageFromTree adds a file or recreates a
        /// folder.
        /// </summary>
        public class CustomVisualNode : System.Windows.Forms.TreeNode
        {
            public string AbsoluteName;
            public bool IsFolder;

            public CustomVisualNode(string Name, string AName, bool IsDir)
            {
                IsFolder = IsDir;
                AbsoluteName = AName;
                Text = Name;
            }
        }

        #region Controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel headerPanel;
        private System.Windows.Forms.PictureBox mainIcon;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Button go;
        private System.Windows.Forms.Button next;
        private System.Windows.Forms.Button back;
        private System.Windows.Forms.Label pageLabel;
        private System.Windows.Forms.Panel whatFilesPanel;
        private System.Windows.Forms.ComboBox RootDrive;
        private System.Windows.Forms.Label rocketdivision;
        private System.Windows.Forms.Label amousa;
        private System.Windows.Forms.LinkLabel rocketdivisiondotcom;
        private System.Windows.Forms.LinkLabel amromousdotcom;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox adobeCheckBox;
        private System.Windows.Forms.CheckBox oodocCheckBox;
        private System.Windows.Forms.CheckBox msmnyCheckBox;
        private System.Windows.Forms.CheckBox msCheckBox;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox audiocheckBox;
        private System.Windows.Forms.CheckBox imgCheckBox;
        private System.Windows.Forms.CheckBox vidCheckBox;
        private System.Windows.Forms.CheckBox outlookCheckBox;
        private System.Windows.Forms.CheckBox corelCheckBox;
        private System.Windows.Forms.CheckBox intuitCheckBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel howBackupPanel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel copyBackupPanel;
        private System.Windows.Forms.GroupBox groupBox4;
        public System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox zipCheckBox;
        private System.Windows.Forms.Panel burnBackupPanel;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ProgressBar burnprogress;
        private System.Windows.Forms.Button addfilebutton;
        private System.Windows.Forms.Button addfolderbutton;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button burnbutton;
        private System.Windows.Forms.Button erasediscbutton;
        private System.Windows.Forms.Button saveisobutton;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel ftpBackupPanel;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog3;
        private System.Windows.Forms.OpenFileDialog dlgOpenFile;
        private System.Windows.Forms.Label stbStatus;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem addFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeSelectionToolStripMenuItem;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.TextBox textBox13;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox textBox14;
        private System.Windows.Forms.TextBox textBox15;
        private System.Windows.Forms.TextBox textBox16;
        private System.Windows.Forms.TextBox textBox17;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.ListBox listBox2;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.ProgressBar zipprogress;
        private System.Windows.Forms.Button btnAbout;
        #endregion

        /// <summary>
        /// License string handed to CRegistration.SetLicenseKey the first time setupStarBurn runs.
        /// </summary>
        private string starburnKey = "YOUR_STARBURN_LICENSE_KEY";
        /// <summary>
        /// Does the copy, extension search and zip work for performBackup. It is built in the
        /// constructor with the shared zipForge instance and this form.
        /// </summary>
        private BackupEngine engine;
        #region Fields
        /// <summary>
        /// Source drive and destination folder, read from the controls in go_Click on the UI thread
        /// before the backup thread starts. performBackup passes them to the extension search.
        /// </summary>
        private string mainsrc;
        private string maindest;
        /// <summary>
        /// True while a copy backup runs. The cancel branch of go_Click clears it, which stops
        /// cleanUpEmptyFolders and stops performBackup from zipping.
        /// </summary>
        public bool running;
        /// <summary>
        /// Maps a bare extension to the relative folder its matches are copied into, for example
        /// "jpg" to "Images\jpg". It is rebuilt from the checkboxes and the custom text at the
        /// start of every run.
        /// </summary>
        public Hashtable fileTypeTable;
        /// <summary>
        /// Extra folders to copy, keyed by the name shown in listBox2 and mapped to the full path.
        /// performBackup copies each into a destination subfolder named by the key's last path
        /// segment.
        /// </summary>
        public Hashtable foldersToCopy;
        /// <summary>
        /// Holds at most the current user's Documents folder, under the key "&lt;user&gt;.My
        /// Documents", while checkBox4 is checked.
        /// </summary>
        public Hashtable myDocToCopy;
        /// <summary>
        /// Holds at most the current user's Favorites folder, under the key
        /// "&lt;user&gt;.Favorites", while checkBox5 is checked.
        /// </summary>
        public Hashtable favToCopy;
        /// <summary>
        /// Files recorded through addCopiedFile during one run. clearTables empties it before each
        /// run.
        /// </summary>
        public Hashtable copiedFiles;
        /// <summary>
        /// Folders excluded from the search. addFolderToIgnore stores them under a lowercased key
        /// with the original path as value, and listBox1 shows the original text.
        /// </summary>
        public Hashtable ignore;
        /// <summary>
        /// Set of full paths already placed in treeView1 (the values are empty strings). The add
        /// paths check it so that the same file or folder gets no second node and its size is not
        /// counted twice.
        /// </summary>
        public Hashtable burntree;
        /// <summary>
        /// FTP connection for the current upload. A new client is created each time an FTP backup
        /// starts.
        /// </summary>
        public FTPC.FtpClient ftp;
        public ComponentAce.Compression.ZipForge.ZipForge zipForge;
        /// <summary>
        /// StarBurn device list, created in setupStarBurn the first time the burn page opens. Its
        /// device indexes line up with the comboBox2 item indexes.
        /// </summary>
        private CDevices Devices;
        /// <summary>
        /// StarBurn registration object. A non-null value means setupStarBurn has already run;
        /// Dispose frees it.
        /// </summary>
        private CRegistration Registration;
        /// <summary>
        /// True while an erase or a burn is in progress. The closing handler then offers to cancel
        /// the device.
        /// </summary>
        private bool isBusy;
        /// <summary>
        /// Copy of burnBackupPanel.Visible, kept by burnBackupPanel_VisibleChanged. The disc
        /// polling loop stops as soon as it turns false.
        /// </summary>
        private bool burnPanelVisible;
        /// <summary>
        /// Counts behind the "Files Copied" and "Files Checked" labels. go_Click resets them to
        /// zero and the update methods increment them on the UI thread.
        /// </summary>
        private int numFilesCopied;
        private int numFilesChecked;
        /// <summary>
        /// Free space on the inserted disc and total size of everything in the burn tree, both in
        /// MB. BurnImage only proceeds when usedSpace does not exceed discSpace.
        /// </summary>
        private double discSpace;
        private double usedSpace;
        /// <summary>
        /// Number of pollDiscUntilReady threads still running. showPage(4) starts a new one only
        /// when this is zero or less, so reopening the page does not stack pollers.
        /// </summary>
        private int poller;
        /// <summary>
        /// Selected index of comboBox2, so -1 when no drive is selected. The device checks return
        /// false for negative values.
        /// </summary>
        private int driveIndex;
        /// <summary>
        /// Thread running performBackup for the current copy backup.
        /// </summary>
        private Thread backup;
        /// <summary>
        /// Thread running SaveImageToFile for the ISO being saved.
        /// </summary>
        private Thread ISOSave;


        //GUI page labels
        private string pageLabelWhatData = "What do you want to backup?";
        /// <summary>
        /// Header titles that showPage places in pageLabel for each page.
        /// </summary>
        private string pageLabelHowBackup = "How would you like to backup your data?";
        private string pageLabelCopy = "Copy Backup: Search for and backup files";
        private string pageLabelBurn = "Burn Backup: Burn your data to CD or DVD";
        private string pageLabelFTP = "FTP Backup: Upload your Data to a FTP Server";


        /// <summary>
        /// Category names used as the first folder level in fileTypeTable paths. mydoc and favs are
        /// also matched, case-insensitively, against folder names in button13_Click.
        /// </summary>
        private string mydoc = "My Documents";
        private string favs = "Favorites";
        private string vid = "Video";
        private string aud = "Audio";
        private string img = "Images";
        private string ms = "Microsoft Documents";
        private string ado = "Adobe Documents";
        private string inu = "Intuit Financial Data";
        private string mon = "Microsoft Financial Data";
        private string email = "Microsoft Outlook and Outlook Express";
        private string corel = "Corel Documents";
        private string open = "Open Office Documents";

        /// <summary>
        /// Space-separated extension lists, one per checkbox, split by generateFileTable and shown
        /// as tooltips. No extension appears in two lists, which matters because the table is
        /// filled with Hashtable.Add, which throws on a duplicate key.
        /// </summary>
        private string vidext = "mp4 mpg wmv 3gp mov avi";
        private string audext = "mp3 wav aac wma";
        private string imgext = "jpg jpeg gif bmp png";
        private string msext = "mdb doc rtf xls ppt pub vsd vdx wps";
        private string adobeext = "pdf psd ai";
        private string intuitext = "qbw qbb qdf qsd qtx qel";
        private string msmnyext = "mny";
        private string outlookext = "pst pab dbx odx wab";
        private string corelext = "wpd cdx";
        private string oodocext = "odt ods odg odp odf odb";
        /// <summary>
        /// Target path for the ISO, set in saveisobutton_Click before SaveImageToFile starts on its
        /// own thread.
        /// </summary>
        private string ISOFileName = null;
        /// <summary>
        /// Raw custom extension text as it stood when parseCustomExtentions last ran.
        /// </summary>
        private string extensionText;

        //registry key values
        private string reg_lastbackuploc = "LastBackupLocation";
        /// <summary>
        /// Names of the registry values the constructor reads and AMBackup_Closing writes, one per
        /// remembered field.
        /// </summary>
        private string reg_ftpaddy = "FTPServerAddress";
        private string reg_ftpuser = "FTPUserName";
        private string reg_ftppassword = "FTPPassword";
        private string reg_ftpport = "FTPPort";
        private string reg_ftpdir = "FTPUploadDirectory";

        /// <summary>
        /// Subkey under HKEY_CURRENT_USER that holds this program's settings.
        /// </summary>
        private string regkeyloc = "Software\\Lee Harlow\\AMBackup";
        /// <summary>
        /// Page number last shown by showPage. It stays -1 until the constructor's showPage(1)
        /// call.
        /// </summary>
        private int currentPage = -1;

        /// <summary>
        /// Status lines shown in label8 as performBackup moves through its phases, and in label19
        /// for FTP.
        /// </summary>
        public string status_SEARCH = "Status: searching";
        public string status_COPYING = "Status: copying";
        public string status_UPLOADING = "Status: uploading";
        public string status_ZIP1 = "Status: analyzing files";
        public string status_ZIP2 = "Status: creating zip file";
        public string status_CLEAN = "Status: cleaning";
        public string status_DONE = "Status: finished";
        public string status_IDLE = "Status: idle";

        #endregion


        #region Form Initialization and Setup
        /// <summary>
        /// Setup order matters here: InitializeComponent must create the controls before anything
        /// touches them, and the hashtables must exist before showPage and setupDefaultIgnores,
        /// because addFolderToIgnore indexes ignore and fills listBox1.
        /// </summary>
        public AMBackup()
        {
            InitializeComponent();
            // Fills the source drive list and selects C:\ when it is present.
            setupComboBox();
            pageLabel.Text = pageLabelHowBackup;
            ignore = new Hashtable();
            fileTypeTable = new Hashtable();
            foldersToCopy = new Hashtable();
            copiedFiles = new Hashtable();
            myDocToCopy = new Hashtable();
            favToCopy = new Hashtable();
            burntree = new Hashtable();
            // Shows the "how" page and sets currentPage to 1, which next_Click and back_Click rely
            // on.
            showPage(1);
            setupDefaultIgnores();


            
                      
            //setup up default options
            radioButton1.Checked = true;

            //get the last backup folder from the registry
            RegistryKey amkey = Registry.CurrentUser.OpenSubKey(regkeyloc);
            // A missing key means no settings were ever saved for this user. It is created now so
            // the closing handler can open it for writing later.
            if (amkey == null)
            {
                //this is the first time the app has ever been run by this user
                amkey = Registry.CurrentUser.CreateSubKey(regkeyloc);
            }


            if (amkey.GetValue(reg_lastbackuploc) != null)
            {
                this.textBox2.Text = (string)amkey.GetValue(reg_lastbackuploc);
            }

            if (amkey.GetValue(reg_ftpaddy) != null)
            {
                this.textBox3.Text = (string)amkey.GetValue(reg_ftpaddy);
            }


            if (amkey.GetValue(reg_ftpport) != null)
            {
                this.textBox4.Text = (string)amkey.GetValue(reg_ftpport);
            }

            if (amkey.GetValue(reg_ftpuser) != null)
            {
                this.textBox5.Text = (string)amkey.GetValue(reg_ftpuser);
            }

            if (amkey.GetValue(reg_ftppassword) != null)
            {
                // The password is stored in protected form and decoded by unprotectPassword, which
                // falls back to the older rotation when the stored text cannot be unprotected.
                this.textBox6.Text = unprotectPassword((string)amkey.GetValue(reg_ftppassword));
            }

            if (amkey.GetValue(reg_ftpdir) != null)
            {
                this.textBox7.Text = (string)amkey.GetValue(reg_ftpdir);
            }

            // The progress handler is attached before the engine receives zipForge, so progress
            // from any zip the engine creates reaches zipprogress.
            zipForge = new ComponentAce.Compression.ZipForge.ZipForge();
            zipForge.OnOverallProgress += new ComponentAce.Compression.ZipForge.BaseArchiver.OnOverallProgressDelegate(zipForge_OnOverallProgress);

            engine = new BackupEngine(zipForge, this);

            // The zip name box is editable only while zipping is chosen.
            // zipCheckBox_CheckedChanged keeps this in step later.
            textBox8.Enabled = zipCheckBox.Checked;
            // Builds a default zip name from today's short date, with slashes turned into dashes
            // so the name is a valid file name. The exact form depends on the system date format.
            this.textBox8.Text = "ambackup-" + DateTime.Today.Date.ToShortDateString().Replace("/", "-") + ".zip";

        }

        /// <summary>
        /// ZipForge raises this on the thread doing the zip, which is the backup thread. The
        /// handler re-invokes itself on the UI thread and then truncates the percentage into the
        /// bar, for example 42.7 becomes 42. The bar keeps its default 0–100 range.
        /// </summary>
        private void zipForge_OnOverallProgress(object sender, double progress, ComponentAce.Compression.ZipForge.ProcessOperation operation, ComponentAce.Compression.ZipForge.ProgressPhase progressPhase, ref bool cancel)
        {
            if (zipprogress.InvokeRequired)
            {
                ZipProgressDelegate del = new ZipProgressDelegate(zipForge_OnOverallProgress);
                this.Invoke(del, new object[] { sender, progress, operation, progressPhase, cancel});
            }
            else
            {
                updateStatus(status_ZIP2);
                this.zipprogress.Value = (int)progress;
            }
        }

        /// <summary>
        /// Matches ZipForge's progress signature so the handler can pass itself to Invoke.
        /// </summary>
        private delegate void ZipProgressDelegate(object sender, double progress, ComponentAce.Compression.ZipForge.ProcessOperation operation, ComponentAce.Compression.ZipForge.ProgressPhase progressPhase, ref bool cancel);

        
        #endregion

        #region Window Cleanup
        /// <summary>
        /// Registration.Free errors are swallowed so that closing always continues on to dispose
        /// the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {            
            if (Registration != null)
            {
                try
                {
                    Registration.Free();
                }
                catch
                {
                    //do nothing
                }
            }

      
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer-built layout. Every content panel except copyBackupPanel starts at x=800,
        /// outside the 588-pixel-wide client area. showPage moves the chosen panel to x=0 and makes
        /// it visible, and the constructor's showPage(1) hides the copy panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AMBackup));
            this.headerPanel = new System.Windows.Forms.Panel();
            this.pageLabel = new System.Windows.Forms.Label();
            this.mainIcon = new System.Windows.Forms.PictureBox();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.btnAbout = new System.Windows.Forms.Button();
            this.rocketdivisiondotcom = new System.Windows.Forms.LinkLabel();
            this.amromousdotcom = new System.Windows.Forms.LinkLabel();
            this.rocketdivision = new System.Windows.Forms.Label();
            this.amousa = new System.Windows.Forms.Label();
            this.go = new System.Windows.Forms.Button();
            this.next = new System.Windows.Forms.Button();
            this.back = new System.Windows.Forms.Button();
            this.whatFilesPanel = new System.Windows.Forms.Panel();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.outlookCheckBox = new System.Windows.Forms.CheckBox();
            this.corelCheckBox = new System.Windows.Forms.CheckBox();
            this.intuitCheckBox = new System.Windows.Forms.CheckBox();
            this.adobeCheckBox = new System.Windows.Forms.CheckBox();
            this.oodocCheckBox = new System.Windows.Forms.CheckBox();
            this.msmnyCheckBox = new System.Windows.Forms.CheckBox();
            this.msCheckBox = new System.Windows.Forms.CheckBox();
            this.audiocheckBox = new System.Windows.Forms.CheckBox();
            this.imgCheckBox = new System.Windows.Forms.CheckBox();
            this.vidCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.RootDrive = new System.Windows.Forms.ComboBox();
            this.howBackupPanel = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox8 = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.zipCheckBox = new System.Windows.Forms.CheckBox();
            this.copyBackupPanel = new System.Windows.Forms.Panel();
            this.zipprogress = new System.Windows.Forms.ProgressBar();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.listBox2 = new System.Windows.Forms.ListBox();
            this.button12 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.folderBrowserDialog2 = new System.Windows.Forms.FolderBrowserDialog();
            this.burnBackupPanel = new System.Windows.Forms.Panel();
            this.stbStatus = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.burnbutton = new System.Windows.Forms.Button();
            this.erasediscbutton = new System.Windows.Forms.Button();
            this.saveisobutton = new System.Windows.Forms.Button();
            this.addfolderbutton = new System.Windows.Forms.Button();
            this.addfilebutton = new System.Windows.Forms.Button();
            this.burnprogress = new System.Windows.Forms.ProgressBar();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ftpBackupPanel = new System.Windows.Forms.Panel();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.label19 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.textBox13 = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.textBox14 = new System.Windows.Forms.TextBox();
            this.textBox15 = new System.Windows.Forms.TextBox();
            this.textBox16 = new System.Windows.Forms.TextBox();
            this.textBox17 = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.folderBrowserDialog3 = new System.Windows.Forms.FolderBrowserDialog();
            this.dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.headerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainIcon)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.whatFilesPanel.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.howBackupPanel.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.copyBackupPanel.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.burnBackupPanel.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.ftpBackupPanel.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            this.headerPanel.BackColor = System.Drawing.Color.White;
            this.headerPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.headerPanel.Controls.Add(this.pageLabel);
            this.headerPanel.Controls.Add(this.mainIcon);
            this.headerPanel.Location = new System.Drawing.Point(-1, 0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(605, 58);
            this.headerPanel.TabIndex = 0;
            // 
            // pageLabel
            // 
            this.pageLabel.AutoSize = true;
            this.pageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pageLabel.Location = new System.Drawing.Point(7, 16);
            this.pageLabel.Name = "pageLabel";
            this.pageLabel.Size = new System.Drawing.Size(392, 24);
            this.pageLabel.TabIndex = 1;
            this.pageLabel.Text = "How would you like to backup your data?";
            // 
            // mainIcon
            // 
            this.mainIcon.BackColor = System.Drawing.Color.Transparent;
            this.mainIcon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("mainIcon.BackgroundImage")));
            this.mainIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.mainIcon.InitialImage = null;
            this.mainIcon.Location = new System.Drawing.Point(486, -34);
            this.mainIcon.Name = "mainIcon";
            this.mainIcon.Size = new System.Drawing.Size(100, 100);
            this.mainIcon.TabIndex = 0;
            this.mainIcon.TabStop = false;
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.White;
            this.buttonPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.buttonPanel.Controls.Add(this.btnAbout);
            this.buttonPanel.Controls.Add(this.rocketdivisiondotcom);
            this.buttonPanel.Controls.Add(this.amromousdotcom);
            this.buttonPanel.Controls.Add(this.rocketdivision);
            this.buttonPanel.Controls.Add(this.amousa);
            this.buttonPanel.Controls.Add(this.go);
            this.buttonPanel.Controls.Add(this.next);
            this.buttonPanel.Controls.Add(this.back);
            this.buttonPanel.Location = new System.Drawing.Point(-1, 326);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(605, 43);
            this.buttonPanel.TabIndex = 1;
            // 
            // btnAbout
            // 
            this.btnAbout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAbout.Location = new System.Drawing.Point(316, 3);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(22, 33);
            this.btnAbout.TabIndex = 7;
            this.btnAbout.Text = "?";
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // rocketdivisiondotcom
            // 
            this.rocketdivisiondotcom.AutoSize = true;
            this.rocketdivisiondotcom.Location = new System.Drawing.Point(187, 20);
            this.rocketdivisiondotcom.Name = "rocketdivisiondotcom";
            this.rocketdivisiondotcom.Size = new System.Drawing.Size(122, 13);
            this.rocketdivisiondotcom.TabIndex = 6;
            this.rocketdivisiondotcom.TabStop = true;
            this.rocketdivisiondotcom.Text = "www.rocketdivision.com";
            this.rocketdivisiondotcom.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.rocketdivisiondotcom_LinkClicked);
            // 
            // amromousdotcom
            // 
            this.amromousdotcom.AutoSize = true;
            this.amromousdotcom.Location = new System.Drawing.Point(198, 7);
            this.amromousdotcom.Name = "amromousdotcom";
            this.amromousdotcom.Size = new System.Drawing.Size(111, 13);
            this.amromousdotcom.TabIndex = 5;
            this.amromousdotcom.TabStop = true;
            this.amromousdotcom.Text = "www.leeharlow.example";
            this.amromousdotcom.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.amromousdotcom_LinkClicked);
            // 
            // rocketdivision
            // 
            this.rocketdivision.AutoSize = true;
            this.rocketdivision.Location = new System.Drawing.Point(1, 20);
            this.rocketdivision.Name = "rocketdivision";
            this.rocketdivision.Size = new System.Drawing.Size(183, 13);
            this.rocketdivision.TabIndex = 4;
            this.rocketdivision.Text = "Burn API donated by RocketDivision:";
            // 
            // amousa
            // 
            this.amousa.AutoSize = true;
            this.amousa.Location = new System.Drawing.Point(1, 7);
            this.amousa.Name = "amousa";
            this.amousa.Size = new System.Drawing.Size(159, 13);
            this.amousa.TabIndex = 3;
            this.amousa.Text = "Written by Lee Harlow © 2006:";
            // 
            // go
            // 
            this.go.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.go.Location = new System.Drawing.Point(508, 3);
            this.go.Name = "go";
            this.go.Size = new System.Drawing.Size(75, 33);
            this.go.TabIndex = 2;
            this.go.Text = "backup!";
            this.go.UseVisualStyleBackColor = true;
            this.go.Click += new System.EventHandler(this.go_Click);
            // 
            // next
            // 
            this.next.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.next.Location = new System.Drawing.Point(420, 3);
            this.next.Name = "next";
            this.next.Size = new System.Drawing.Size(75, 33);
            this.next.TabIndex = 1;
            this.next.Text = "next";
            this.next.UseVisualStyleBackColor = true;
            this.next.Click += new System.EventHandler(this.next_Click);
            // 
            // back
            // 
            this.back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.back.Location = new System.Drawing.Point(344, 3);
            this.back.Name = "back";
            this.back.Size = new System.Drawing.Size(75, 33);
            this.back.TabIndex = 0;
            this.back.Text = "back";
            this.back.UseVisualStyleBackColor = true;
            this.back.Click += new System.EventHandler(this.back_Click);
            // 
            // whatFilesPanel
            // 
            this.whatFilesPanel.Controls.Add(this.groupBox9);
            this.whatFilesPanel.Controls.Add(this.groupBox3);
            this.whatFilesPanel.Controls.Add(this.groupBox2);
            this.whatFilesPanel.Controls.Add(this.groupBox1);
            this.whatFilesPanel.Location = new System.Drawing.Point(800, 59);
            this.whatFilesPanel.Name = "whatFilesPanel";
            this.whatFilesPanel.Size = new System.Drawing.Size(605, 266);
            this.whatFilesPanel.TabIndex = 2;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.checkBox4);
            this.groupBox9.Controls.Add(this.checkBox5);
            this.groupBox9.Location = new System.Drawing.Point(324, 6);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(266, 51);
            this.groupBox9.TabIndex = 5;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Backup your My Documents and Favorites folders";
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(94, 21);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(97, 17);
            this.checkBox4.TabIndex = 3;
            this.checkBox4.Text = "My Documents";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Location = new System.Drawing.Point(6, 21);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(69, 17);
            this.checkBox5.TabIndex = 4;
            this.checkBox5.Text = "Favorites";
            this.checkBox5.UseVisualStyleBackColor = true;
            this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBox1);
            this.groupBox3.Location = new System.Drawing.Point(4, 183);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(585, 78);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "3.  Add custom file extensions to the search (Comma Seperated Values)";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(6, 32);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(573, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button2);
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Controls.Add(this.outlookCheckBox);
            this.groupBox2.Controls.Add(this.corelCheckBox);
            this.groupBox2.Controls.Add(this.intuitCheckBox);
            this.groupBox2.Controls.Add(this.adobeCheckBox);
            this.groupBox2.Controls.Add(this.oodocCheckBox);
            this.groupBox2.Controls.Add(this.msmnyCheckBox);
            this.groupBox2.Controls.Add(this.msCheckBox);
            this.groupBox2.Controls.Add(this.audiocheckBox);
            this.groupBox2.Controls.Add(this.imgCheckBox);
            this.groupBox2.Controls.Add(this.vidCheckBox);
            this.groupBox2.Location = new System.Drawing.Point(4, 63);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(585, 114);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "2.  Select the file types you wish to save";
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.White;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Location = new System.Drawing.Point(414, 63);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(162, 41);
            this.button2.TabIndex = 13;
            this.button2.Text = "Deselect All";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(414, 16);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(162, 41);
            this.button1.TabIndex = 12;
            this.button1.Text = "Select All";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // outlookCheckBox
            // 
            this.outlookCheckBox.AutoSize = true;
            this.outlookCheckBox.Location = new System.Drawing.Point(100, 41);
            this.outlookCheckBox.Name = "outlookCheckBox";
            this.outlookCheckBox.Size = new System.Drawing.Size(137, 17);
            this.outlookCheckBox.TabIndex = 11;
            this.outlookCheckBox.Text = "Microsoft Outlook Email";
            this.outlookCheckBox.UseVisualStyleBackColor = true;
            // 
            // corelCheckBox
            // 
            this.corelCheckBox.AutoSize = true;
            this.corelCheckBox.Location = new System.Drawing.Point(8, 87);
            this.corelCheckBox.Name = "corelCheckBox";
            this.corelCheckBox.Size = new System.Drawing.Size(116, 17);
            this.corelCheckBox.TabIndex = 10;
            this.corelCheckBox.Text = "Corel Word Perfect";
            this.corelCheckBox.UseVisualStyleBackColor = true;
            // 
            // intuitCheckBox
            // 
            this.intuitCheckBox.AutoSize = true;
            this.intuitCheckBox.Location = new System.Drawing.Point(243, 64);
            this.intuitCheckBox.Name = "intuitCheckBox";
            this.intuitCheckBox.Size = new System.Drawing.Size(154, 17);
            this.intuitCheckBox.TabIndex = 9;
            this.intuitCheckBox.Text = "Intuit Quickbooks/Quicken";
            this.intuitCheckBox.UseVisualStyleBackColor = true;
            // 
            // adobeCheckBox
            // 
            this.adobeCheckBox.AutoSize = true;
            this.adobeCheckBox.Location = new System.Drawing.Point(243, 41);
            this.adobeCheckBox.Name = "adobeCheckBox";
            this.adobeCheckBox.Size = new System.Drawing.Size(153, 17);
            this.adobeCheckBox.TabIndex = 8;
            this.adobeCheckBox.Text = "Adobe Documents/Images";
            this.adobeCheckBox.UseVisualStyleBackColor = true;
            // 
            // oodocCheckBox
            // 
            this.oodocCheckBox.AutoSize = true;
            this.oodocCheckBox.Location = new System.Drawing.Point(243, 20);
            this.oodocCheckBox.Name = "oodocCheckBox";
            this.oodocCheckBox.Size = new System.Drawing.Size(83, 17);
            this.oodocCheckBox.TabIndex = 7;
            this.oodocCheckBox.Text = "Open Office";
            this.oodocCheckBox.UseVisualStyleBackColor = true;
            // 
            // msmnyCheckBox
            // 
            this.msmnyCheckBox.AutoSize = true;
            this.msmnyCheckBox.Location = new System.Drawing.Point(100, 64);
            this.msmnyCheckBox.Name = "msmnyCheckBox";
            this.msmnyCheckBox.Size = new System.Drawing.Size(104, 17);
            this.msmnyCheckBox.TabIndex = 6;
            this.msmnyCheckBox.Text = "Microsoft Money";
            this.msmnyCheckBox.UseVisualStyleBackColor = true;
            // 
            // msCheckBox
            // 
            this.msCheckBox.AutoSize = true;
            this.msCheckBox.Location = new System.Drawing.Point(100, 20);
            this.msCheckBox.Name = "msCheckBox";
            this.msCheckBox.Size = new System.Drawing.Size(136, 17);
            this.msCheckBox.TabIndex = 5;
            this.msCheckBox.Text = "Microsoft Office/Works";
            this.msCheckBox.UseVisualStyleBackColor = true;
            // 
            // audiocheckBox
            // 
            this.audiocheckBox.AutoSize = true;
            this.audiocheckBox.Location = new System.Drawing.Point(8, 64);
            this.audiocheckBox.Name = "audiocheckBox";
            this.audiocheckBox.Size = new System.Drawing.Size(86, 17);
            this.audiocheckBox.TabIndex = 2;
            this.audiocheckBox.Text = "Music/Audio";
            this.audiocheckBox.UseVisualStyleBackColor = true;
            // 
            // imgCheckBox
            // 
            this.imgCheckBox.AutoSize = true;
            this.imgCheckBox.Location = new System.Drawing.Point(8, 41);
            this.imgCheckBox.Name = "imgCheckBox";
            this.imgCheckBox.Size = new System.Drawing.Size(64, 17);
            this.imgCheckBox.TabIndex = 1;
            this.imgCheckBox.Text = "Pictures";
            this.imgCheckBox.UseVisualStyleBackColor = true;
            // 
            // vidCheckBox
            // 
            this.vidCheckBox.AutoSize = true;
            this.vidCheckBox.Location = new System.Drawing.Point(8, 20);
            this.vidCheckBox.Name = "vidCheckBox";
            this.vidCheckBox.Size = new System.Drawing.Size(53, 17);
            this.vidCheckBox.TabIndex = 0;
            this.vidCheckBox.Text = "Video";
            this.vidCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.RootDrive);
            this.groupBox1.Location = new System.Drawing.Point(4, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(314, 51);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "1.  Select the Source Drive";
            // 
            // RootDrive
            // 
            this.RootDrive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RootDrive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RootDrive.FormattingEnabled = true;
            this.RootDrive.Location = new System.Drawing.Point(8, 19);
            this.RootDrive.Name = "RootDrive";
            this.RootDrive.Size = new System.Drawing.Size(297, 21);
            this.RootDrive.Sorted = true;
            this.RootDrive.TabIndex = 1;
            // 
            // howBackupPanel
            // 
            this.howBackupPanel.Controls.Add(this.splitContainer1);
            this.howBackupPanel.Location = new System.Drawing.Point(800, 59);
            this.howBackupPanel.Name = "howBackupPanel";
            this.howBackupPanel.Size = new System.Drawing.Size(605, 266);
            this.howBackupPanel.TabIndex = 3;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(-1, -1);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.label26);
            this.splitContainer1.Panel1.Controls.Add(this.label25);
            this.splitContainer1.Panel1.Controls.Add(this.label6);
            this.splitContainer1.Panel1.Controls.Add(this.label7);
            this.splitContainer1.Panel1.Controls.Add(this.radioButton1);
            this.splitContainer1.Panel1.Controls.Add(this.radioButton2);
            this.splitContainer1.Panel1.Controls.Add(this.label5);
            this.splitContainer1.Panel1.Controls.Add(this.radioButton3);
            this.splitContainer1.Panel1.Controls.Add(this.label4);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.label3);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.textBox8);
            this.splitContainer1.Panel2.Controls.Add(this.label36);
            this.splitContainer1.Panel2.Controls.Add(this.label57);
            this.splitContainer1.Panel2.Controls.Add(this.label11);
            this.splitContainer1.Panel2.Controls.Add(this.label10);
            this.splitContainer1.Panel2.Controls.Add(this.label9);
            this.splitContainer1.Panel2.Controls.Add(this.zipCheckBox);
            this.splitContainer1.Size = new System.Drawing.Size(596, 269);
            this.splitContainer1.SplitterDistance = 365;
            this.splitContainer1.TabIndex = 10;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(29, 62);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(138, 13);
            this.label26.TabIndex = 11;
            this.label26.Text = "drive mounted by Windows.";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(29, 49);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(311, 13);
            this.label25.TabIndex = 10;
            this.label25.Text = "This option also works for thumb drives, zip drives, and any other";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(29, 205);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(319, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "FTP Backup prompts you to perform a Copy Backup to simplify the";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(29, 218);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(128, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "the FTP Backup process.";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton1.Location = new System.Drawing.Point(12, 15);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(118, 20);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Copy Backup";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton2.Location = new System.Drawing.Point(12, 95);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(113, 20);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "Burn Backup";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(29, 192);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(296, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Select this option to upload your data to a remote FTP server.";
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton3.Location = new System.Drawing.Point(10, 170);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(111, 20);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "FTP Backup";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(29, 143);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "a disc burn failure.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(310, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Select this option to copy your data to a folder on your hard disk.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(29, 130);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(307, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "prompts you to perform a Copy Backup to reduce the chance of";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 117);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(321, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Select this option to copy your data to a CD or DVD.  Burn Backup";
            // 
            // textBox8
            // 
            this.textBox8.Location = new System.Drawing.Point(85, 96);
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new System.Drawing.Size(127, 20);
            this.textBox8.TabIndex = 6;
            this.textBox8.TextChanged += new System.EventHandler(this.textBox8_TextChanged);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(9, 101);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(75, 13);
            this.label36.TabIndex = 5;
            this.label36.Text = "Zip File Name:";
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(6, 77);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(148, 13);
            this.label57.TabIndex = 4;
            this.label57.Text = "taken to perform backup jobs.";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 64);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(215, 13);
            this.label11.TabIndex = 3;
            this.label11.Text = "time. Selecting this option increases the time";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 51);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(206, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "backup media and/or reduce FTP transfer";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 38);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(196, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "Select this option to save space on your";
            // 
            // zipCheckBox
            // 
            this.zipCheckBox.AutoSize = true;
            this.zipCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.zipCheckBox.Location = new System.Drawing.Point(9, 18);
            this.zipCheckBox.Name = "zipCheckBox";
            this.zipCheckBox.Size = new System.Drawing.Size(109, 17);
            this.zipCheckBox.TabIndex = 0;
            this.zipCheckBox.Text = "Create Zip File";
            this.zipCheckBox.UseVisualStyleBackColor = true;
            this.zipCheckBox.CheckedChanged += new System.EventHandler(this.zipCheckBox_CheckedChanged);
            // 
            // copyBackupPanel
            // 
            this.copyBackupPanel.Controls.Add(this.zipprogress);
            this.copyBackupPanel.Controls.Add(this.groupBox8);
            this.copyBackupPanel.Controls.Add(this.label22);
            this.copyBackupPanel.Controls.Add(this.label21);
            this.copyBackupPanel.Controls.Add(this.label8);
            this.copyBackupPanel.Controls.Add(this.groupBox5);
            this.copyBackupPanel.Controls.Add(this.groupBox4);
            this.copyBackupPanel.Location = new System.Drawing.Point(0, 59);
            this.copyBackupPanel.Name = "copyBackupPanel";
            this.copyBackupPanel.Size = new System.Drawing.Size(605, 266);
            this.copyBackupPanel.TabIndex = 4;
            // 
            // zipprogress
            // 
            this.zipprogress.Location = new System.Drawing.Point(453, 243);
            this.zipprogress.Name = "zipprogress";
            this.zipprogress.Size = new System.Drawing.Size(130, 13);
            this.zipprogress.TabIndex = 6;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.listBox2);
            this.groupBox8.Controls.Add(this.button12);
            this.groupBox8.Controls.Add(this.button11);
            this.groupBox8.Location = new System.Drawing.Point(300, 97);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(291, 136);
            this.groupBox8.TabIndex = 5;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Specify any folders that should be copied";
            // 
            // listBox2
            // 
            this.listBox2.FormattingEnabled = true;
            this.listBox2.Location = new System.Drawing.Point(77, 20);
            this.listBox2.Name = "listBox2";
            this.listBox2.Size = new System.Drawing.Size(206, 108);
            this.listBox2.TabIndex = 2;
            // 
            // button12
            // 
            this.button12.BackColor = System.Drawing.Color.White;
            this.button12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button12.Location = new System.Drawing.Point(7, 78);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(63, 50);
            this.button12.TabIndex = 1;
            this.button12.Text = "Remove Folder";
            this.button12.UseVisualStyleBackColor = false;
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // button11
            // 
            this.button11.BackColor = System.Drawing.Color.White;
            this.button11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button11.Location = new System.Drawing.Point(7, 20);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(63, 50);
            this.button11.TabIndex = 0;
            this.button11.Text = "Add Folder";
            this.button11.UseVisualStyleBackColor = false;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(278, 243);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(86, 13);
            this.label22.TabIndex = 4;
            this.label22.Text = "Files Checked: 0";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(136, 243);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(76, 13);
            this.label21.TabIndex = 3;
            this.label21.Text = "Files Copied: 0";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 243);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(62, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Status:  idle";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.listBox1);
            this.groupBox5.Controls.Add(this.button5);
            this.groupBox5.Controls.Add(this.button4);
            this.groupBox5.Location = new System.Drawing.Point(2, 97);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(293, 136);
            this.groupBox5.TabIndex = 1;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Specify any folders that should be ignored";
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(76, 20);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(209, 108);
            this.listBox1.TabIndex = 2;
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.White;
            this.button5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button5.Location = new System.Drawing.Point(7, 78);
            this.button5.Name = "button5";
            this.button5.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.button5.Size = new System.Drawing.Size(63, 50);
            this.button5.TabIndex = 1;
            this.button5.Text = "Remove Folder";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.White;
            this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button4.Location = new System.Drawing.Point(7, 20);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(63, 50);
            this.button4.TabIndex = 0;
            this.button4.Text = "Add Folder";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.textBox2);
            this.groupBox4.Controls.Add(this.button3);
            this.groupBox4.Location = new System.Drawing.Point(3, 6);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(587, 84);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Specify the destination directory for the backup";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(9, 55);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(571, 20);
            this.textBox2.TabIndex = 1;
            this.textBox2.Text = "C:\\ambackup";
            this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.White;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.Location = new System.Drawing.Point(9, 17);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(571, 31);
            this.button3.TabIndex = 0;
            this.button3.Text = "Select destination directory";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // burnBackupPanel
            // 
            this.burnBackupPanel.Controls.Add(this.stbStatus);
            this.burnBackupPanel.Controls.Add(this.label14);
            this.burnBackupPanel.Controls.Add(this.label13);
            this.burnBackupPanel.Controls.Add(this.burnbutton);
            this.burnBackupPanel.Controls.Add(this.erasediscbutton);
            this.burnBackupPanel.Controls.Add(this.saveisobutton);
            this.burnBackupPanel.Controls.Add(this.addfolderbutton);
            this.burnBackupPanel.Controls.Add(this.addfilebutton);
            this.burnBackupPanel.Controls.Add(this.burnprogress);
            this.burnBackupPanel.Controls.Add(this.comboBox2);
            this.burnBackupPanel.Controls.Add(this.treeView1);
            this.burnBackupPanel.Location = new System.Drawing.Point(800, 59);
            this.burnBackupPanel.Name = "burnBackupPanel";
            this.burnBackupPanel.Size = new System.Drawing.Size(605, 266);
            this.burnBackupPanel.TabIndex = 5;
            this.burnBackupPanel.VisibleChanged += new System.EventHandler(this.burnBackupPanel_VisibleChanged);
            // 
            // stbStatus
            // 
            this.stbStatus.AutoSize = true;
            this.stbStatus.Location = new System.Drawing.Point(3, 243);
            this.stbStatus.Name = "stbStatus";
            this.stbStatus.Size = new System.Drawing.Size(41, 13);
            this.stbStatus.TabIndex = 11;
            this.stbStatus.Text = "Ready!";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(211, 243);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(93, 13);
            this.label14.TabIndex = 10;
            this.label14.Text = "Disc Space Used:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(302, 243);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(51, 13);
            this.label13.TabIndex = 9;
            this.label13.Text = "unknown";
            // 
            // burnbutton
            // 
            this.burnbutton.BackColor = System.Drawing.Color.White;
            this.burnbutton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.burnbutton.Location = new System.Drawing.Point(5, 194);
            this.burnbutton.Name = "burnbutton";
            this.burnbutton.Size = new System.Drawing.Size(54, 40);
            this.burnbutton.TabIndex = 7;
            this.burnbutton.Text = "Burn";
            this.burnbutton.UseVisualStyleBackColor = false;
            this.burnbutton.Click += new System.EventHandler(this.burnbutton_Click);
            // 
            // erasediscbutton
            // 
            this.erasediscbutton.BackColor = System.Drawing.Color.White;
            this.erasediscbutton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.erasediscbutton.Location = new System.Drawing.Point(5, 100);
            this.erasediscbutton.Name = "erasediscbutton";
            this.erasediscbutton.Size = new System.Drawing.Size(54, 40);
            this.erasediscbutton.TabIndex = 6;
            this.erasediscbutton.Text = "Erase Disc";
            this.erasediscbutton.UseVisualStyleBackColor = false;
            this.erasediscbutton.Click += new System.EventHandler(this.erasediscbutton_Click);
            // 
            // saveisobutton
            // 
            this.saveisobutton.BackColor = System.Drawing.Color.White;
            this.saveisobutton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveisobutton.Location = new System.Drawing.Point(5, 147);
            this.saveisobutton.Name = "saveisobutton";
            this.saveisobutton.Size = new System.Drawing.Size(54, 40);
            this.saveisobutton.TabIndex = 5;
            this.saveisobutton.Text = "Save ISO";
            this.saveisobutton.UseVisualStyleBackColor = false;
            this.saveisobutton.Click += new System.EventHandler(this.saveisobutton_Click);
            // 
            // addfolderbutton
            // 
            this.addfolderbutton.BackColor = System.Drawing.Color.White;
            this.addfolderbutton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addfolderbutton.Location = new System.Drawing.Point(5, 53);
            this.addfolderbutton.Name = "addfolderbutton";
            this.addfolderbutton.Size = new System.Drawing.Size(54, 40);
            this.addfolderbutton.TabIndex = 4;
            this.addfolderbutton.Text = "Add Folder";
            this.addfolderbutton.UseVisualStyleBackColor = false;
            this.addfolderbutton.Click += new System.EventHandler(this.addfolderbutton_Click);
            // 
            // addfilebutton
            // 
            this.addfilebutton.BackColor = System.Drawing.Color.White;
            this.addfilebutton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addfilebutton.Location = new System.Drawing.Point(5, 6);
            this.addfilebutton.Name = "addfilebutton";
            this.addfilebutton.Size = new System.Drawing.Size(54, 40);
            this.addfilebutton.TabIndex = 3;
            this.addfilebutton.Text = "Add File(s)";
            this.addfilebutton.UseVisualStyleBackColor = false;
            this.addfilebutton.Click += new System.EventHandler(this.addfilebutton_Click);
            // 
            // burnprogress
            // 
            this.burnprogress.Location = new System.Drawing.Point(453, 243);
            this.burnprogress.Name = "burnprogress";
            this.burnprogress.Size = new System.Drawing.Size(130, 13);
            this.burnprogress.TabIndex = 2;
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new System.Drawing.Point(65, 5);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(522, 21);
            this.comboBox2.TabIndex = 1;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // treeView1
            // 
            this.treeView1.AllowDrop = true;
            this.treeView1.ContextMenuStrip = this.contextMenuStrip1;
            this.treeView1.Location = new System.Drawing.Point(65, 29);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(522, 205);
            this.treeView1.TabIndex = 0;
            this.treeView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView1_DragDrop);
            this.treeView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseUp);
            this.treeView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView1_DragEnter);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFileToolStripMenuItem,
            this.addFolderToolStripMenuItem,
            this.removeSelectionToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(191, 70);
            // 
            // addFileToolStripMenuItem
            // 
            this.addFileToolStripMenuItem.Name = "addFileToolStripMenuItem";
            this.addFileToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.addFileToolStripMenuItem.Text = "Add file(s)";
            this.addFileToolStripMenuItem.Click += new System.EventHandler(this.addFileToolStripMenuItem_Click);
            // 
            // addFolderToolStripMenuItem
            // 
            this.addFolderToolStripMenuItem.Name = "addFolderToolStripMenuItem";
            this.addFolderToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.addFolderToolStripMenuItem.Text = "Add a folder";
            this.addFolderToolStripMenuItem.Click += new System.EventHandler(this.addFolderToolStripMenuItem_Click);
            // 
            // removeSelectionToolStripMenuItem
            // 
            this.removeSelectionToolStripMenuItem.Name = "removeSelectionToolStripMenuItem";
            this.removeSelectionToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.removeSelectionToolStripMenuItem.Text = "Remove selected item";
            this.removeSelectionToolStripMenuItem.Click += new System.EventHandler(this.removeSelectionToolStripMenuItem_Click);
            // 
            // ftpBackupPanel
            // 
            this.ftpBackupPanel.Controls.Add(this.groupBox10);
            this.ftpBackupPanel.Controls.Add(this.groupBox7);
            this.ftpBackupPanel.Controls.Add(this.groupBox6);
            this.ftpBackupPanel.Location = new System.Drawing.Point(800, 59);
            this.ftpBackupPanel.Name = "ftpBackupPanel";
            this.ftpBackupPanel.Size = new System.Drawing.Size(605, 266);
            this.ftpBackupPanel.TabIndex = 6;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.label19);
            this.groupBox10.Location = new System.Drawing.Point(2, 236);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(587, 27);
            this.groupBox10.TabIndex = 4;
            this.groupBox10.TabStop = false;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(6, 10);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(59, 13);
            this.label19.TabIndex = 0;
            this.label19.Text = "Status: idle";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.progressBar2);
            this.groupBox7.Controls.Add(this.groupBox13);
            this.groupBox7.Location = new System.Drawing.Point(2, 117);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(587, 118);
            this.groupBox7.TabIndex = 1;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "FTP Upload Status";
            // 
            // progressBar2
            // 
            this.progressBar2.Location = new System.Drawing.Point(9, 18);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(569, 89);
            this.progressBar2.TabIndex = 1;
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.textBox13);
            this.groupBox13.Controls.Add(this.label39);
            this.groupBox13.Controls.Add(this.textBox14);
            this.groupBox13.Controls.Add(this.textBox15);
            this.groupBox13.Controls.Add(this.textBox16);
            this.groupBox13.Controls.Add(this.textBox17);
            this.groupBox13.Controls.Add(this.label40);
            this.groupBox13.Controls.Add(this.label41);
            this.groupBox13.Controls.Add(this.label42);
            this.groupBox13.Controls.Add(this.label43);
            this.groupBox13.Location = new System.Drawing.Point(0, -111);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(587, 106);
            this.groupBox13.TabIndex = 0;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "FTP Server Information";
            // 
            // textBox13
            // 
            this.textBox13.Location = new System.Drawing.Point(107, 70);
            this.textBox13.Name = "textBox13";
            this.textBox13.Size = new System.Drawing.Size(361, 20);
            this.textBox13.TabIndex = 9;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(9, 73);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(89, 13);
            this.label39.TabIndex = 8;
            this.label39.Text = "Upload Directory:";
            // 
            // textBox14
            // 
            this.textBox14.Location = new System.Drawing.Point(368, 45);
            this.textBox14.Name = "textBox14";
            this.textBox14.Size = new System.Drawing.Size(100, 20);
            this.textBox14.TabIndex = 7;
            this.textBox14.UseSystemPasswordChar = true;
            // 
            // textBox15
            // 
            this.textBox15.Location = new System.Drawing.Point(107, 45);
            this.textBox15.Name = "textBox15";
            this.textBox15.Size = new System.Drawing.Size(184, 20);
            this.textBox15.TabIndex = 6;
            this.textBox15.Text = "anonymous";
            // 
            // textBox16
            // 
            this.textBox16.Location = new System.Drawing.Point(368, 19);
            this.textBox16.Name = "textBox16";
            this.textBox16.Size = new System.Drawing.Size(100, 20);
            this.textBox16.TabIndex = 5;
            this.textBox16.Text = "21";
            // 
            // textBox17
            // 
            this.textBox17.Location = new System.Drawing.Point(107, 19);
            this.textBox17.Name = "textBox17";
            this.textBox17.Size = new System.Drawing.Size(184, 20);
            this.textBox17.TabIndex = 4;
            this.textBox17.Text = "127.0.0.1";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(308, 48);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(56, 13);
            this.label40.TabIndex = 3;
            this.label40.Text = "Password:";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(9, 48);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(58, 13);
            this.label41.TabIndex = 2;
            this.label41.Text = "Username:";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(308, 22);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(29, 13);
            this.label42.TabIndex = 1;
            this.label42.Text = "Port:";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(9, 22);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(82, 13);
            this.label43.TabIndex = 0;
            this.label43.Text = "Server Address:";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.textBox7);
            this.groupBox6.Controls.Add(this.label27);
            this.groupBox6.Controls.Add(this.textBox6);
            this.groupBox6.Controls.Add(this.textBox5);
            this.groupBox6.Controls.Add(this.textBox4);
            this.groupBox6.Controls.Add(this.textBox3);
            this.groupBox6.Controls.Add(this.label18);
            this.groupBox6.Controls.Add(this.label17);
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Controls.Add(this.label15);
            this.groupBox6.Location = new System.Drawing.Point(2, 6);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(587, 106);
            this.groupBox6.TabIndex = 0;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "FTP Server Information";
            // 
            // textBox7
            // 
            this.textBox7.Location = new System.Drawing.Point(107, 70);
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new System.Drawing.Size(361, 20);
            this.textBox7.TabIndex = 8;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(9, 73);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(89, 13);
            this.label27.TabIndex = 8;
            this.label27.Text = "Upload Directory:";
            // 
            // textBox6
            // 
            this.textBox6.Location = new System.Drawing.Point(368, 45);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new System.Drawing.Size(100, 20);
            this.textBox6.TabIndex = 7;
            this.textBox6.UseSystemPasswordChar = true;
            // 
            // textBox5
            // 
            this.textBox5.Location = new System.Drawing.Point(107, 45);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new System.Drawing.Size(184, 20);
            this.textBox5.TabIndex = 6;
            this.textBox5.Text = "anonymous";
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(368, 19);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(100, 20);
            this.textBox4.TabIndex = 5;
            this.textBox4.Text = "21";
            this.textBox4.TextChanged += new System.EventHandler(this.textBox4_TextChanged);
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(107, 19);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(184, 20);
            this.textBox3.TabIndex = 4;
            this.textBox3.Text = "127.0.0.1";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(308, 48);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(56, 13);
            this.label18.TabIndex = 3;
            this.label18.Text = "Password:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(9, 48);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(58, 13);
            this.label17.TabIndex = 2;
            this.label17.Text = "Username:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(308, 22);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(29, 13);
            this.label16.TabIndex = 1;
            this.label16.Text = "Port:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(9, 22);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(82, 13);
            this.label15.TabIndex = 0;
            this.label15.Text = "Server Address:";
            // 
            // dlgOpenFile
            // 
            this.dlgOpenFile.FileName = "openFileDialog1";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "ISO Images|*.iso";
            // 
            // AMBackup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(588, 364);
            this.Controls.Add(this.burnBackupPanel);
            this.Controls.Add(this.ftpBackupPanel);
            this.Controls.Add(this.copyBackupPanel);
            this.Controls.Add(this.howBackupPanel);
            this.Controls.Add(this.whatFilesPanel);
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.headerPanel);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(604, 400);
            this.MinimumSize = new System.Drawing.Size(604, 400);
            this.Name = "AMBackup";
            this.Text = "AMBackup 3.4 by Lee Harlow";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.AMBackup_Closing);
            this.Load += new System.EventHandler(this.AMBackup_Load);
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainIcon)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            this.whatFilesPanel.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.howBackupPanel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.copyBackupPanel.ResumeLayout(false);
            this.copyBackupPanel.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.burnBackupPanel.ResumeLayout(false);
            this.burnBackupPanel.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ftpBackupPanel.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Visual Cleanup and Monitoring
        /// <summary>
        /// Runs on a background thread started by showPage(4). It checks the drive every two
        /// seconds until the unit reports ready or the burn page is hidden, then refreshes the
        /// free-space label once. poller is raised on entry and lowered on exit, so showPage can
        /// tell whether a poll is already running.
        /// </summary>
        private void pollDiscUntilReady()
        {
            poller++;
            while (!CheckIsUnitReady(driveIndex) && burnPanelVisible)
            {
                Thread.Sleep(2000);                                        
            }
            // A null path only re-reads the disc's free space; usedSpace is left as it is.
            recalculateFreeSpace(null, true);
            poller--;
        }
        /// <summary>
        /// Re-reads free space on the selected disc, optionally adds or subtracts one file or
        /// folder from usedSpace, and updates the label. Failures reading the disc leave discSpace
        /// at its last value.
        /// </summary>
        private void recalculateFreeSpace(string fileOrFolder, bool add)
        {
            /* get the size of the selected drive */            
            try
            {
                CDevice d = Devices.GetDevice(driveIndex);
                CDiscInfo i = d.GetDiscInfo();
                if (i != null)
                {
                    // Free logical blocks times 2048 bytes, divided by 1024 twice, gives MB. For
                    // example 359847 free blocks is 736,966,656 bytes, about 702.8 MB.
                    discSpace = (2048d * i.FreeLBs * 0.0009765625 * 0.0009765625);
                }
            }
            catch
            {
                //do nothing
            }
            

            /* get the size of the added file, and add it to the total */
            if (fileOrFolder != null)
            {                
                updateFileOrFolderSize(fileOrFolder, add);
            }            
            
            // usedSpace is rounded to one decimal and discSpace truncated, for example 12.345 and
            // 702.8 show as "12.3MB of 702MB".
            updateBurnFreeSpaceLabel(Math.Round(usedSpace,1) + "MB of " + (int)discSpace + "MB");
        }

        /// <summary>
        /// Marshals to the UI thread when needed. The label turns red when the selection is larger
        /// than the free space, which is the same condition that makes BurnImage refuse to burn.
        /// </summary>
        private void updateBurnFreeSpaceLabel(string text)
        {
            if (label13.InvokeRequired)
            {
                FreeLabelCallBack d = new FreeLabelCallBack(updateBurnFreeSpaceLabel);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                label13.Text = text;
                if (usedSpace > discSpace)
                {
                    label13.BackColor = Color.Red;
                }
                else
                {
                    label13.BackColor = SystemColors.Control;
                }
            }
        }
        /// <summary>
        /// Walks a folder recursively, or takes a single file, adding or subtracting each file's
        /// length in MB (bytes divided by 1024 twice). A 5,242,880-byte file counts as 5 MB. On
        /// removal the sizes are read from disk again, so files that changed since they were added
        /// make the total drift.
        /// </summary>
        public void updateFileOrFolderSize(string directory, bool add)
        {
            if (Directory.Exists(directory))
            {
                DirectoryInfo d = new DirectoryInfo(directory);
                foreach (FileInfo f in d.GetFiles())
                {
                    if (add)
                        usedSpace += f.Length * 0.0009765625 * 0.0009765625;
                    else
                        usedSpace -= f.Length * 0.0009765625 * 0.0009765625;
                }

                foreach (DirectoryInfo d2 in d.GetDirectories())
                {
                    updateFileOrFolderSize(d2.FullName, add);
                }
            }
            else
            {
                FileInfo f = new FileInfo(directory);
                if (add)
                    usedSpace += f.Length * 0.0009765625 * 0.0009765625;
                else
                    usedSpace -= f.Length * 0.0009765625 * 0.0009765625;
            }
        }
        /// <summary>
        /// Shows page i: 1 how to back up, 2 what to back up, 3 copy, 4 burn, 6 FTP. It hides the
        /// other panels, moves the chosen one on-screen, sets the header text and the enabled state
        /// of back, next and go, and records currentPage for any positive i.
        /// </summary>
        private void showPage(int i)
        {
            // Any of these controls needing Invoke means the call came from a worker thread, so
            // the whole method re-runs on the UI thread.
            if (back.InvokeRequired || next.InvokeRequired || go.InvokeRequired || whatFilesPanel.InvokeRequired || copyBackupPanel.InvokeRequired || burnBackupPanel.InvokeRequired || ftpBackupPanel.InvokeRequired || howBackupPanel.InvokeRequired)
            {
                GeneralGuiCallback gcb = new GeneralGuiCallback(showPage);
                this.Invoke(gcb, new object[] { i });
            }
            else
            {
                //set back button visibility
                if (i == 1)
                    back.Enabled = false;
                else
                    back.Enabled = true;

                //set the next/go button visibility
                if (i == 6 || i == 4 || (i == 3 && radioButton1.Checked))
                    next.Enabled = false;
                else
                    next.Enabled = true;

                switch (i)
                {
                    case 1: //what to do page
                        whatFilesPanel.Visible = false;
                        burnBackupPanel.Visible = false;
                        ftpBackupPanel.Visible = false;
                        copyBackupPanel.Visible = false;
                        // Panels sit off-screen at x=800 until shown, so moving to x=0 is what
                        // brings the page into view.
                        howBackupPanel.Location = new Point(0, howBackupPanel.Location.Y);
                        pageLabel.Text = pageLabelHowBackup;
                        howBackupPanel.Visible = true;
                        go.Enabled = false;
                        break;
                    case 2: //what files page
                        copyBackupPanel.Visible = false;
                        burnBackupPanel.Visible = false;
                        ftpBackupPanel.Visible = false;
                        howBackupPanel.Visible = false;
                        whatFilesPanel.Location = new Point(0, whatFilesPanel.Location.Y);
                        pageLabel.Text = pageLabelWhatData;
                        whatFilesPanel.Visible = true;
                        go.Enabled = false;
                        break;
                    case 3: //copy backup page
                        whatFilesPanel.Visible = false;
                        burnBackupPanel.Visible = false;
                        ftpBackupPanel.Visible = false;
                        howBackupPanel.Visible = false;
                        copyBackupPanel.Location = new Point(0, copyBackupPanel.Location.Y);
                        pageLabel.Text = pageLabelCopy;
                        copyBackupPanel.Visible = true;
                        go.Enabled = true;
                        break;
                    case 4: //burn backup page
                        // Page 4 only switches when the burn option is enabled. Otherwise the
                        // panels stay as they were, while currentPage still becomes 4 below.
                        if (radioButton2.Enabled)
                        {
                            try
                            {
                                // Failure to load the burn engine is reported, but the page still
                                // opens, with Devices possibly unset.
                                setupStarBurn();
                            }
                            catch
                            {
                                System.Windows.Forms.MessageBox.Show("There was a problem loading the burn engine.\nPlease reinstall HarlowSoft Backup 3 as the application\nwill not function properly.", "ERROR");
                            }

                            

                            whatFilesPanel.Visible = false;
                            ftpBackupPanel.Visible = false;
                            copyBackupPanel.Visible = false;
                            howBackupPanel.Visible = false;
                            burnBackupPanel.Location = new Point(0, burnBackupPanel.Location.Y);
                            pageLabel.Text = pageLabelBurn;
                            burnBackupPanel.Visible = true;
                            go.Enabled = true;

                            // Starts a background disc poll only when none is running. Being a
                            // background thread, it does not keep the process alive on exit.
                            if (poller <= 0)
                            {
                                Thread t = new Thread(new ThreadStart(pollDiscUntilReady));
                                t.IsBackground = true;
                                t.Start();
                            }
                        }
                        break;
                    case 6: //ftp backup page
                        whatFilesPanel.Visible = false;
                        burnBackupPanel.Visible = false;
                        copyBackupPanel.Visible = false;
                        howBackupPanel.Visible = false;
                        ftpBackupPanel.Location = new Point(0, ftpBackupPanel.Location.Y);
                        pageLabel.Text = pageLabelFTP;
                        ftpBackupPanel.Visible = true;
                        go.Enabled = true;
                        break;
                }

                if (i > 0)
                    currentPage = i;
                else
                    i = 1; //stay on this page. can't go back
            }
        }


        /// <summary>
        /// Called from the backup work to count one checked file. The increment sits inside the
        /// UI-thread branch, so each call counts exactly once even when it arrives from a worker
        /// thread.
        /// </summary>
        public void updateFilesCheckedLabel()
        {
            if (label22.InvokeRequired)
            {
                LabelCallback lb = new LabelCallback(updateFilesCheckedLabel);
                this.Invoke(lb);
            }
            else
            {
                numFilesChecked++;
                label22.Text = "Files Checked: " + numFilesChecked;
            }
        }
        /// <summary>
        /// Counts one copied file in the same way as the checked-files counter.
        /// </summary>
        public void updateFilesCopiedLabel()
        {
            if (label21.InvokeRequired)
            {                
                LabelCallback lb = new LabelCallback(updateFilesCopiedLabel);
                this.Invoke(lb);
            }
            else
            {
                numFilesCopied++;
                label21.Text = "Files Copied: " + numFilesCopied;
            }
        }
        private delegate void LabelCallback();

        #endregion

        #region Copy File/Directory Methods
        /// <summary>
        /// Records a copied file. Hashtable.Add throws ArgumentException if the same path is
        /// recorded twice in one run.
        /// </summary>
        public void addCopiedFile(string file)
        {
            copiedFiles.Add(file, "1");
        }

        /// <summary>
        /// Builds a free name for a file whose name is already taken by appending a counter before
        /// the extension. From "...\jpg\a.jpg" with count 1 it tries "...\jpg\a1.jpg". If that
        /// exists it recurses with that path and count 2, trims the old digit and tries "a2.jpg",
        /// and so on. At count 150 it returns null, and that null passes back through every level
        /// of the recursion.
        /// </summary>
        public string handleDuplicateFileNameOfDifferentFile(string path, int count)
        {
            //break it up
            string[] broken = path.Split(Path.DirectorySeparatorChar);
            // With the path split on the separator, the last piece is the bare file name.
            string filename = broken[broken.Length - 1];
            // The extension is everything after the last dot. A name with no dot has none.
            string[] extbroken = filename.Split('.');
            // "archive.tar.gz" gives ".gz", while "README" gives an empty extension so nothing is
            // cut from the name.
            string ext = extbroken.Length > 1 ? "." + extbroken[extbroken.Length - 1] : "";
            // Rebuilds the folder part with a trailing separator, without the file name.
            string filepath = arrayToPath(broken);
            filename = getFilenameMinusExtension(filename, ext);

            //all possible unique file name combinations exausted, skip this file as a last resort
            //allow a max of 150 files with the same name
            if (count >= 150)
            {
                return null;
            }
            else
            {
                //reset the size: cut the digits of the previous count
                if (count > 100)
                    filename = filename.Substring(0, filename.Length - 3);
                else if (count > 10)
                    filename = filename.Substring(0, filename.Length - 2);
                else if (count <= 10 && count > 1)
                    filename = filename.Substring(0, filename.Length - 1);

                // Trimming above removes exactly the digits of the previous count: 10 added two
                // digits, so count 11 cuts two ("a10" becomes "a" and then "a11"), and count 101
                // cuts the three digits of 100.
                filepath = filepath + filename + count + ext;

                //check if it already exists
                if (File.Exists(filepath))
                {
                    //if it does, keep going
                    filepath = handleDuplicateFileNameOfDifferentFile(filepath, count + 1);
                }
                return filepath;
            }
        }

        /// <summary>
        /// Cuts the extension's length from the end. With an empty extension the whole name is
        /// returned.
        /// </summary>
        private string getFilenameMinusExtension(string filename, string ext)
        {
            return filename.Substring(0, filename.Length - ext.Length);
        }

        /// <summary>
        /// Joins every piece but the last, each followed by a separator, so ["C:", "x", "a.txt"]
        /// gives "C:\x\".
        /// </summary>
        private string arrayToPath(string[] brokenPath)
        {
            string path = "";
            for (int i = 0; i < (brokenPath.Length - 1); i++)
            {
                path += brokenPath[i] + Path.DirectorySeparatorChar;
            }
            return path;
        }
        #endregion

        #region New Backup GUI functions
        /// <summary>
        /// Keeps the destination folder out of the source search so the backup does not copy its
        /// own output. The key is the text as typed and is added only when absent, so repeated runs
        /// do not throw.
        /// </summary>
        private void setupBackupFolderIgnore()
        {
            //prevent the backup folder itself from being backed up
            if (ignore[this.textBox2.Text] == null)
            {
                ignore.Add(this.textBox2.Text, this.textBox2.Text);
            }
        }
        /// <summary>
        /// Splits one space-separated list and maps each extension to
        /// "&lt;category&gt;\&lt;ext&gt;". Duplicate keys throw from Hashtable.Add, which is why
        /// generateAllFileTables clears the table first.
        /// </summary>
        private void generateFileTable(string input, string mapItem)
        {
            char[] delimeter = { ' ' };
            string[] split = input.Split(delimeter);
            for (int i = 0; i < split.Length; i++)
            {
                // For example "mp3" under Audio becomes the entry "mp3" mapped to "Audio\mp3".
                fileTypeTable.Add(split[i], mapItem + Path.DirectorySeparatorChar + split[i]);
            }
        }
        /// <summary>
        /// Rebuilds the extension table from scratch, one category per checked box, in a fixed
        /// order.
        /// </summary>
        private void generateAllFileTables()
        {
            fileTypeTable.Clear();
            if (vidCheckBox.Checked)
                generateFileTable(vidext, vid);
            if (audiocheckBox.Checked)
                generateFileTable(audext, aud);
            if (imgCheckBox.Checked)
                generateFileTable(imgext, img);
            if (msCheckBox.Checked)
                generateFileTable(msext, ms);
            if (adobeCheckBox.Checked)
                generateFileTable(adobeext, ado);
            if (intuitCheckBox.Checked)
                generateFileTable(intuitext, inu);
            if (msmnyCheckBox.Checked)
                generateFileTable(msmnyext, mon);
            if (outlookCheckBox.Checked)
                generateFileTable(outlookext, email);
            if (corelCheckBox.Checked)
                generateFileTable(corelext, corel);
            if (oodocCheckBox.Checked)
                generateFileTable(oodocext, open);

            // Custom extensions go in last. One that repeats a built-in extension already in the
            // table keeps the built-in folder.
            parseCustomExtentions();
        }
        /// <summary>
        /// Puts Program Files and the Windows folder on the ignore list at startup, and so into
        /// listBox1 as well.
        /// </summary>
        private void setupDefaultIgnores()
        {
            //prevent the Program Files folder from being backed up
            string PF = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            addFolderToIgnore(PF, PF);

            //prevent the windows folder from being backed up
            string sys = Environment.GetFolderPath(Environment.SpecialFolder.System);
            // An empty System path skips the Windows folder entry, as there is nothing to trim.
            if (sys.Length == 0)
                return;
            // Keeps the text before the last separator, so "C:\Windows\system32" becomes
            // "C:\Windows".
            sys = sys.Substring(0, sys.Length - (sys.Length - sys.LastIndexOf(Path.DirectorySeparatorChar)));
            addFolderToIgnore(sys, sys);
        }
        #endregion
        #region StarBurn Methods
        /// <summary>
        /// One-time burn engine setup: registers the StarBurn control silently, waits for regsvr32
        /// to finish, sets the license, then lists the drives. Registration being non-null
        /// afterwards makes later calls do nothing.
        /// </summary>
        private void setupStarBurn()
        {
            //only execute this part once               
            if (Registration == null)
            {
                //register the burn ocx
                Process regsvr = new Process();
                regsvr.EnableRaisingEvents = false;
                regsvr.StartInfo.FileName = "regsvr32";
                // The control path is relative, so it resolves against the process's current
                // working directory.
                regsvr.StartInfo.Arguments = "/s .\\StarBurn.ocx";
                regsvr.Start();
                regsvr.WaitForExit();

                Registration = new CRegistration();                
                if (Registration == null)
                {
                    MessageBox.Show("Error Setting up burn license");
                    return;
                }

                Registration.SetLicenseKey(starburnKey);                

                Devices = new CDevices();


                // Items are added in device order, so a comboBox2 index is also a Devices index.
                // Selecting item 0 raises SelectedIndexChanged, which sets driveIndex.
                for (int i = 0; i < Devices.Count; i++)
                {
                    CDevice Device = Devices.GetDevice(i);
                    // Each item shows product ID, revision and vendor ID separated by spaces.
                    comboBox2.Items.Add(Device.ProductID + " " + Device.Revision + " " + Device.VendorID);                    
                    if (i == 0)
                        comboBox2.SelectedItem = comboBox2.Items[i];
                }
            }
        }
        #endregion


        #region Extraordinary Methods
        /// <summary>
        /// Lists every logical drive. The combo is sorted, so IndexOf is taken after sorting. C:\
        /// is preferred when present, otherwise the first sorted drive is chosen.
        /// </summary>
        public void setupComboBox()
        {
            string[] Logicals = Environment.GetLogicalDrives();
            RootDrive.Items.AddRange(Logicals);
            if (RootDrive.Items.Contains("C:\\"))
            {
                this.RootDrive.SelectedIndex = this.RootDrive.Items.IndexOf("C:\\");
            }
            else
                RootDrive.SelectedIndex = 0;
        }
        /// <summary>
        /// Adds an ignored folder under its lowercased name and shows the original text in
        /// listBox1. A failing Add, such as one for a key that is already present, is swallowed so
        /// the list and table stay in step.
        /// </summary>
        private void addFolderToIgnore(string folderName, string path)
        {
            if (ignore[folderName] == null)
            {
                try
                {
                    ignore.Add(folderName.ToLower(), path);
                    this.listBox1.Items.Add(folderName);
                }
                catch
                {
                    //do nothing
                }
            }
        }

        /// <summary>
        /// Adds a folder to copy under the given display name and shows that name in listBox2. A
        /// repeat name is skipped and any Add failure is swallowed.
        /// </summary>
        private void addFolderToDialog(string folderName, string path)
        {
            if (foldersToCopy[folderName] == null)
            {
                try
                {
                    foldersToCopy.Add(folderName, path);
                    this.listBox2.Items.Add(folderName);
                }
                catch 
                {
                    //do nothing
                }
            }
        }

        /// <summary>
        /// Appends one separator, so "C:\ambackup" becomes "C:\ambackup\". Callers then add a
        /// folder or file name directly.
        /// </summary>
        private string getDestinationDir()
        {
            return textBox2.Text + Path.DirectorySeparatorChar;

        }
        /// <summary>
        /// Returns the selected root, such as "C:\", from the sorted drive list.
        /// </summary>
        private string getSourceDrive()
        {
            return (string)this.RootDrive.SelectedItem;
        }


        /*
         * updates the label next to the go button.
         */
        public void updateStatus(string update)
        {
            // Marshals to the UI thread when called from the backup thread, then sets the copy
            // page's status line.
            if (label8.InvokeRequired)
            {
                StatusTextCallback sc = new StatusTextCallback(updateStatus);
                this.Invoke(sc, new object[] { update });
            }
            else            
                label8.Text = update;
        }

        /*
         * updates the FTP status label.
         */
        public void updateFTPStatus(string update)
        {
            // Same marshalling pattern for the FTP page's status label.
            if (label19.InvokeRequired)
            {
                StatusTextCallback sc = new StatusTextCallback(updateFTPStatus);
                this.Invoke(sc, new object[] { update });
            }
            else
                label19.Text = update;
        }

        private delegate void StatusTextCallback(string update);
        #endregion

        #region Event Handlers
        /// <summary>
        /// Opens the link in the system's default browser through Process.Start.
        /// </summary>
        private void amromousdotcom_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.leeharlow.example");
        }

        private void rocketdivisiondotcom_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.rocketdivision.com");            
        }

        /// <summary>
        /// Picks the copy destination. Setting textBox2.Text runs its character filter.
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e)
        {
            //select destination directory
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                textBox2.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// Adds a user-chosen folder to the ignore list through addFolderToIgnore.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e)
        {
            // add folder to ignore
            if (folderBrowserDialog2.ShowDialog() == DialogResult.OK)
            {
                string folder = folderBrowserDialog2.SelectedPath;
                addFolderToIgnore(folder, folder);
            }
        }

        /// <summary>
        /// With nothing selected, ToLower on null throws and the catch leaves both the table and
        /// the list unchanged.
        /// </summary>
        private void button5_Click(object sender, System.EventArgs e)
        {
            // remove selected item from ignore
            try
            {
                string toRemove = (string)listBox1.SelectedItem;
                ignore.Remove(toRemove.ToLower());
                listBox1.Items.Remove(toRemove);
            }
            catch { /*do nothing on failure*/ }
        }


        /// <summary>
        /// Strips punctuation, dots, dashes, slashes and spaces from the custom extension box so
        /// only comma-separated bare extensions remain. For example "*.mp3, .ogg" becomes
        /// "mp3,ogg". Assigning Text raises this handler again, but the second pass finds nothing
        /// to remove. The caret is then put at the end.
        /// </summary>
        private void textBox1_TextChanged(object sender, System.EventArgs e)
        {
            string val = textBox1.Text;

            val = val.Replace(":", "");
            val = val.Replace("*", "");
            val = val.Replace("?", "");
            val = val.Replace("\"", "");
            val = val.Replace("<", "");
            val = val.Replace(">", "");
            val = val.Replace("|", "");
            val = val.Replace("@", "");
            val = val.Replace("#", "");
            val = val.Replace("$", "");
            val = val.Replace("%", "");
            val = val.Replace("^", "");
            val = val.Replace("&", "");
            val = val.Replace("(", "");
            val = val.Replace(")", "");
            val = val.Replace("-", "");
            val = val.Replace("=", "");
            val = val.Replace("+", "");
            val = val.Replace("[", "");
            val = val.Replace("]", "");
            val = val.Replace(";", "");
            val = val.Replace("'", "");
            val = val.Replace(".", "");
            val = val.Replace("/", "");
            val = val.Replace(" ", "");
            val = val.Replace("\\", "");

            this.textBox1.Text = val;
            textBox1.Select(textBox1.Text.Length, textBox1.Text.Length);

        }

        /// <summary>
        /// Checks every category. Checking checkBox4 and checkBox5 also adds My Documents and
        /// Favorites through their handlers; a box that is already checked raises no event, so
        /// nothing is added twice.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            //select all check boxes
            this.vidCheckBox.Checked = true;
            this.imgCheckBox.Checked = true;
            this.audiocheckBox.Checked = true;
            this.checkBox4.Checked = true;
            this.checkBox5.Checked = true;
            this.msCheckBox.Checked = true;

            this.msmnyCheckBox.Checked = true;
            this.oodocCheckBox.Checked = true;
            this.adobeCheckBox.Checked = true;
            this.intuitCheckBox.Checked = true;
            this.corelCheckBox.Checked = true;
            this.outlookCheckBox.Checked = true;
        }

        /// <summary>
        /// Unchecks every category; the two folder boxes clear their tables through their handlers.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            //deselect all check boxes
            this.vidCheckBox.Checked = false;
            this.imgCheckBox.Checked = false;
            this.audiocheckBox.Checked = false;
            this.checkBox4.Checked = false;
            this.checkBox5.Checked = false;
            this.msCheckBox.Checked = false;

            this.msmnyCheckBox.Checked = false;
            this.oodocCheckBox.Checked = false;
            this.adobeCheckBox.Checked = false;
            this.intuitCheckBox.Checked = false;
            this.corelCheckBox.Checked = false;
            this.outlookCheckBox.Checked = false;
        }


        /// <summary>
        /// Locks or unlocks the burn page controls during long operations. The go button's text
        /// becomes "cancel!" or "backup!", and go_Click reads that text to decide whether a press
        /// starts or cancels.
        /// </summary>
        private void EnableBurnButtons(bool enable)
        {  
            
            if (addfilebutton.InvokeRequired)
            {
                BurnGUICallBack cb = new BurnGUICallBack(EnableBurnButtons);
                this.Invoke(cb, new object[] { enable });
            }
            else
            {             
                addfilebutton.Enabled = enable;
                addfolderbutton.Enabled = enable;
                saveisobutton.Enabled = enable;
                erasediscbutton.Enabled = enable;
                burnbutton.Enabled = enable;
                back.Enabled = enable;
                treeView1.Enabled = enable;
                if (enable)
                    go.Text = "backup!";
                else
                    go.Text = "cancel!";
            }         

        }

        /// <summary>
        /// Enables or disables go from any thread.
        /// </summary>
        private void EnableGoButton(bool enable)
        {
            if (go.InvokeRequired)
            {
                BurnGUICallBack cb = new BurnGUICallBack(EnableGoButton);
                this.Invoke(cb, new object[] { enable });
            }
            else
                go.Enabled = enable;
        }

        /// <summary>
        /// Starts a helper thread that locks the burn buttons, runs the file dialog back on the UI
        /// thread, then unlocks. Invoke blocks the helper until the dialog closes, so the buttons
        /// stay disabled for the whole selection.
        /// </summary>
        private void addfilebutton_Click(object sender, System.EventArgs e)
        {
            // add file(s)
            Thread t = new Thread(new ThreadStart(addFileThread));
            t.IsBackground = true;
            t.Start(); 
        }

        /// <summary>
        /// Dialogs and tree changes must run on the UI thread, so AddFiles goes through Invoke
        /// while the worker only toggles the buttons.
        /// </summary>
        private void addFileThread()
        {
            EnableBurnButtons(false);
            this.Invoke(new AddItemsDelegate(AddFiles));
            EnableBurnButtons(true);
        }

        /// <summary>
        /// Folder version of the add-file flow, running AddFolder on the UI thread while the
        /// buttons are locked.
        /// </summary>
        private void addfolderbutton_Click(object sender, System.EventArgs e)
        {
            //add folder                        
            Thread t = new Thread(new ThreadStart(addFolderThread));
            t.IsBackground = true;
            t.Start();
            
        }
        private void addFolderThread()
        {

            EnableBurnButtons(false);           
            this.Invoke(new AddItemsDelegate(AddFolder));          
            EnableBurnButtons(true);
        }
        /// <summary>
        /// Worker for drag-and-drop. The dropped paths arrive as an object and are added on the UI
        /// thread while the buttons are locked.
        /// </summary>
        private void addDraggedFileOrFolderThread(object add)
        {
            EnableBurnButtons(false);
            this.Invoke(new AddDraggedDelegate(this.addDraggedFileOrFolder), new object[] { add });
            EnableBurnButtons(true);            
        }
        /// <summary>
        /// Adds each dropped path. Folders are expanded through a throwaway Joliet image so the
        /// tree can mirror their contents, and single files go at the top level.
        /// </summary>
        private void addDraggedFileOrFolder(object add)
        {
            string[] paths = (string[])add;
            foreach (string path in paths)
            {
                if (Directory.Exists(path))
                {
                    //add folder
                    CJolietImage jolietImg = new CJolietImage();
                    CNode jolietRoot = jolietImg.Root;
                    // The image is only used to walk the folder's contents; AddToVisualTree reads
                    // its node chain and then the image is dropped.
                    CNode jolietNode = jolietRoot.AddFolder("", path);

                    // a folder already in the tree adds no node, so its size is not counted again
                    if (!burntree.ContainsKey(path))
                        recalculateFreeSpace(path, true);
          
                    AddToVisualTree(treeView1.Nodes, jolietNode);
                }
                else
                {
                    //add file
                    string name = Path.GetFileName(path);
                    // A dropped file becomes a top-level node. Its path is recorded in burntree
                    // and its size counted only the first time.
                    CustomVisualNode cn = new CustomVisualNode(name, path, false);
                    if (!burntree.ContainsKey(cn.AbsoluteName))
                    {                        
                        treeView1.Nodes.Add(cn);
                        burntree.Add(cn.AbsoluteName, "");
                        recalculateFreeSpace(path, true);
                    }
                }
            }           
        }

        /// <summary>
        /// Asks for a folder, counts its size unless it is already in the tree, and mirrors its
        /// contents into treeView1 through a throwaway Joliet image.
        /// </summary>
        private void AddFolder()
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();            
            folderBrowserDialog.Description = "Select the directory that you want to add to the disc";
            folderBrowserDialog.ShowNewFolderButton = false;

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {

                /* Create the image */
                CJolietImage jolietImg = new CJolietImage();
                CNode jolietRoot = jolietImg.Root;
                CNode jolietNode = jolietRoot.AddFolder("", folderBrowserDialog.SelectedPath);

                if (!burntree.ContainsKey(folderBrowserDialog.SelectedPath))
                    recalculateFreeSpace(folderBrowserDialog.SelectedPath, true);

                AddToVisualTree(treeView1.Nodes, jolietNode);                
            }
        }
        /// <summary>
        /// Copies a Joliet node chain into tree nodes: siblings are walked through NextKid, and
        /// each node's FirstKid starts a recursive call for its children. Whether a node is a
        /// folder is read from the file system attributes of its path. Paths already in burntree
        /// are not added again.
        /// </summary>
        private void AddToVisualTree(TreeNodeCollection VisualTreeNode, CNode JolietNode)
        {
            while (JolietNode != null)
            {                
                string name = Path.GetFileName(JolietNode.AbsoluteName);
                Boolean isdir = false;
                if ((File.GetAttributes(JolietNode.AbsoluteName) & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    isdir = true;                    
                }
                CustomVisualNode cn = new CustomVisualNode(name, JolietNode.AbsoluteName, isdir);
                if (!burntree.ContainsKey(cn.AbsoluteName))
                {
                    VisualTreeNode.Add(cn);
                    burntree.Add(cn.AbsoluteName, "");
                }
                if (JolietNode.FirstKid != null)
                    AddToVisualTree(cn.Nodes, JolietNode.FirstKid);

                JolietNode = JolietNode.NextKid;
            }
        }


        #region More Burn Code
        /// <summary>
        /// Rebuilds the disc layout from the visual tree. Files are added by their full path;
        /// folders are recreated by display name and filled recursively, so the disc mirrors
        /// treeView1 and not the source folders.
        /// </summary>
        private void CreateJolietImageFromTree(CNode JolietNode, CustomVisualNode VisualNode)
        {
            if (!VisualNode.IsFolder)
            {
                JolietNode.AddFile("", VisualNode.AbsoluteName);
            }
            else
            {
                CNode ChildrenNode = JolietNode.AddFolder(VisualNode.Text, "");
                foreach (CustomVisualNode iteratorNode in VisualNode.Nodes)
                {
                    CreateJolietImageFromTree(ChildrenNode, iteratorNode);
                }
            }
        }

        /// <summary>
        /// Adds each file picked in the dialog as a top-level node, skipping paths already in
        /// burntree. BeginUpdate and EndUpdate hold off redrawing until all files are added.
        /// </summary>
        private void AddFiles()
        {


            // Display an Open File Dialog to get the files to add
            if (dlgOpenFile.ShowDialog() == DialogResult.OK)
            {
                treeView1.BeginUpdate();
                for (int i = 0; i < dlgOpenFile.FileNames.GetLength(0); i++)
                {
                    string name = Path.GetFileName(dlgOpenFile.FileNames[i]);
                    CustomVisualNode cn = new CustomVisualNode(name, dlgOpenFile.FileNames[i], false);
                    if (!burntree.ContainsKey(cn.AbsoluteName))
                    {
                        treeView1.Nodes.Add(cn);
                        burntree.Add(cn.AbsoluteName, "");
                        recalculateFreeSpace(dlgOpenFile.FileNames[i], true);
                    }
                }
                treeView1.EndUpdate();             

            }
        }

       
        #endregion
        /// <summary>
        /// Acts on the go button for whichever method and page are showing. Its text, "backup!" or
        /// "cancel!", tells whether this press starts or cancels the current operation. The copy,
        /// burn and FTP branches each handle both states.
        /// </summary>
        public void go_Click(object sender, System.EventArgs e)
        {
            if (radioButton1.Checked == true)
            {
                //start the backup
                if (go.Text.Equals("backup!"))
                {
                    // A copy backup starts by resetting counters and labels, then rebuilding the
                    // extension table and ignore list, and only then dims the controls and takes
                    // snapshots of the paths before performBackup starts.
                    numFilesChecked = 0;
                    numFilesCopied = 0;
                    label21.Text = "Files Copied: " + 0;
                    label22.Text = "Files Checked: " + 0;

                    running = true;
                    clearTables();
                    generateAllFileTables();
                    setupBackupFolderIgnore();
                    dimCopyGUI();

                    maindest = getDestinationDir();
                    mainsrc = getSourceDrive();

                    backup = new Thread(new ThreadStart(performBackup));
                    backup.IsBackground = true;
                    backup.Start();

                }
                else if (go.Text.Equals("cancel!"))
                {
                    // Cancel only clears running and re-enables the controls. The backup thread
                    // sees the flag and stops at its next check, so some work may still finish
                    // after the controls are back.
                    running = false;
                    activateCopyGUI();
                }
            }
            else if (radioButton2.Checked == true)
            {
                //start the backup
                if (copyBackupPanel.Visible && go.Text.Equals("backup!"))
                {
                    numFilesChecked = 0;
                    numFilesCopied = 0;
                    label21.Text = "Files Copied: " + 0;
                    label22.Text = "Files Checked: " + 0;

                    running = true;
                    clearTables();
                    generateAllFileTables();
                    setupBackupFolderIgnore();

                    dimCopyGUI();

                    maindest = getDestinationDir();
                    mainsrc = getSourceDrive();

                    backup = new Thread(new ThreadStart(performBackup));
                    backup.IsBackground = true;
                    backup.Start();
                }
                else if (copyBackupPanel.Visible && go.Text.Equals("cancel!"))
                {
                    running = false;
                    activateCopyGUI();
                }

                // On the burn page, "backup!" starts a burn and "cancel!" asks before cancelling
                // the device.
                if (burnBackupPanel.Visible && go.Text.Equals("backup!"))
                {
                    burnbutton_Click(sender, e);
                }
                else if (burnBackupPanel.Visible && go.Text.Equals("cancel!"))
                {
                    //display a confirmation box
                    DialogResult result = MessageBox.Show(this, "Do you want to cancel the current operation?", "Warning", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        // Cancels on the drive chosen in comboBox2, through driveIndex.
                        CDevice Device = Devices.GetDevice(driveIndex);
                        Device.Cancel();
                        SetStatus("Ready");
                        ShowProgress(0);
                    }
                }
            }
          else if (radioButton3.Checked == true)
          {
                // For FTP, the copy page first produces the zip, then the FTP page uploads it.
                updateFTPStatus(status_IDLE);
                //start the backup
                if (copyBackupPanel.Visible && go.Text.Equals("backup!"))
                {

                    numFilesChecked = 0;
                    numFilesCopied = 0;
                    label21.Text = "Files Copied: " + 0;
                    label22.Text = "Files Checked: " + 0;

                    running = true;
                    clearTables();
                    generateAllFileTables();
                    setupBackupFolderIgnore();
                    dimCopyGUI();
                    maindest = getDestinationDir();
                    mainsrc = getSourceDrive();

                    backup = new Thread(new ThreadStart(performBackup));
                    backup.IsBackground = true;
                    backup.Start();
                }
                else if (copyBackupPanel.Visible && go.Text.Equals("cancel!"))
                {
                    running = false;
                    activateCopyGUI();
                }

                //code specific to FTP Backup
                #region FTP Backup
                if (ftpBackupPanel.Visible && go.Text.Equals("backup!"))
                {
                    //disable the FTP Gui
                    go.Text = "cancel!";

                    /* extract FTP data from GUI and pipe it into vars*/
                    // An empty or too long port field leaves port at 0, which the check below refuses.
                    int port;
                    // A value above the valid range, such as "70000", still parses, and the range
                    // check below rejects it.
                    int.TryParse(textBox4.Text, out port);
                    int timeout = 10;
                    string addy = textBox3.Text.Trim();
                    string username = textBox5.Text.Trim();
                    string pass = textBox6.Text;
                    string directory = textBox7.Text.Trim();

                    //reset the bar
                    numFilesChecked = 0;
                    numFilesCopied = 0;

                    mainsrc = getSourceDrive();

                    /* setup the return files tables */
                    clearTables();
                    generateAllFileTables();
                    setupBackupFolderIgnore();

                    // Valid ports are 1 to 65535. Outside that range only the status is set, and
                    // go keeps the "cancel!" text it was given above.
                    if (port > 0 && port <= 65535)
                    {

                        bool continueBackup = true;

                        running = true;
                        //disable the backup gui
                        activateFTPGUI(false);

                        /* configure the FTP host with the GUI vars */
                        ftp = new FTPC.FtpClient(addy, username, pass, timeout, port);
                        // Hands the form to the FTP client along with the connection details.
                        ftp.addForm(this);
                        //attempt to connect to the server
                        try
                        {
                            ftp.Login();
                            // After a login, the upload folder is created. Only an "Access is
                            // denied" failure stops the run; any other failure here is ignored and
                            // the run continues.
                            if (ftp.loggedin)
                            {
                                //successfully connected to the FTP server                                          
                                try
                                {
                                    ftp.MakeDir(directory);
                                }
                                catch (Exception dirErr)
                                {
                                    if (dirErr.Message.Contains("Access is denied"))
                                    {
                                        /* can't make directory, no permission */
                                        continueBackup = false;
                                        label19.Text = "FTP Upload Failed: No write permission for specified directory";
                                        try
                                        {
                                            ftp.Close();
                                        }
                                        catch { }
                                        activateFTPGUI(true);
                                        go.Text = "backup!";
                                    }
                                }
                            }

                            if (continueBackup)
                            {
                                // The upload runs on its own background thread so the window stays
                                // responsive during the transfer.
                                ftp.ChangeDir(directory);

                                //start the backup thread so the backup doesn't
                                //mess up when browsing the GUI
                                Thread backup = new Thread(new ThreadStart(uploadBackupFile));
                                backup.IsBackground = true;
                                backup.Start();
                            }
                        }
                        catch (Exception err)
                        {
                            // The error message text decides which status to show; an error that
                            // matches none of these leaves the label unchanged. In every case the
                            // connection is closed and the controls are unlocked.
                            if (err.Message.Contains("Couldn't connect to remote server"))
                            {
                                label19.Text = "FTP Connection Failed: Couldn't connect to remote server";
                            }
                            else if (err.Message.Contains("Authentication failed"))
                            {
                                label19.Text = "FTP Login Failed: Incorrect username or password";
                            }
                            else if (err.Message.Contains("Access is denied"))
                            {
                                label19.Text = "FTP Upload Failed: No write permission for specified directory";
                            }
                            try
                            {
                                //close the connection and free resources
                                ftp.Close();
                            }
                            catch { }
                            activateFTPGUI(true);
                            go.Text = "backup!";
                        }
                    }
                    else
                        updateFTPStatus("Error: port must be from 1 to 65535");
                }
                else if (ftpBackupPanel.Visible && go.Text.Equals("cancel!"))
                {
                    // Closes the connection and puts the FTP controls, progress bar and status
                    // back to idle.
                    try
                    {
                        ftp.Close();
                    }
                    catch { }
                    activateFTPGUI(true);
                    ShowProgressFTP(0);
                    updateFTPStatus(status_IDLE);
                    go.Text = "backup!";
                }
                #endregion
          }
        }

        /* this function is run in separate thread, causes backup to cancel
         * from here if true, respond to this event and stop backup */
        public void cancelFTPBackup()
        {
            try
            {
                ftp.Close();
            }
            catch { }
            activateFTPGUI(true);
            ShowProgressFTP(0);
            updateFTPStatus(status_IDLE);
            go.Text = "backup!";
        }
        #region FTP MEthods
        /// <summary>
        /// Worker that uploads the zip written by the copy backup: destination folder plus the zip
        /// name box. The final status is done, or the failure message, and the controls are
        /// unlocked in both cases.
        /// </summary>
        private void uploadBackupFile()
        {
            /* update progress bar with upload info */
            updateFTPStatus(status_UPLOADING);
            string result = status_DONE;
            try
            {
                ftp.Upload(getDestinationDir() + "\\" + textBox8.Text);
                ftp.Close();
            }
            catch (Exception err)
            {
                result = "FTP Upload Failed: " + err.Message;
                try
                {
                    ftp.Close();
                }
                catch { }
            }

            //update progress label and enable gui; activateFTPGUI also sets go back to "backup!"
            activateFTPGUI(true);
            ShowProgressFTP(0);
            updateFTPStatus(result);
        }
        /// <summary>
        /// Upload folder as typed, without surrounding spaces.
        /// </summary>
        private String getFTPDir()
        {
            return textBox7.Text.Trim();
        }
       
        #endregion
        /// <summary>
        /// Locks the copy page while a backup runs and turns go into a cancel button. It marshals
        /// to the UI thread when needed.
        /// </summary>
        private void dimCopyGUI()
        {


            if (button3.InvokeRequired)
            {
                DimGUICallback d = new DimGUICallback(dimCopyGUI);
                this.Invoke(d);
            }
            else
            {
                button3.Enabled = false;
                button4.Enabled = false;
                button5.Enabled = false;
                button11.Enabled = false;
                button12.Enabled = false;
                textBox2.Enabled = false;
                listBox1.Enabled = false;
                listBox2.Enabled = true;
                next.Enabled = false;
                back.Enabled = false;
                go.Text = "cancel!";
            }
        }

        /// <summary>
        /// Unlocks the copy page and sets go back to "backup!". performBackup calls it from its
        /// worker thread when it ends.
        /// </summary>
        private void activateCopyGUI()
        {
            if (button3.InvokeRequired)
            {
                ActivateGUICallback d = new ActivateGUICallback(activateCopyGUI);
                this.Invoke(d);
            }
            else
            {
                button3.Enabled = true;
                button4.Enabled = true;
                button5.Enabled = true;
                button11.Enabled = true;
                button12.Enabled = true;
                textBox2.Enabled = true;
                listBox1.Enabled = true;
                listBox2.Enabled = true;
                next.Enabled = true;
                back.Enabled = true;
                go.Text = "backup!";
            }
        }

        /// <summary>
        /// Locks or unlocks the FTP fields and the navigation buttons, and sets go's text to match.
        /// </summary>
        private void activateFTPGUI(bool enable)
        {
            if (button3.InvokeRequired)
            {
                ActivateFTPGUICallback d = new ActivateFTPGUICallback(activateFTPGUI);
                this.Invoke(d, new object[] { enable });
            }
            else
            {
                this.textBox3.Enabled = enable;
                this.textBox4.Enabled = enable;
                this.textBox5.Enabled = enable;
                this.textBox6.Enabled = enable;
                this.textBox7.Enabled = enable;
                this.next.Enabled = enable;
                this.back.Enabled = enable;
                if (enable)
                    go.Text = "backup!";
                else
                    go.Text = "cancel!";
            }
        }

        #region Delegates
        /// <summary>
        /// Delegate types used with Invoke so each UI helper can re-run itself on the UI thread.
        /// </summary>
        private delegate void ActivateFTPGUICallback(bool enable);
        private delegate void ActivateGUICallback();
        private delegate void CbxCallback();
        private delegate void DimGUICallback();
        private delegate void AddItemsDelegate();
        private delegate void AddDraggedDelegate(object add);
        private delegate void AddTreeDelegate(TreeNodeCollection VisualTreeNode, CNode JolietNode);
        private delegate void TreeDelegate();
        private delegate void BurnGUICallBack(bool enable);
        private delegate string SrcDirCallback();
        private delegate string DestDirCallback();
        private delegate void ShowProgressDelegate(int Percent);
        private delegate void ShowFTPProgressDelegate(int percent);
        private delegate void ShowStatusDelegate(string status);
        private delegate void GeneralGuiCallback(int i);
        private delegate void FreeLabelCallBack(string text);
        #endregion
        /// <summary>
        /// Page 1 leads to 2, and 2 leads to 3 for every method. From 3, burn goes to 4 and FTP
        /// goes to 6; copy stops at 3, where next is disabled.
        /// </summary>
        private void next_Click(object sender, System.EventArgs e)
        {
            if (currentPage == 1)
            {
                if (radioButton1.Checked || radioButton2.Checked || radioButton3.Checked)
                {
                    this.showPage(2);
                }
            }
            else if (currentPage == 2)
            {
                if (radioButton1.Checked || radioButton2.Checked || radioButton3.Checked)
                {
                    if (radioButton1.Checked)
                    {
                        this.showPage(3);
                    }
                    else if (radioButton2.Checked)
                    {
                        this.showPage(3);
                    }
                    else if (radioButton3.Checked)
                    {
                        this.showPage(3);
                       
                    }
                }
            }
            else if (currentPage == 3 && radioButton2.Checked)
            {
                this.showPage(4);
            }
            else if (currentPage == 3 && radioButton3.Checked)
            {
                this.showPage(6);
            }
        }

        /// <summary>
        /// Goes back one page, except that FTP jumps from 6 straight to 3, since it has no page 4
        /// or 5.
        /// </summary>
        private void back_Click(object sender, System.EventArgs e)
        {
            if (radioButton1.Checked && currentPage >= 1)
            {
                this.showPage(currentPage - 1);
            }
            else if (radioButton2.Checked && currentPage >= 1)
            {
                
                this.showPage(currentPage - 1);
            }
            else if (radioButton3.Checked && currentPage >= 1)
            {
                if (this.currentPage == 6)
                    this.showPage(3);
                else
                    this.showPage(currentPage - 1);
            }
        }

        /// <summary>
        /// Removes wildcard and redirection characters from the destination path but keeps ':' and
        /// '\', so drive-letter paths stay valid. The caret is moved to the end after the
        /// assignment.
        /// </summary>
        private void textBox2_TextChanged(object sender, System.EventArgs e)
        {
            string s = textBox2.Text;
            s = s.Replace("*", "");
            s = s.Replace("?", "");
            s = s.Replace("\"", "");
            s = s.Replace("<", "");
            s = s.Replace(">", "");
            s = s.Replace("|", "");
            textBox2.Text = s;
            textBox2.Select(textBox2.Text.Length, textBox2.Text.Length);
        }

        /// <summary>
        /// Empties the per-run tables before a new backup. The ignore list and the folder lists are
        /// kept.
        /// </summary>
        private void clearTables()
        {
            copiedFiles.Clear();
            fileTypeTable.Clear();
        }
        /// <summary>
        /// Splits on commas and skips blank entries and extensions already in the table. For
        /// example, "abc, ,xyz" adds abc and xyz under "custom extensions\".
        /// </summary>
        private void parseCustomExtentions()
        {
            char[] delimeter = { ',' };
            string s = this.textBox1.Text;
            // Keeps the raw text so the custom extensions used in this run can still be read after
            // parsing.
            extensionText = s;
            string[] split = s.Split(delimeter);
            foreach (string s2 in split)
            {
                s = s2.Trim();
                if (!s.Equals("") && !fileTypeTable.ContainsKey(s))
                {
                    fileTypeTable.Add(s, "custom extensions" + Path.DirectorySeparatorChar + s);
                }
            }
        }

        /// <summary>
        /// Worker thread for a copy backup. It copies My Documents, then Favorites, then the extra
        /// folders, then searches the source drive for matched extensions, pruning empty folders
        /// after each phase. When zipping, everything goes into a temp subfolder that is zipped and
        /// then deleted. The final status and controls are restored in every case.
        /// </summary>
        private void performBackup()
        {
          
            running = true;

            // Enumerators are taken before copying starts; the tables must not change while the
            // backup runs, or MoveNext throws.
            IDictionaryEnumerator myEnum = foldersToCopy.GetEnumerator();
            IDictionaryEnumerator mydoc = myDocToCopy.GetEnumerator();
            IDictionaryEnumerator fav = favToCopy.GetEnumerator();

            //if the zip file is checked, put all of it in a temp directory and create the
            //zip file from there.
            string temp = @"\temp\";

            string copyTo;
            string key;
            string[] pbroken;
       
            updateStatus(status_COPYING);
            string result = status_DONE;
      
            /* Copy the users my documents folder */
            while (mydoc.MoveNext())
            {
                copyTo = (string)mydoc.Value;
                key = (string)mydoc.Key;

                pbroken = copyTo.Split(Path.DirectorySeparatorChar);
                if (!zipCheckBox.Checked)
                {
                    // The folder is copied into a destination subfolder named by its key, for
                    // example "<user>.My Documents".
                    engine.copyFolder(copyTo, getDestinationDir() + key);
                }
                else
                {
                    engine.copyFolder(copyTo, getDestinationDir() + temp + key);
                }
            }
            // Removes top-level destination folders that ended up empty after this phase.
            cleanUpEmptyFolders();

            /* Copy the users favorites folder */
            while (fav.MoveNext())
            {
                copyTo = (string)fav.Value;
                key = (string)fav.Key;

                pbroken = copyTo.Split(Path.DirectorySeparatorChar);
                if (!zipCheckBox.Checked)
                {
                    engine.copyFolder(copyTo, getDestinationDir() + key);
                }
                else
                {
                    engine.copyFolder(copyTo, getDestinationDir() + temp + key);
                }

            }
            cleanUpEmptyFolders();

            //start the search and copy
            while (myEnum.MoveNext())
            {
                copyTo = (string)myEnum.Value;
                key = (string)myEnum.Key;
                // Uses only the last path segment of the key as the target folder name, so a key
                // of "D:\Data\Projects" writes into "Projects".
                key = key.Substring(key.LastIndexOf(Path.DirectorySeparatorChar) + 1, key.Length - key.LastIndexOf(Path.DirectorySeparatorChar) - 1);

                pbroken = copyTo.Split(Path.DirectorySeparatorChar);
                if (!zipCheckBox.Checked)
                {
                    engine.copyFolder(copyTo, getDestinationDir() + key);
                }
                else
                {
                    engine.copyFolder(copyTo, getDestinationDir() + temp + key);
                }
            }

            cleanUpEmptyFolders();

            updateStatus(status_SEARCH);
            //copy files only starting from the source 
            if (fileTypeTable.Count > 0)
            {
                if (!zipCheckBox.Checked)
                {
                    engine.copyFilesBasedOnExtension(mainsrc, maindest);
                }
                else
                {
                    engine.copyFilesBasedOnExtension(mainsrc, maindest + temp);
                }
                updateStatus(status_CLEAN);
            }

            cleanUpEmptyFolders();

            /* perform the zip function if selected */
            if (this.zipCheckBox.Checked && this.running)
            {
                updateStatus(status_ZIP1);
                /* see if anything was actually backed up, if it was
                 * 1) create the zip file
                 * 2) remove the temp directory
                 */
                try
                {
                    if (System.IO.Directory.Exists(getDestinationDir() + temp))
                    {
                        // A failure in zipping or in deleting temp ends in a failed status; temp
                        // is only deleted once the zip is made.
                        engine.createZipFile(getDestinationDir() + "\\" + textBox8.Text, getDestinationDir() + temp);
                        System.IO.Directory.Delete(getDestinationDir() + temp, true);
                    }
                }
                catch
                {
                    result = "Status: zip failed";
                }
            }

            // Clears running before restoring the controls, so the status and buttons match a
            // finished state.
            running = false;          
            updateStatus(result);
            activateCopyGUI();

        }
        /// <summary>
        /// Deletes empty subfolders one level below the destination, checking running before each
        /// folder so a cancel stops it. A folder whose contents cannot be listed is left alone.
        /// </summary>
        private void cleanUpEmptyFolders()
        {
            string root = getDestinationDir();
            String[] dirs = null;
            try
            {
                if (root != null && !root.Equals(""))
                {
                    dirs = System.IO.Directory.GetDirectories(root);
                }
            }
            catch { }

            if (dirs != null)
            {

                for (int i = 0; i < dirs.Length; i++)
                {
                    if (!running)
                        return;
                    String[] files = null;
                    try
                    {
                        files = System.IO.Directory.GetFileSystemEntries(dirs[i]);
                    }
                    catch { }
                    if (files != null && files.Length == 0)
                        System.IO.Directory.Delete(dirs[i]);
                }
            }
        }

        /// <summary>
        /// Adds or clears the Documents entry. Adding twice would throw from Hashtable.Add, so
        /// callers add only when the checkbox changes to checked, or clear first.
        /// </summary>
        private void updateMyDoc(bool doc)
        {
            if (doc)
            {
                string myDoc = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                myDocToCopy.Add(Environment.UserName + ".My Documents", myDoc);
            }
            else
            {
                myDocToCopy.Clear();
               
            }
        }

        /// <summary>
        /// Favorites counterpart of updateMyDoc, with the same single-entry rule.
        /// </summary>
        private void updateFavs(bool fav)
        {
            if (fav)
            {
                string theFav = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
                favToCopy.Add(Environment.UserName + ".Favorites", theFav);
            }
            else
            {
                favToCopy.Clear();
            }
        }

        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            updateMyDoc(checkBox4.Checked);
        }

        private void checkBox5_CheckedChanged(object sender, EventArgs e)
        {
            updateFavs(checkBox5.Checked);
        }


        /// <summary>
        /// Adds a chosen folder to copy under its last path segment. A folder named My Documents or
        /// Favorites gets its parent's name put in front, so "C:\Data\Favorites" is added as
        /// "Data.Favorites". A drive root, whose last segment is empty, is skipped.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog3.ShowDialog() == DialogResult.OK)
            {
                string brokenpath = folderBrowserDialog3.SelectedPath;
                string[] s = brokenpath.Split(Path.DirectorySeparatorChar);
                //if its not the drive letter
                if (!s[s.Length - 1].Equals(""))
                {
                    //if its the my documents fodler
                    if (s[s.Length - 1].ToLower().Equals(this.mydoc.ToLower()))
                    {
                        //add the parent folder
                        s[s.Length - 1] = s[s.Length - 2] + "." + s[s.Length - 1];
                    }
                    //like wise for the favorites folder
                    else if (s[s.Length - 1].ToLower().Equals(favs.ToLower()))
                    {
                        s[s.Length - 1] = s[s.Length - 2] + "." + s[s.Length - 1];
                    }
                    addFolderToDialog(s[s.Length - 1], brokenpath);                    
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then erases on a separate thread. That thread is not a background
        /// thread, so the process stays alive until the erase finishes.
        /// </summary>
        private void erasediscbutton_Click(object sender, EventArgs e)
        {
            //erase the disc
            DialogResult result = MessageBox.Show(this, "Do you want to erase the disc?", "Warning", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                Thread t = new Thread(new ThreadStart(EraseDisc));
                t.Start();
            }
        }
        /// <summary>
        /// TestUnitReady throws when the drive is not ready, and that throw is turned into false.
        /// </summary>
        private bool CheckIsUnitReady(int DeviceIndex)
        {
            if (DeviceIndex < 0)
            {
                return false;
            }
            CDevice Device = Devices.GetDevice(DeviceIndex);
            try
            {
                Device.TestUnitReady();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True when the drive can write any of the listed CD or DVD formats.
        /// </summary>
        private bool CheckIsDeviceWritable(int DeviceIndex)
        {


            if (DeviceIndex < 0)
            {
                return false;
            }

            CDevice Device = Devices.GetDevice(DeviceIndex);
            SetStatus("Checking if device can write DVD disc");
            if (Device.SupportDVDPlusRWrite || Device.SupportDVDPlusRWWrite || Device.SupportDVDRAMWrite || Device.SupportDVDRWrite || Device.SupportCDRWrite || Device.SupportCDRWWrite)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only for a blank disc. A failure to read the disc info shows a message and counts
        /// as not empty.
        /// </summary>
        private bool CheckIsDiscEmpty(int DeviceIndex)
        {

            if (DeviceIndex < 0)
            {
                return false;
            }

            CDevice Device = Devices.GetDevice(DeviceIndex);
            try
            {
                SetStatus("Checking is disc empty");
                CDiscInfo DiscInfo = Device.GetDiscInfo();
                if (DiscInfo.IsBlank)
                {
                    return true;
                }
            }
            catch
            {
                SetStatus("Failed");
                MessageBox.Show("Unable to check disc status");
            }

            return false;
        }

        /// <summary>
        /// True only for CD-RW, DVD+RW, DVD-RAM and DVD-RW discs. A failure to read the disc type
        /// counts as not rewritable.
        /// </summary>
        private bool CheckIsDiscReWritable(int DeviceIndex)
        {

            if (DeviceIndex < 0)
            {
                return false;
            }

            CDevice Device = Devices.GetDevice(DeviceIndex);
            try
            {
                SetStatus("Checking device type");
                SBX_DISC_TYPE DiscType = Device.GetInsertedDiscType();
                if (DiscType == SBX_DISC_TYPE.DT_CDRW || DiscType == SBX_DISC_TYPE.DT_DVDPLUSRW || DiscType == SBX_DISC_TYPE.DT_DVDRAM || DiscType == SBX_DISC_TYPE.DT_DVDRW)
                {
                    return true;
                }
            }
            catch
            {
                SetStatus("Failed");
                MessageBox.Show("Unable to check disc status");
            }

            return false;
        }
        /// <summary>
        /// Checks that a drive is selected, ready, holding a rewritable disc and able to write. It
        /// then erases, ejects and reports progress through the callback, with the burn buttons
        /// locked. The free space is re-read at the end.
        /// </summary>
        private void EraseDisc()
        {
            if (comboBox2.SelectedIndex < 0)
            {
                SetStatus("Select a burn capable drive");
                return;
            }

            if (!CheckIsUnitReady(comboBox2.SelectedIndex))
            {
                SetStatus("The drive isn't ready");
                return;
            }

            CDevice Device = Devices.GetDevice(comboBox2.SelectedIndex);


            if (!CheckIsDiscReWritable(comboBox2.SelectedIndex))
            {
                SetStatus("Disc is not rewritable");
                return;
            }

            if (!CheckIsDeviceWritable(comboBox2.SelectedIndex))
            {
                SetStatus("Unable to erase disc");
                return;
            }

            CallBack callback = new CallBack(this);
            Device.Callback = callback;

            ShowProgress(0);

            EnableBurnButtons(false);
            isBusy = true;
            try
            {
                SetStatus("Testing If Unit Is Ready");
                Device.TestUnitReady();
                // 65535 for both speeds asks the drive for its highest available speed, as the
                // burn code notes.
                Device.SetSpeeds(65535, 65535);

                SetStatus("Erasing disc");
                Device.Erase(false);

                ShowProgress(100);

                SetStatus("Ejecting disc");
                Device.Eject();

                SetStatus("Finished");
            }
            catch
            {
                SetStatus("Unable to erase disc");
            }

            SetStatus("Ready");
            isBusy = false;
            EnableBurnButtons(true);
            recalculateFreeSpace(null, true);
        }

        /// <summary>
        /// Sets the burn progress bar and status text from any thread. The value must stay within
        /// the bar's 0–100 range.
        /// </summary>
        public void ShowProgress(int Percent)
        {

            if (this.burnprogress.InvokeRequired)
            {
                ShowProgressDelegate d = new ShowProgressDelegate(ShowProgress);
                this.Invoke(d, new object[] { Percent });
            }
            else
            {
                this.burnprogress.Value = Percent;
                this.stbStatus.Text = "Burning: " + Percent + "% complete";
            }
        }

        /// <summary>
        /// FTP counterpart of ShowProgress, updating progressBar2 and label19.
        /// </summary>
        public void ShowProgressFTP(int Percent)
        {

            if (this.progressBar2.InvokeRequired)
            {
                ShowFTPProgressDelegate d = new ShowFTPProgressDelegate(ShowProgressFTP);
                this.Invoke(d, new object[] { Percent });
            }
            else
            {
                this.progressBar2.Value = Percent;
                this.label19.Text = "Uploading: " + Percent + "% complete";

            }
        }


        /// <summary>
        /// Sets the burn page status text from any thread.
        /// </summary>
        public void SetStatus(string status)
        {
            if (this.stbStatus.InvokeRequired)
            {
                ShowStatusDelegate d = new ShowStatusDelegate(SetStatus);
                this.Invoke(d, new object[] { status });
            }
            else
            {
                this.stbStatus.Text = status;
            }
        }


        /// <summary>
        /// Ejects the disc in the selected drive with the burn buttons locked, and reports a
        /// failure in the status.
        /// </summary>
        private void Eject()
        {
            if (comboBox2.SelectedIndex < 0)
            {
                return;
            }



            EnableBurnButtons(false);

            CDevice Device = Devices.GetDevice(comboBox2.SelectedIndex);

            try
            {
                SetStatus("Ejecting...");
                Device.Eject();
            }
            catch
            {
                SetStatus("Unable to eject disc");
            }

            SetStatus("Ready");

            EnableBurnButtons(true);
        }
        /// <summary>
        /// Burns only when the tree has at least one node. The burn thread is not a background
        /// thread, so closing the window does not end the process mid-burn.
        /// </summary>
        private void burnbutton_Click(object sender, EventArgs e)
        {                        
            if (this.treeView1.Nodes.Count > 0)
            {
                Thread t = new Thread(new ThreadStart(BurnImage));
                t.Start();
            }
        }

        

        /// <summary>
        /// Refuses when the selection is larger than the free space, then checks drive selection,
        /// readiness, an empty disc and write support in that order. It builds a Joliet image from
        /// the tree, writes it as one track, ejects, and always unlocks the buttons afterwards.
        /// </summary>
        private void BurnImage()
        {
            if (usedSpace <= discSpace)
            {
                if (driveIndex < 0)
                {
                    SetStatus("Select a burn capable drive");
                    return;
                }

                if (!CheckIsUnitReady(driveIndex))
                {
                    SetStatus("Drive isn't ready");
                    return;
                }

                if (!CheckIsDiscEmpty(driveIndex))
                {
                    SetStatus("Please use an empty disc");
                    return;
                }

                if (!CheckIsDeviceWritable(driveIndex))
                {
                    SetStatus("Drive not writable");
                    return;
                }
                EnableBurnButtons(false);
                isBusy = true;
                CDevice Device = Devices.GetDevice(driveIndex);


                ShowProgress(0);

                SetStatus("Creating filesystem");

                CJolietImage JolietImage = new CJolietImage();

                try
                {
                    // Create the file system image
                    foreach (CustomVisualNode Node in treeView1.Nodes)
                    {
                        CreateJolietImageFromTree(JolietImage.Root, Node);
                    }
                    /* Build(uint iSectorTypeLength, string bstrVolumeLabel, string bstrUDFReserved) */
                    JolietImage.Build(0, "backup", "");
                }
                catch
                {
                    SetStatus("Image generation failed");
                    isBusy = false;
                    EnableBurnButtons(true);
                    return;
                }

                try
                {
                    CallBack callback = new CallBack(this);
                    Device.Callback = callback;

                    // Test if unit is ready       
                    Device.TestUnitReady();



                    // Set highest speed available for this drive
                    Device.SetSpeeds(65535, 65535);

                    bool TestMode = false;
                    bool BUPEnabled = false;
                    Device.GetBUP(out BUPEnabled, out TestMode);
                    // BUP is switched on when the drive reports test mode with BUP off.
                    if (TestMode && !BUPEnabled)
                    {
                        Device.SetBUP(true);
                    }


                    SetStatus("Sending optimum power calibration");
                    // Send optimum power calibration
                    Device.SendOPC();

                    SetStatus("Burning");
                    // write the file system image
                    Device.TrackAtOnceFromFileSystemHandle((int)JolietImage.FileSystemHandle, false, true);

                    ShowProgress(100);

                    SetStatus("Ejecting");
                    // Eject disk
                    Device.Eject();

                    SetStatus("Finished - Disc burned successfully");
                }

                catch
                {
                    SetStatus("Burn failed");
                }

                ShowProgress(0);
                isBusy = false;
                SetStatus("Ready");

                EnableBurnButtons(true);
            }
            else
            {                
                SetStatus("Cannot burn more than disc capacity");
            }
        }

        /// <summary>
        /// Locks the burn buttons before the save dialog opens. If the dialog is cancelled they are
        /// unlocked at once; otherwise SaveImageToFile unlocks them when it is done.
        /// </summary>
        private void saveisobutton_Click(object sender, EventArgs e)
        {
            EnableBurnButtons(false);
            ShowProgress(0);

            DialogResult result = this.saveFileDialog1.ShowDialog();

            if (result == DialogResult.OK)
            {
                ISOFileName = saveFileDialog1.FileName;
                ISOSave = new Thread(new ThreadStart(SaveImageToFile));
                ISOSave.Start();
            }
            else
                EnableBurnButtons(true);
        }
        /// <summary>
        /// Worker that builds the same Joliet image as BurnImage and writes it to ISOFileName,
        /// reporting progress through the callback. Buttons and go are unlocked whether the save
        /// succeeds or fails.
        /// </summary>
        public void SaveImageToFile()
        {
            CJolietImage JolietImage = new CJolietImage();

            // Runs on a worker thread, so go is set through Invoke like the other helpers here.
            EnableGoButton(false);

            try
            {
                // Create the file system image
                SetStatus("Building image");
                foreach (CustomVisualNode Node in treeView1.Nodes)
                {
                    CreateJolietImageFromTree(JolietImage.Root, Node);
                }
                /* Build(uint iSectorTypeLength, string bstrVolumeLabel, string bstrUDFReserved) */
                JolietImage.Build(0, "backup", "");

                CallBack callback = new CallBack(this);
                SetStatus("Writing image to file");
                JolietImage.SaveImageToFile(ISOFileName, callback);

                ShowProgress(100);
                SetStatus("Saved the ISO image");
            }
            catch
            {
                SetStatus("Unable to save ISO Image");
            }

            EnableBurnButtons(true);
            EnableGoButton(true);

            ShowProgress(0);
            SetStatus("Ready");

        }
        /// <summary>
        /// The context menu reuses the button flows, including their helper threads.
        /// </summary>
        private void addFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addfilebutton_Click(sender, e);
        }

        private void addFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addfolderbutton_Click(sender, e);
        }

        /// <summary>
        /// Selects the node under the pointer on mouse-up so that a right-click makes "Remove
        /// selected item" act on that node.
        /// </summary>
        private void treeView1_MouseUp(object sender, MouseEventArgs e)
        {
            TreeNode t = treeView1.GetNodeAt(e.X, e.Y);
            if (t != null)
            {
                treeView1.SelectedNode = t;
            }
        }

        private void removeSelectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Thread t = new Thread(new ThreadStart(removeFolderThread));
            t.IsBackground = true;
            t.Start();
        }
        /// <summary>
        /// Runs back on the UI thread and removes the selected node: its paths leave burntree
        /// first, then the node leaves the tree, then its size is subtracted by measuring the path
        /// on disk again.
        /// </summary>
        private void removeFolderThread()
        {
            if (this.treeView1.InvokeRequired)
            {
                TreeDelegate d = new TreeDelegate(removeFolderThread);
                this.Invoke(d);
            }
            else
            {
                CustomVisualNode t = (CustomVisualNode)treeView1.SelectedNode;
                if (t != null)
                {
                    removeNodesFromHashTable(t);
                    treeView1.Nodes.Remove(t);
                    recalculateFreeSpace(t.AbsoluteName, false);
                }
            }
        }


        /// <summary>
        /// Removes the node's path and all its descendants' paths from burntree, children first, so
        /// the same items can be added again later.
        /// </summary>
        private void removeNodesFromHashTable(CustomVisualNode node)
        { 
            foreach (CustomVisualNode p in node.Nodes)
            {
                removeNodesFromHashTable(p);
            }

            burntree.Remove(node.AbsoluteName);
        }

        /// <summary>
        /// While an erase or burn is running, closing is allowed only after the user agrees to
        /// cancel the device. The settings are saved in either case, including when the close is
        /// called off.
        /// </summary>
        private void AMBackup_Closing(object sender, CancelEventArgs e)
        {

            if (isBusy)
            {
                if (MessageBox.Show("In order to close the program, you must\ncancel the current operation.  Do you want\nto cancel it?", "Confirm Exit", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    CDevice Device = Devices.GetDevice(driveIndex);
                    Device.Cancel();
                    e.Cancel = false;
                }
                else
                    e.Cancel = true;
            }
            else
                e.Cancel = false;

            /* store the last used backup directory */
            RegistryKey amkey = Registry.CurrentUser.OpenSubKey(regkeyloc, true);
            // The key exists because the constructor created it if missing, and it is opened
            // writable here.
            amkey.SetValue(reg_lastbackuploc, textBox2.Text);
            amkey.SetValue(reg_ftpaddy, textBox3.Text);
            amkey.SetValue(reg_ftpport, textBox4.Text);
            amkey.SetValue(reg_ftpuser, textBox5.Text);
            amkey.SetValue(reg_ftppassword, protectPassword(textBox6.Text));
            amkey.SetValue(reg_ftpdir, textBox7.Text);
        }


        /// <summary>
        /// Encrypts with Windows DPAPI for the current user, so only the same Windows account can
        /// decrypt it. The bytes are stored as Base64 because the registry value is a string.
        /// </summary>
        private string protectPassword(string password)
        {
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Base64 or decryption failures mean the stored value is not DPAPI data, and it is decoded
        /// with the letter rotation instead.
        /// </summary>
        private string unprotectPassword(string stored)
        {
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException) { }
            catch (CryptographicException) { }
            //value written by earlier versions
            return rot13Encryption(stored);
        }

        /// <summary>
        /// Rotates letters by 13 and leaves other characters as they are. The same call both
        /// encodes and decodes, for example "Uryyb" gives "Hello". The final branch only sees N to
        /// Z, because A to M is caught by the branch before it.
        /// </summary>
        public string rot13Encryption( string message)
        {
            string decypher = "";
            for (int i = 0; i < message.Length; i++)
            {
                char c = message[i];
                if (c >= 'a' && c <= 'm')
                    c += (char)13;
                else if (c >= 'n' && c <= 'z')
                    c -= (char)13;
                else if (c >= 'A' && c <= 'M')
                    c += (char)13;
                else if (c >= 'A' && c <= 'Z')
                    c -= (char)13;

                decypher = decypher + c;
            }

            return decypher;
        }
        /// <summary>
        /// Keeps only digits in the port box, so "8a0" becomes "80". Range checking happens in
        /// go_Click.
        /// </summary>
        private void textBox4_TextChanged(object sender, EventArgs e)
        {
            string val = "";
            for (int i = 0; i < textBox4.Text.Length; i++)
            {
                if (textBox4.Text[i] == '0' ||
                    textBox4.Text[i] == '1' ||
                    textBox4.Text[i] == '2' ||
                    textBox4.Text[i] == '3' ||
                    textBox4.Text[i] == '4' ||
                    textBox4.Text[i] == '5' ||
                    textBox4.Text[i] == '6' ||
                    textBox4.Text[i] == '7' ||
                    textBox4.Text[i] == '8' ||
                    textBox4.Text[i] == '9')
                {
                    val = val + textBox4.Text[i];
                }
            }
            textBox4.Text = val;
            textBox4.Select(textBox4.Text.Length, textBox4.Text.Length);
        }

        /// <summary>
        /// CheckedChanged fires both on checking and unchecking, so any change to the FTP option
        /// turns zipping on. FTP uploads the zip file.
        /// </summary>
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            zipCheckBox.Checked = true;
        }

       
        #region Checkbox controls
        /// <summary>
        /// Zipping cannot be turned off while FTP is chosen: re-checking it raises this handler
        /// once more, and that second pass changes nothing.
        /// </summary>
        private void zipCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton3.Checked)
                zipCheckBox.Checked = true;

            textBox8.Enabled = zipCheckBox.Checked;
        }
        /// <summary>
        /// Keeps driveIndex matching the selected drive for the burn, poll and cancel code.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            driveIndex = this.comboBox2.SelectedIndex;
        }

        /// <summary>
        /// Hiding the burn page also clears burnPanelVisible, which ends a running
        /// pollDiscUntilReady loop.
        /// </summary>
        private void burnBackupPanel_VisibleChanged(object sender, EventArgs e)
        {
            driveIndex = this.comboBox2.SelectedIndex;
            burnPanelVisible = burnBackupPanel.Visible;
        }

        #endregion

        /// <summary>
        /// Strips path separators and other characters that are invalid in file names, so the zip
        /// name stays a single file name.
        /// </summary>
        private void textBox8_TextChanged(object sender, EventArgs e)
        {
            string s = textBox8.Text;
            s = s.Replace("\\", "");
            s = s.Replace("/", "");
            s = s.Replace(":", "");
            s = s.Replace("*", "");
            s = s.Replace("?", "");
            s = s.Replace("\"", "");
            s = s.Replace("<", "");
            s = s.Replace(">", "");
            s = s.Replace("|", "");
            textBox8.Text = s;
            textBox8.Select(textBox8.Text.Length, textBox8.Text.Length);
        }

        /// <summary>
        /// Sets tooltips showing each category's extension list.
        /// </summary>
        private void AMBackup_Load(object sender, EventArgs e)
        {
            ToolTip tooltip = new ToolTip();
            tooltip.AutoPopDelay = 5000;
            tooltip.InitialDelay = 1000;
            tooltip.ReshowDelay = 500;
            tooltip.ShowAlways = true;

            tooltip.SetToolTip(this.vidCheckBox, this.vidext);
            tooltip.SetToolTip(this.imgCheckBox, this.imgext);
            tooltip.SetToolTip(this.audiocheckBox, this.audext);
            tooltip.SetToolTip(this.checkBox4, "My Documents for the current user.");
            tooltip.SetToolTip(this.checkBox5, "My Favorites for the current user.");
            tooltip.SetToolTip(this.msCheckBox, this.msext);
            tooltip.SetToolTip(this.msmnyCheckBox, this.msmnyext);
            tooltip.SetToolTip(this.oodocCheckBox, this.oodocext);
            tooltip.SetToolTip(this.adobeCheckBox, this.adobeext);
            tooltip.SetToolTip(this.intuitCheckBox, this.intuitext);
            tooltip.SetToolTip(this.corelCheckBox, this.corelext);
            tooltip.SetToolTip(this.outlookCheckBox, this.outlookext);
            tooltip.SetToolTip(this.RootDrive, "Select the source drive to search for the selected file types.");
        }

        /// <summary>
        /// Adds a user-chosen folder to copy, keyed by its full path.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
            // add folder to copy
            if (folderBrowserDialog2.ShowDialog() == DialogResult.OK)
            {
                string folder = folderBrowserDialog2.SelectedPath;
                addFolderToDialog(folder,folder);
            }
        }

        /// <summary>
        /// With nothing selected, removing a null key throws and the catch leaves both the table
        /// and the list unchanged.
        /// </summary>
        private void button12_Click(object sender, EventArgs e)
        {
            // remove selected item from the folders to copy
            try
            {
                string toRemove = (string)listBox2.SelectedItem;
                foldersToCopy.Remove(toRemove);
                listBox2.Items.Remove(toRemove);
            }
            catch { /*do nothing on failure*/ }
        }

        /// <summary>
        /// Rebuilds the checked Favorites and Documents entries by clearing and then adding them
        /// again. If rebuilding fails, the box is unchecked and its table cleared.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.checkBox5.Checked)
            {
                try
                {
                    updateFavs(false);
                    updateFavs(true);
                }
                catch
                {
                    this.checkBox5.Checked = false;
                    updateFavs(false);
                }
            }
            if (this.checkBox4.Checked)
            {
                try
                {
                    updateMyDoc(false);
                    updateMyDoc(true);
                }
                catch
                {
                    this.checkBox4.Checked = false;
                    updateMyDoc(false);
                }
            }
        }

        /// <summary>
        /// Accepts a drag only when it carries files from the shell, so other data cannot be
        /// dropped.
        /// </summary>
        private void treeView1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        /// <summary>
        /// The dropped path list is read here on the UI thread and handed to a background thread,
        /// which adds it through Invoke.
        /// </summary>
        private void treeView1_DragDrop(object sender, DragEventArgs e)
        {
            Thread t = new Thread(new ParameterizedThreadStart(addDraggedFileOrFolderThread));
            t.IsBackground = true;
            t.Start(e.Data.GetData(DataFormats.FileDrop));
        }

        /// <summary>
        /// Shows the about box modally.
        /// </summary>
        private void btnAbout_Click(object sender, EventArgs e)
        {
            AboutBox a = new AboutBox();
            a.ShowDialog();
        }
        #endregion
    }
}
