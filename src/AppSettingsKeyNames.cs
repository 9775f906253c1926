namespace CookieSpy.Client
{
	public static class AppSettingsKeyNames
	{
		public const string FirstRunWelcomePage = "FirstRunWelcomePage";
		public const string UpgradeWelcomePage = "UpgradeWelcomePage";
		public const string PingUrlTemplate = "PingUrlTemplate";
	}
}
