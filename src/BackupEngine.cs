using System;
using System.IO;
using ComponentAce.Compression.ZipForge;

namespace AMBackup3
{
    /// <summary>
    /// Does the copying and zipping for the form's backup thread. It reads the form's tables
    /// (fileTypeTable, ignore, copiedFiles) and running flag, and reports each file to its labels.
    /// Nothing may escape it: an exception on the backup thread ends the program.
    /// </summary>
    public class BackupEngine
    {
        private ZipForge zipForge;
        private AMBackup form;

        public BackupEngine(ZipForge zipForge, AMBackup form)
        {
            this.zipForge = zipForge;
            this.form = form;
        }

        /// <summary>
        /// Copies every file under source into destination, keeping the folders below it.
        /// </summary>
        public void copyFolder(string source, string destination)
        {
            copyTree(source, destination, false);
        }

        /// <summary>
        /// Walks the whole drive and copies each file whose extension is in the file type table
        /// into its type's folder under destination, such as Images\jpg.
        /// </summary>
        public void copyFilesBasedOnExtension(string sourceDrive, string destination)
        {
            copyTree(sourceDrive, destination, true);
        }

        /// <summary>
        /// Zips everything under folder into zipFile.
        /// </summary>
        public void createZipFile(string zipFile, string folder)
        {
            zipForge.FileName = zipFile;
            zipForge.OpenArchive(FileMode.Create);
            zipForge.BaseDir = folder;
            zipForge.AddFiles("*.*");
            zipForge.CloseArchive();
        }

        private void copyTree(string folder, string destination, bool byExtension)
        {
            if (!form.running || form.ignore[folder] != null || form.ignore[folder.ToLower()] != null)
                return;

            string[] files;
            string[] folders;
            try
            {
                files = Directory.GetFiles(folder);
                folders = Directory.GetDirectories(folder);
            }
            catch
            {
                // missing or unreadable folder
                return;
            }

            foreach (string file in files)
            {
                if (!form.running)
                    return;
                form.updateFilesCheckedLabel();
                if (!byExtension)
                {
                    copyFile(file, Path.Combine(destination, Path.GetFileName(file)));
                }
                else
                {
                    string ext = Path.GetExtension(file).TrimStart('.');
                    object type = form.fileTypeTable[ext] ?? form.fileTypeTable[ext.ToLower()];
                    if (type != null)
                        copyFile(file, Path.Combine(destination + type, Path.GetFileName(file)));
                }
            }

            foreach (string sub in folders)
            {
                try
                {
                    if ((File.GetAttributes(sub) & FileAttributes.ReparsePoint) != 0)
                        continue;
                }
                catch
                {
                    continue;
                }
                copyTree(sub, byExtension ? destination : Path.Combine(destination, Path.GetFileName(sub)), byExtension);
            }
        }

        private void copyFile(string source, string target)
        {
            if (form.copiedFiles.ContainsKey(source))
                return;
            form.addCopiedFile(source);
            try
            {
                if (File.Exists(target))
                {
                    if (alreadyCopied(source, target))
                        return;
                    target = form.handleDuplicateFileNameOfDifferentFile(target, 1);
                    if (target == null)
                        return;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(source, target);
                form.updateFilesCopiedLabel();
            }
            catch
            {
                // an unreadable source or unwritable target is skipped
            }
        }

        /// <summary>
        /// Whether target, or one of the numbered names that an earlier run gave a different
        /// file of the same name, already holds the same file as source.
        /// </summary>
        private bool alreadyCopied(string source, string target)
        {
            string folder = Path.GetDirectoryName(target);
            string name = Path.GetFileNameWithoutExtension(target);
            string ext = Path.GetExtension(target);
            for (int count = 1; File.Exists(target); count++)
            {
                if (sameFile(source, target))
                    return true;
                target = Path.Combine(folder, name + count + ext);
            }
            return false;
        }

        private bool sameFile(string source, string target)
        {
            FileInfo s = new FileInfo(source);
            FileInfo t = new FileInfo(target);
            return s.Length == t.Length && s.LastWriteTimeUtc == t.LastWriteTimeUtc;
        }
    }
}
