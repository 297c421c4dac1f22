// Stand-in for Google's Play Games plugin, which no registry serves: the client interface and the
// two clients that PlayGamesClientFactory picks between; sign-in itself is not rebuilt.
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// This interface declares no members, unlike the plugin's interface with its sign-in calls.
    /// </summary>
    public interface IPlayGamesClient
    {
    }

    public class DummyClient : IPlayGamesClient
    {
    }
}

namespace GooglePlayGames.Android
{
    public class AndroidClient : GooglePlayGames.BasicApi.IPlayGamesClient
    {
    }
}
