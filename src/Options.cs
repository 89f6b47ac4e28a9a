using System;
using CommandLine;

namespace NationalInstruments.Web.ServerConfiguration
{
    /// <summary>
    /// The command line options; each left at its default means the option was not given.
    /// </summary>
    public class Options
    {
        [Option("browse")]
        public Uri BrowseUri { get; set; }

        [Option("repair")]
        public bool RunRepair { get; set; }

        [Option("setup")]
        public bool RunSetup { get; set; }

        [Option("owner")]
        public int WindowOwner { get; set; }

        public static string FormatArgument(string name)
        {
            return "--" + name;
        }

        /// <summary>
        /// Quotes a value holding a space, so it stays one argument.
        /// </summary>
        public static string FormatArgument(string name, string value)
        {
            if (value.Contains(" "))
            {
                value = "\"" + value + "\"";
            }
            return FormatArgument(name) + " " + value;
        }
    }
}
