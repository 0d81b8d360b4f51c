namespace WelveRel.BusinessData
{
	/// <summary>
	/// Where a media item comes from: uploaded by the user (footage) or filmed at the venue for a ticket (clip).
	/// </summary>
	public enum MediaSource
	{
		Footage,
		Clip
	}
}
