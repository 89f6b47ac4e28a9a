// Stand-in for the 1.9 command line parser, which no package registry serves.
using System;

namespace CommandLine
{
    /// <summary>
    /// Marks a property that Parser fills from "--LongName".
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class OptionAttribute : Attribute
    {
        public OptionAttribute(string longName)
        {
            LongName = longName;
        }

        public string LongName { get; }
    }
}
