// Stand-in for RocketDivision's StarBurn SDK, which no registry serves, and for one optical
// drive, which these machines lack. It holds only the members that AMBackup calls.
// CJolietImage and CNode build real ISO 9660 images with Joliet names through DiscUtils.Iso9660.
// The one drive's disc is a file: its path is read from STARBURN_DISC, and defaults to
// starburn-disc.iso in the temp folder. A missing or empty file is a blank 700 MB CD-RW.
using System;
using System.Collections;
using System.IO;
using DiscUtils.Iso9660;

namespace StarBurn
{
    /// <summary>What the drive and the image report their progress to, in percent.</summary>
    public interface IProgressCallback
    {
        void OnProgress(int percent);
    }

    public enum SBX_DISC_TYPE
    {
        DT_CDRW,
        DT_DVDPLUSRW,
        DT_DVDRAM,
        DT_DVDRW
    }

    /// <summary>Keeps the key it is given; the stand-in has no licensing of its own.</summary>
    public class CRegistration
    {
        private string key;

        public void SetLicenseKey(string licenseKey)
        {
            key = licenseKey;
        }

        public void Free()
        {
            key = null;
        }
    }

    public class CNode
    {
        private string name;
        private bool isFolder;
        private CNode lastKid;

        internal CNode(string name, string absoluteName)
        {
            this.name = name;
            AbsoluteName = absoluteName;
        }

        /// <summary>The path on disk this node was added from, or "" for an empty folder.</summary>
        public string AbsoluteName { get; private set; }
        public CNode FirstKid { get; private set; }
        public CNode NextKid { get; private set; }

        /// <summary>
        /// With a path, adds that folder and all its content; with an empty path, an empty folder
        /// called name. An empty name takes the folder's own.
        /// </summary>
        public CNode AddFolder(string name, string path)
        {
            CNode folder = addKid(name, path);
            folder.isFolder = true;
            if (path != "")
            {
                foreach (string dir in Directory.GetDirectories(path))
                    folder.AddFolder("", dir);
                foreach (string file in Directory.GetFiles(path))
                    folder.AddFile("", file);
            }
            return folder;
        }

        public CNode AddFile(string name, string path)
        {
            return addKid(name, path);
        }

        private CNode addKid(string name, string path)
        {
            CNode kid = new CNode(name != "" ? name : Path.GetFileName(path), path);
            if (lastKid == null)
                FirstKid = kid;
            else
                lastKid.NextKid = kid;
            lastKid = kid;
            return kid;
        }

        internal void addTo(CDBuilder builder, string parent)
        {
            for (CNode kid = FirstKid; kid != null; kid = kid.NextKid)
            {
                string isoName = parent + kid.name;
                if (kid.isFolder)
                {
                    builder.AddDirectory(isoName);
                    kid.addTo(builder, isoName + "\\");
                }
                else
                    builder.AddFile(isoName, kid.AbsoluteName);
            }
        }
    }

    public class CJolietImage
    {
        private static Hashtable images = new Hashtable();
        private static int lastHandle;
        private Stream image;

        public CJolietImage()
        {
            Root = new CNode("", "");
        }

        public CNode Root { get; private set; }

        /// <summary>Identifies the built image to CDevice.TrackAtOnceFromFileSystemHandle.</summary>
        public int FileSystemHandle { get; private set; }

        /// <summary>Builds the image of the tree under Root. The sector type and UDF arguments change nothing here.</summary>
        public void Build(uint sectorTypeLength, string volumeLabel, string udfReserved)
        {
            CDBuilder builder = new CDBuilder();
            builder.UseJoliet = true;
            builder.VolumeIdentifier = volumeLabel;
            Root.addTo(builder, "");
            image = builder.Build();
            lock (images)
            {
                FileSystemHandle = ++lastHandle;
                images[FileSystemHandle] = image;
            }
        }

        public void SaveImageToFile(string file, IProgressCallback callback)
        {
            using (FileStream target = File.Create(file))
                write(image, target, callback, null);
        }

        internal static Stream take(int handle)
        {
            lock (images)
            {
                Stream built = (Stream)images[handle];
                images.Remove(handle);
                return built;
            }
        }

        /// <summary>Copies image into target, telling callback each new percent; stops with an exception once cancelled says so.</summary>
        internal static void write(Stream image, Stream target, IProgressCallback callback, Func<bool> cancelled)
        {
            byte[] buffer = new byte[65536];
            long written = 0;
            int percent = -1;
            image.Position = 0;
            int read;
            while ((read = image.Read(buffer, 0, buffer.Length)) > 0)
            {
                if (cancelled != null && cancelled())
                    throw new OperationCanceledException("The write was cancelled");
                target.Write(buffer, 0, read);
                written += read;
                int now = (int)(written * 100 / image.Length);
                if (now != percent && callback != null)
                    callback.OnProgress(now);
                percent = now;
            }
        }
    }

    public class CDiscInfo
    {
        internal CDiscInfo(long freeLBs, bool isBlank)
        {
            FreeLBs = freeLBs;
            IsBlank = isBlank;
        }

        /// <summary>2048-byte blocks free on the disc.</summary>
        public long FreeLBs { get; private set; }
        public bool IsBlank { get; private set; }
    }

    /// <summary>The stand-in drive: its disc is a file, so the calls that steer a real drive have nothing to do.</summary>
    public class CDevice
    {
        private const long DiscBlocks = 700L * 1024 * 1024 / 2048;
        private string disc;
        private volatile bool cancelled;

        internal CDevice(string disc)
        {
            this.disc = disc;
        }

        public string ProductID { get { return "Disc file"; } }
        public string Revision { get { return "1.0"; } }
        public string VendorID { get { return disc; } }

        public IProgressCallback Callback { get; set; }

        public bool SupportCDRWrite { get { return true; } }
        public bool SupportCDRWWrite { get { return true; } }
        public bool SupportDVDRWrite { get { return true; } }
        public bool SupportDVDRAMWrite { get { return true; } }
        public bool SupportDVDPlusRWrite { get { return true; } }
        public bool SupportDVDPlusRWWrite { get { return true; } }

        public void TestUnitReady() { }
        public void SetSpeeds(int readSpeed, int writeSpeed) { }
        public void SendOPC() { }
        public void Eject() { }
        public void SetBUP(bool enabled) { }

        public void GetBUP(out bool enabled, out bool testMode)
        {
            enabled = false;
            testMode = false;
        }

        public SBX_DISC_TYPE GetInsertedDiscType()
        {
            return SBX_DISC_TYPE.DT_CDRW;
        }

        public CDiscInfo GetDiscInfo()
        {
            long used = File.Exists(disc) ? (new FileInfo(disc).Length + 2047) / 2048 : 0;
            return new CDiscInfo(DiscBlocks - used, used == 0);
        }

        /// <summary>Writes the image that CJolietImage.Build made onto the disc. The two flags change nothing for a disc file.</summary>
        public void TrackAtOnceFromFileSystemHandle(int fileSystemHandle, bool testWrite, bool closeDisc)
        {
            cancelled = false;
            Stream image = CJolietImage.take(fileSystemHandle);
            using (FileStream target = File.Create(disc))
                CJolietImage.write(image, target, Callback, () => cancelled);
        }

        public void Erase(bool quick)
        {
            File.Delete(disc);
        }

        public void Cancel()
        {
            cancelled = true;
        }
    }

    public class CDevices
    {
        private CDevice device = new CDevice(Environment.GetEnvironmentVariable("STARBURN_DISC") ?? Path.Combine(Path.GetTempPath(), "starburn-disc.iso"));

        public int Count { get { return 1; } }

        public CDevice GetDevice(int index)
        {
            return device;
        }
    }
}
