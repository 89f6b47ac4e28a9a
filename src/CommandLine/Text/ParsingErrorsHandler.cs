namespace CommandLine.Text
{
	/// <summary>
	/// Represents the delegate invoked to handle parsing errors.
	/// </summary>
	/// <param name="current">An object that provides error details and manages help text.</param>
	public delegate void ParsingErrorsHandler(HelpText current);
}
