// Stand-in for the 1.9 command line parser, which no package registry serves.
namespace CommandLine
{
    /// <summary>
    /// One argument that could not be parsed.
    /// </summary>
    public sealed class ParsingError
    {
    }
}
