/*
 * Returns the whole text of the file at FilePath, or an empty string when the path is unset or no
 * such file exists.
 */
using System.IO;

namespace TheEdge.Data.Xml
{
    public class XmlReader
    {
        public string FilePath { get; set; }

        public string Read()
        {
            var result = string.Empty;

            if (!string.IsNullOrEmpty(FilePath) && File.Exists(FilePath))
                result = File.ReadAllText(FilePath);

            return result;
        }
    }
}
