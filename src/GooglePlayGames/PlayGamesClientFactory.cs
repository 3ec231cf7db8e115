using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;
using GooglePlayGames.Native;
using UnityEngine;
using Logger = GooglePlayGames.OurUtils.Logger;

namespace GooglePlayGames
{
    /// <summary>
    /// GPGS client fixture.
    /// This class handles the construction of Android GPGS clients and provides a dummy implementation
    /// in the editor.
    /// </summary>
    internal class PlayGamesClientFactory
    {
        /// <summary>
        /// Constructs the platform client.
        /// </summary>
        /// <returns>The platform client.</returns>
        /// <param name="config">Configuration object used to control settings in the client construction.</param>
        internal static IPlayGamesClient GetPlatformPlayGamesClient(
            PlayGamesClientConfiguration config)
        {
            if (Application.isEditor)
            {
                Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
                return new DummyClient();
            }
            else
            {
                Logger.d("Creating Android IPlayGamesClient Client");
                return new NativeClient(config, new AndroidClient());
            }
        }
    }
}
