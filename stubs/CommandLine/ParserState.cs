// Stand-in for the 1.9 command line parser, which no package registry serves.
using System.Collections.Generic;

namespace CommandLine
{
    internal sealed class ParserState : IParserState
    {
        public IList<ParsingError> Errors { get; } = new List<ParsingError>();
    }
}
