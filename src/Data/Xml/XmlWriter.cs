/*
 * Replaces an XML file while keeping its previous contents: an existing file is first moved to
 * backup.xml in its directory, then the new text is written to a freshly created file, each step
 * reporting success as a bool.
 */
using System;
using System.IO;

namespace TheEdge.Data.Xml
{
    public class XmlWriter
    {
        public string FilePath { get; set; }

        public bool Write(string xmlContent)
        { 
            // Moving the current file aside here means the existence check below normally finds
            // nothing; this result is ignored, and that check catches a failed move.
            if (!string.IsNullOrEmpty(FilePath) && File.Exists(FilePath)) 
            {
                var directoryPath = Path.GetDirectoryName(Path.GetFullPath(FilePath));

                if (Directory.Exists(directoryPath))
                    backupDirectory(directoryPath); 
            }

            // The file is still here only if the move above failed; Delete then tries the backup
            // again, and Write returns false rather than overwrite it.
            if (File.Exists(FilePath) && !Delete())
                return false;

            return makeNewFile(xmlContent);
        }

        public bool Delete()
        {
            var result = false;

            try
            {
                var directoryPath = Path.GetDirectoryName(Path.GetFullPath(FilePath));

                // The file is deleted only once its backup move has succeeded; any exception
                // leaves the result false.
                if (Directory.Exists(directoryPath) && !backupDirectory(directoryPath))
                    return result;

                if (File.Exists(FilePath))
                    File.Delete(FilePath);

                result = true;
            }
            catch
            {

            }

            return result;
        }

        private bool backupDirectory(string directoryPath)
        {
            var fullPath = FilePath;
            // The backup name is fixed, so each backup replaces the one left by the previous write
            // in that directory.
            var backupFilePath = Path.Combine(directoryPath, ContentFilenames.Backup);

            try
            {
                if (File.Exists(backupFilePath))
                    File.Delete(backupFilePath);

                File.Move(fullPath, backupFilePath);
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        private bool makeNewFile(string xmlContent)
        {
            var success = false;

            if (!string.IsNullOrEmpty(FilePath))
            {
                var directoryPath = Path.GetDirectoryName(Path.GetFullPath(FilePath));

                if (!Directory.Exists(directoryPath))
                    Directory.CreateDirectory(directoryPath);

                // With null or empty content, or the old file still in place, nothing is written
                // and false is returned.
                if (!File.Exists(FilePath) && !string.IsNullOrEmpty(xmlContent))
                {
                    var stream = File.Create(FilePath);

                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        writer.WriteLine(xmlContent);
                    }

                    stream.Close();
                    success = true;
                }
            }

            return success;
        }
    }

    internal static class ContentFilenames
    {
        internal static string Backup = "backup.xml";
    }
}
