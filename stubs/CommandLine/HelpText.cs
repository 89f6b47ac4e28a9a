// Stand-in for the 1.9 command line parser, which no package registry serves. Nothing in the
// program builds help text, so the class has no members.
namespace CommandLine.Text
{
    public class HelpText
    {
    }
}
