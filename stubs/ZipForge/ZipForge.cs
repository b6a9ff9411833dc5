// Stand-in for ComponentAce's ZipForge.NET, which no registry serves. It holds only the
// members that AMBackup calls, and writes real zip files through System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

namespace ComponentAce.Compression.ZipForge
{
    public enum ProcessOperation
    {
        Add
    }

    public enum ProgressPhase
    {
        Start,
        Process,
        End
    }

    public class BaseArchiver
    {
        public delegate void OnOverallProgressDelegate(object sender, double progress, ProcessOperation operation, ProgressPhase progressPhase, ref bool cancel);

        public event OnOverallProgressDelegate OnOverallProgress;

        private ZipArchive archive;

        /// <summary>The zip file that OpenArchive opens.</summary>
        public string FileName { get; set; }

        /// <summary>The folder that AddFiles searches, and that entry names are relative to.</summary>
        public string BaseDir { get; set; }

        public void OpenArchive(FileMode mode)
        {
            archive = new ZipArchive(new FileStream(FileName, mode), ZipArchiveMode.Create);
        }

        /// <summary>
        /// Adds every file under BaseDir whose name matches mask, raising OnOverallProgress from 0
        /// to 100 as they go in. A handler that sets cancel stops the adding.
        /// </summary>
        public void AddFiles(string mask)
        {
            string[] files = Directory.GetFiles(BaseDir, mask, SearchOption.AllDirectories);
            if (reportProgress(0, ProgressPhase.Start))
                return;
            for (int i = 0; i < files.Length; i++)
            {
                string entry = files[i].Substring(BaseDir.Length).Replace('\\', '/').TrimStart('/');
                archive.CreateEntryFromFile(files[i], entry);
                if (reportProgress(100d * (i + 1) / files.Length, i + 1 < files.Length ? ProgressPhase.Process : ProgressPhase.End))
                    return;
            }
        }

        public void CloseArchive()
        {
            if (archive != null)
            {
                archive.Dispose();
                archive = null;
            }
        }

        private bool reportProgress(double progress, ProgressPhase phase)
        {
            bool cancel = false;
            if (OnOverallProgress != null)
                OnOverallProgress(this, progress, ProcessOperation.Add, phase, ref cancel);
            return cancel;
        }
    }

    public class ZipForge : BaseArchiver
    {
    }
}
