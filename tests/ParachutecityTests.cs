using GooglePlayGames;
using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ParachutecityTests
{
    [Fact]
    public void PlayGamesClientIsTheDummyInTheEditorAndAndroidsOnADevice()
    {
        Application.isEditor = true;
        Assert.IsType<DummyClient>(PlayGamesClientFactory.GetPlatformPlayGamesClient());
        Application.isEditor = false;
        Assert.IsType<AndroidClient>(PlayGamesClientFactory.GetPlatformPlayGamesClient());
    }
}
