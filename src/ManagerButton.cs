// The main app's login state, which the games' leaderboards read: set by the main app when the player signs in.
public class ManagerButton
{
	public static bool isLoggedIn;
	public static string mUserName;
	public static string mUserId;
	public static bool openSignInPanel;
}
