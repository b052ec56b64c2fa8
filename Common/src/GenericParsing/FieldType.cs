namespace GenericParsing
{
	/// <summary>
	/// Field parsing method
	/// </summary>
	public enum FieldType
	{
		/// <summary>
		/// Delimited fields are split on a separator; fixed-width fields are split by column
		/// position.
		/// </summary>
		Delimited,
		FixedWidth
	}
}
