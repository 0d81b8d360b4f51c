namespace WelveRel.Network
{
	/// <summary>
	/// The outcome of a backend request.
	/// </summary>
	public enum ResponseCode
	{
		/// <summary>
		/// ApiResponse defaults Code to OK, so an untouched response reads as success.
		/// </summary>
		OK,
		CREATED,
		BAD_REQUEST,
		UNAUTHORIZED,
		INTERNAL_ERROR,
		NETWORK_FAILURE,
		RESPONSE_PARSING_FAILED
	}
}
