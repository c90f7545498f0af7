/// <summary>
/// Signs the player in to the platform's game service (achievements and leaderboards of the phone's
/// store). That service is not part of this build: this stand-in refuses the sign-in.
/// </summary>
public static class SocialModule
{
	public static void LoginSocialAccount()
	{
		TeldatiaDebug.Log("SocialModule: no platform game service, not signed in");
	}
}
