// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi), a sign-in service
// that cannot be reached here: the configuration and activation are accepted and logged, and
// signing in goes through Social's local user.
namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		internal bool savedGames;

		public class Builder
		{
			readonly PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration();

			public Builder EnableSavedGames()
			{
				configuration.savedGames = true;
				return this;
			}

			public PlayGamesClientConfiguration Build() { return configuration; }
		}
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;
	using UnityEngine;

	public static class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			Debug.Log("[PlayGames] configured, saved games " + (configuration.savedGames ? "on" : "off"));
		}

		public static void Activate() { Debug.Log("[PlayGames] activated"); }
	}
}
