/*
 * Tests BlackBox start-up. Init must load the sample database file and report its version, and
 * must refuse a missing file or a file holding another serialized type. With a log path, Init must
 * write a log file. GetSeries must list the series, and TestCompatibility.Sum must add its
 * arguments. Tests that need a file path use SampleDatabase.Write; tests that need a ready box use
 * SampleDatabase.Open.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using BlackBox4Library;
using Xunit;

namespace BlackBox4Library.Tests
{
    public class InitTests
    {
        [Fact]
        public void InitLoadsTheWrittenDatabaseAndGivesItsVersion()
        {
            BlackBox box = new BlackBox();
            // The response Data must be the version string the sample file was written with.
            InitResponse response = box.Init(SampleDatabase.Write(), null);
            Assert.False(response.HasErrors);
            Assert.Equal(SampleDatabase.Version, response.Data);
        }

        [Fact]
        public void InitOnAMissingFileGivesDatabaseNotFound()
        {
            BlackBox box = new BlackBox();
            // This file name is expected not to exist in the temp folder.
            InitResponse response = box.Init(Path.Combine(Path.GetTempPath(), "no-such-bb4.bin"), null);
            Assert.Same(ErrorCode.DatabaseNotFound, response.ErrorCode);
        }

        // un tipo qualsiasi, che segna quando viene costruito dal file
        [Serializable]
        public class Marker : ISerializable
        {
            /// <summary>
            /// Static, so it is shared by the whole test process and never reset. The assertion
            /// holds only while nothing deserializes a Marker.
            /// </summary>
            public static bool Built;
            public Marker() { }
            /// <summary>
            /// Runs only when a formatter rebuilds a Marker from a stream, so Built being set is
            /// the evidence that one was built.
            /// </summary>
            protected Marker(SerializationInfo info, StreamingContext context) { Built = true; }
            /// <summary>
            /// Writes one value so the stream holds a complete Marker record.
            /// </summary>
            public void GetObjectData(SerializationInfo info, StreamingContext context) { info.AddValue("Value", 1); }
        }

        [Fact]
        public void InitRefusesAFileOfAnotherTypeWithoutBuildingIt()
        {
            // A unique name keeps parallel runs apart. The file is left in the temp folder.
            string file = Path.Combine(Path.GetTempPath(), "bb4-" + Guid.NewGuid().ToString("N") + ".bin");
            using (FileStream fs = new FileStream(file, FileMode.Create))
            {
                // The file holds a Marker graph in place of a database.
                new BinaryFormatter().Serialize(fs, new Marker());
            }
            InitResponse response = new BlackBox().Init(file, null);
            // The failure comes back in response.Exception instead of being thrown.
            Assert.IsType<SerializationException>(response.Exception);
            // No Marker instance may have been built from the file.
            Assert.False(Marker.Built);
        }

        [Fact]
        public void InitWithALogPathWritesTheLogThroughLog4Net()
        {
            string log = Path.Combine(Path.GetTempPath(), "bb4-" + Guid.NewGuid().ToString("N") + ".log");
            BlackBox box = new BlackBox();
            InitResponse response = box.Init(SampleDatabase.Write(), log);
            Assert.False(response.HasErrors);
            // FileShare.ReadWrite lets the test read the log while the logger may still hold it
            // open.
            using (FileStream fs = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(fs))
            {
                string text = reader.ReadToEnd();
                // The match is exact text, including the two spaces after INFO.
                Assert.Contains("INFO  BlackBox4 - | started at:", text);
            }
        }

        [Fact]
        public void GetSeriesGivesTheSeriesByApplicationInletTypeAndOrderIndex()
        {
            BlackBox box = SampleDatabase.Open();
            GetSeriesResponse response = box.GetSeries();
            Assert.False(response.HasErrors);
            // AX (application 0) prima, poi CS e CR (application 1, inlet 1) per OrderIndex
            Assert.Equal(new[] { "AX", "CS", "CR" }, Array.ConvertAll(response.Data, s => s.Code));
            // Index 2 is CR, following the order checked above.
            ISerie cr = response.Data[2];
            Assert.Equal(2, cr.AtexCategory);
            Assert.True(cr.AisiAllowed);
            Assert.Equal("A", cr.InstalLab);
        }

        [Fact]
        public void TestCompatibilitySumAddsItsArguments()
        {
            Assert.Equal(5.5, new TestCompatibility().Sum(2.25, 3.25));
        }
    }
}
