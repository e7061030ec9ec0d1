namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Enumeration for the types of channel the WFDB service uses
	/// </summary>
	public enum ChannelTypes
	{
		///<summary>
		///TCP channel for communcation with WFDB
		///</summary>
		Tcp,
		TCP = Tcp,
		wftRemoting = Tcp,
		///<summary>
		///Http channel for communcation with WFDB
		///</summary>
		Http
	}

	/// <summary>
	/// Enumeration for the comparison operators used by WFDB queries
	/// </summary>
	public enum ComparisonOperator
	{
		None = -1,
		EqualTo = 0,
		NotEqualTo = 1,
		GreaterThan = 2,
		GreaterOrEqual = 3,
		LessThan = 4,
		LessOrEqual = 5,
		/// <summary>
		/// ENUM_TOTAL counts the six real operators, 0 to 5; None at -1 lies outside that count.
		/// </summary>
		ENUM_TOTAL = 6
	}
}
