using System.Diagnostics;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Utility
{
    public static class ProcessExtensions
    {
        /// <summary>
        /// Starts the process and completes when it exits. A failed start throws at once.
        /// </summary>
        public static Task RunAsync(this Process process)
        {
            var exited = new TaskCompletionSource<bool>();
            process.EnableRaisingEvents = true;
            process.Exited += (sender, e) => exited.TrySetResult(true);
            process.Start();
            return exited.Task;
        }
    }
}
