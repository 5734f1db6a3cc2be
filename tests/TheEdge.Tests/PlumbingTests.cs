/*
 * Tests small pieces of shared plumbing with xUnit: observer attach, detach and notify on a
 * `TASBox`, the `XmlWriter`/`XmlReader` pair with its backup copy, and the `ValueParser` helpers.
 * The file tests work in a fresh random folder under the temp path and delete it at the end, so
 * each run starts with no settings file and no backup.
 */
using System.IO;
using App.Logging;
using TheEdge.Data.Inheritance.Interfaces;
using TheEdge.Data.Objects;
using TheEdge.Data.Xml;
using Xunit;

namespace TheEdge.Tests
{
    public class PlumbingTests
    {
        /// <summary>
        /// Test observer that only counts how often `Update` is called, so a test can see which
        /// attached observers a `Notify` reached.
        /// </summary>
        private sealed class Counter : IObserver
        {
            internal int Updates;

            public void Update()
            {
                Updates++;
            }
        }

        [Fact]
        public void NotifyReachesAttachedObserversOnly()
        {
            var observable = new TASBox();
            var kept = new Counter();
            var detached = new Counter();
            observable.Attach(kept);
            observable.Attach(detached);
            // Detaching after attaching checks that `Detach` removes an observer already in the
            // list, not just one that was never added.
            observable.Detach(detached);

            observable.Notify();

            Assert.Equal(1, kept.Updates);
            Assert.Equal(0, detached.Updates);
        }

        [Fact]
        public void XmlWriterKeepsTheOldFileAsBackupOnRewriteAndDelete()
        {
            // The random folder does not exist yet, and the test never creates it, so the first
            // `Write` returning true means the writer creates the missing folder.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string file = Path.Combine(folder, "settings.xml");
            string backup = Path.Combine(folder, ContentFilenames.Backup);
            var writer = new XmlWriter { FilePath = file };
            var reader = new XmlReader { FilePath = file };

            Assert.True(writer.Write("<first/>"));
            Assert.True(writer.Write("<second/>"));
            Assert.Equal("<second/>", reader.Read().Trim());
            Assert.Equal("<first/>", File.ReadAllText(backup).Trim());

            // After `Delete`, the backup still holds the last content written, and reading the
            // missing file gives an empty string rather than throwing.
            Assert.True(writer.Delete());
            Assert.False(File.Exists(file));
            Assert.Equal("<second/>", File.ReadAllText(backup).Trim());
            Assert.Equal(string.Empty, reader.Read());
            Directory.Delete(folder, true);
        }

        [Fact]
        public void XmlWriterKeepsTheFileWhenNoBackupCanBeMade()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string file = Path.Combine(folder, "settings.xml");
            var writer = new XmlWriter { FilePath = file };
            Assert.True(writer.Write("<first/>"));
            // A folder placed at the backup path means no backup file can be written there, so
            // `Write` and `Delete` are expected to fail and leave the original file as it was.
            Directory.CreateDirectory(Path.Combine(folder, ContentFilenames.Backup));

            Assert.False(writer.Write("<second/>"));
            Assert.False(writer.Delete());
            Assert.Equal("<first/>", File.ReadAllText(file).Trim());
            Directory.Delete(folder, true);
        }

        [Fact]
        public void XmlWriterWritesABareFileNameInTheCurrentFolder()
        {
            // A name with no folder part resolves against the current working directory, which is
            // why the file is removed with `File.Delete` at the end.
            string file = Path.GetRandomFileName();
            var writer = new XmlWriter { FilePath = file };

            Assert.True(writer.Write("<first/>"));
            Assert.Equal("<first/>", new XmlReader { FilePath = file }.Read().Trim());
            File.Delete(file);
        }

        [Fact]
        public void ParsersGiveNullForNullAndBadInput()
        {
            Assert.Equal(42, ValueParser.ParseNullableInt("42"));
            Assert.Null(ValueParser.ParseNullableInt(null));
            Assert.Null(ValueParser.ParseNullableInt("4x"));
            Assert.Equal(1.5f, ValueParser.ParseNullableFloat("1.5"));
            Assert.Null(ValueParser.ParseNullableFloat(null));
            Assert.Null(ValueParser.ParseNullableFloat("abc"));
            // A date string in year-month-day form parses, and only its year is checked.
            Assert.Equal(2026, ValueParser.ParseNullableDate("2026-12-10").Value.Year);
            Assert.Null(ValueParser.ParseNullableDate(null));
            Assert.Null(ValueParser.ParseNullableDate("soon"));
        }

        [Fact]
        public void OnlyTrueMarksAMandatoryUpdate()
        {
            Assert.True(ValueParser.TryParseBool("true"));
            Assert.False(ValueParser.TryParseBool("false"));
        }
    }
}
