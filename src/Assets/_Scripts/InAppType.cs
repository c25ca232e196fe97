/// <summary>
/// Names the in-app payment channel, one of three members.
/// </summary>
public enum InAppType
{
	google,
	naver,
	chinapay
}
