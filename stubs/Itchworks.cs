// Stand-in for the itch.io sign-in (Itchworks). A sign-in service is not rebuilt: this one is ready
// at once and has no signed-in account (id 0, no user name), so the game stays in demo mode.
namespace Itchworks {
	public class ItchHandler {
		public static readonly ItchHandler singleton = new ItchHandler ();
		public bool isPopulated => true;
	}

	public static class ItchDRM {
		public static void Setup () { }
	}

	public static class ItchAccount {
		public static int GetAccountID () => 0;
		public static string GetUserName () => "";
	}
}
