namespace GenericParsing
{
	/// <summary>
	/// State of the parser
	/// </summary>
	public enum ParserState
	{
		/// <summary>
		/// Values run from 0 to 3 in declaration order, so NoDataSource is the default.
		/// </summary>
		NoDataSource,
		Ready,
		Parsing,
		Finished
	}
}
