/*
 * Exercises ServerConfiguration on a settings file in a temporary folder: defaults when no file
 * exists, a save and read round trip, a malformed file, and read-only mode. The second constructor
 * argument is the read-only flag, as the last test shows by expecting a save to be refused.
 */
using System;
using System.IO;
using NationalInstruments.Web.ServerConfiguration;
using Xunit;

namespace SeldeVio.Tests
{
    public class ServerConfigurationTests : TemporaryFolder
    {
        [Fact]
        public void NoFileGivesDefaultsNotConfigured()
        {
            using (var configuration = new ServerConfiguration(Folder, true))
            {
                Assert.False(configuration.Load(false).IsServerConfigured);
                Assert.Equal(9090, configuration.Read().Port);
            }
        }

        [Fact]
        public void SaveThenReadGivesTheSameSettings()
        {
            // Nested applications and privileges are included, so the round trip covers lists as
            // well as plain values.
            var settings = new ServerSettings { IsConfigured = true, Port = 8080, UseHttps = true, AdminUsers = new[] { "ops" } };
            settings.Applications.Add(new ApplicationSettings { Name = "App", Privileges = { new PrivilegeSettings { Name = "Run", Roles = "a,b" } } });
            using (var configuration = new ServerConfiguration(Folder, false))
            {
                configuration.Save(settings);
            }

            // A fresh read-only instance reads what the first wrote, so the values come from the
            // file and not from memory.
            using (var configuration = new ServerConfiguration(Folder, true))
            {
                ServerSettings read = configuration.Read();
                Assert.True(read.IsConfigured);
                Assert.Equal(8080, read.Port);
                Assert.True(read.UseHttps);
                Assert.Equal(new[] { "ops" }, read.AdminUsers);
                Assert.Equal("a,b", read.Applications[0].Privileges[0].Roles);
            }
        }

        [Fact]
        public void FileThatIsNotSettingsThrowsUntilReset()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(ConfigurationFile, "not settings");
            using (var configuration = new ServerConfiguration(Folder, false))
            {
                // A file that is not settings throws on every read until Load(true) resets it to
                // defaults, after which reads succeed.
                Assert.Throws<InvalidOperationException>(() => configuration.Read());

                Assert.False(configuration.Load(true).IsServerConfigured);
                Assert.Equal(9090, configuration.Read().Port);
            }
        }

        [Fact]
        public void SaveIsRefusedWhenReadOnly()
        {
            using (var configuration = new ServerConfiguration(Folder, true))
            {
                Assert.Throws<InvalidOperationException>(() => configuration.Save(new ServerSettings()));
            }
            // The refusal must come before anything touches the disk, so no file is created.
            Assert.False(File.Exists(ConfigurationFile));
        }
    }
}
