/*
 * Checks that Parser.Default fills Options from "--name" arguments, refuses malformed input, and
 * reads back what Options.FormatArgument writes.
 */
using CommandLine;
using NationalInstruments.Web.ServerConfiguration;
using Xunit;

namespace SeldeVio.Tests
{
    public class ArgumentTests
    {
        [Fact]
        public void ParseArgumentsFillsOptions()
        {
            var options = new Options();

            Assert.True(Parser.Default.ParseArguments(new[] { "--browse", "/", "--owner", "42", "--setup" }, options));

            Assert.Equal("/", options.BrowseUri.ToString());
            // The parser tries relative before absolute, so "/" stays a relative URI and is not
            // read as an absolute path.
            Assert.False(options.BrowseUri.IsAbsoluteUri);
            Assert.Equal(42, options.WindowOwner);
            Assert.True(options.RunSetup);
            Assert.False(options.RunRepair);
        }

        /// <summary>
        /// Each case fails another way: an unknown name, a value that is no int, an option with
        /// nothing after it, and a word without dashes.
        /// </summary>
        [Theory]
        [InlineData("--unknown")]
        [InlineData("--owner", "abc")]
        [InlineData("--owner")]
        [InlineData("stray")]
        public void ParseArgumentsRefusesBadArguments(params string[] args)
        {
            Assert.False(Parser.Default.ParseArguments(args, new Options()));
        }

        [Fact]
        public void FormattedArgumentsParseBack()
        {
            string arguments = Options.FormatArgument("setup") + " " + Options.FormatArgument("owner", "42");
            var options = new Options();

            Assert.True(Parser.Default.ParseArguments(arguments.Split(' '), options));
            Assert.True(options.RunSetup);
            Assert.Equal(42, options.WindowOwner);
            // A value with a space comes back quoted, so the space-split round trip above holds
            // only for values without spaces.
            Assert.Equal("--browse \"a b\"", Options.FormatArgument("browse", "a b"));
        }
    }
}
