using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SeldeVio.Tests
{
    /// <summary>
    /// A folder of its own for each test, deleted after it. Tests run one at a time, as the
    /// messenger and telemetry they go through are shared.
    /// </summary>
    public abstract class TemporaryFolder : IDisposable
    {
        protected TemporaryFolder()
        {
            Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        }

        protected string Folder { get; }

        protected string ConfigurationFile
        {
            get { return Path.Combine(Folder, "configuration.xml"); }
        }

        public virtual void Dispose()
        {
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
        }
    }
}
