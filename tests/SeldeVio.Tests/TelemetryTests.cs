/*
 * Tests that telemetry hashes a user value unless it is null or listed as an exception, and that
 * records reach the usage log only inside the scope returned by StartRecording; the log test uses
 * a uniquely named folder and deletes it afterwards.
 */
using System;
using System.IO;
using NationalInstruments.Web.ServerConfiguration.Utility;
using Xunit;

namespace SeldeVio.Tests
{
    public class TelemetryTests
    {
        [Fact]
        public void HashUserValueIfNotHashesAllButNullAndExceptions()
        {
            var exceptions = new[] { "/" };

            // Null comes back as null instead of being hashed.
            Assert.Null(Telemetry.HashUserValueIfNot(null, exceptions));
            Assert.Equal("/", Telemetry.HashUserValueIfNot("/", exceptions));
            // Expected value is the lowercase hex SHA-256 digest of "abc".
            Assert.Equal(
                "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad",
                Telemetry.HashUserValueIfNot("abc", exceptions));
        }

        [Fact]
        public void RecordsOnlyWhileRecording()
        {
            // The GUID makes the application name, and so its log folder, unique per run.
            string application = "SeldeVio.Tests " + Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), application);
            try
            {
                using (Telemetry.StartRecording(application, "2.0"))
                {
                    Telemetry.RecordObject("EVENT", new { Setup = true }, "key");
                }
                // Recorded after the scope ends, so it must not reach the log.
                Telemetry.RecordObject("LATE", new { Setup = true }, "key");

                string[] lines = File.ReadAllLines(Path.Combine(folder, "usage.log"));
                Assert.Single(lines);
                // Only the tab-separated tail is checked, leaving the start of the line unchecked.
                Assert.EndsWith("\t2.0\tEVENT\tkey\tSetup=True", lines[0]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
