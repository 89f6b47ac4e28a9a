using System.Collections.Generic;

namespace CommandLine
{
	/// <summary>
	/// Provides access to result of a parse operation.
	/// </summary>
	public interface IParserState
	{
		/// <summary>
		/// Gets the collection of known errors found during the parse operation.
		/// </summary>
		IList<ParsingError> Errors { get; }
	}
}
