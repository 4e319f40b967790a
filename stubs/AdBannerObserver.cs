// Stand-in for the ad banner plug-in (AdMob's Unity banner): it keeps whether a banner is shown and reaches no network.
public static class AdBannerObserver
{
	// HOST: whether a banner is shown now.
	public static bool shown { get; private set; }

	public static void Initialize(string publisherId, string testDeviceId, float refresh) { shown = true; }

	public static void OnQuit() { shown = false; }
}
