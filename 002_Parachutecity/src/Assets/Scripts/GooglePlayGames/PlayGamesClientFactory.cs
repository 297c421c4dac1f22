using GooglePlayGames.BasicApi;
using GooglePlayGames.Android;
using UnityEngine;

namespace GooglePlayGames
{
    /// <summary>
    /// Responsible for instantiating an <see cref="IPlayGamesClient"/>.
    /// </summary>
    internal class PlayGamesClientFactory
    {
        /// <summary>
        /// In the editor a DummyClient is returned, and on a device an AndroidClient; callers only
        /// see IPlayGamesClient.
        /// </summary>
        internal static IPlayGamesClient GetPlatformPlayGamesClient()
        {
            if (Application.isEditor)
            {
                return new DummyClient();
            }
            return new AndroidClient();
        }
    } // class PlayGamesClientFactory


    /// <summary>
    /// The Google Play Games plugin version.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// Version identifiers of the plugin, exposed as constants so they can be read without a
        /// client instance.
        /// </summary>
        public const int VersionInt = 2306;
        public const string VersionString = "0.9.02";
        public const long MinGmsCoreVersionCode = 4452000;
    } // class PluginVersion
} // namespace GooglePlayGames
