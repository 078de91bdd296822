/// <summary>
/// Social providers numbered from 1: Facebook, Twitter, Google, then Instagram at 4.
/// </summary>
public enum AN_SoomlaSocialProvider {
	FACEBOOK = 1,
	TWITTER,
	GOOGLE,
	INSTAGRAM
}
