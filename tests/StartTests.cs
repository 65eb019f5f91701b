/*
 * Checks that starting opens the first, loading and main panels in that order and leaves a built
 * level with player, camera, three roads and looping music.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartOpensFirstLoadingAndMainPanelsWithTheLevelBuilt() => Fresh.Run(StartScenario);

    static void StartScenario()
    {
        var opened = new System.Collections.Generic.List<string>();
        // Records each opened panel's name, without (Clone), as it opens.
        Device.PanelOpened = panel => opened.Add(panel.name.Replace("(Clone)", ""));
        Game.StartToMenu();

        Assert.Equal(new[] { "MusicFirstPanel", "MusicLoadingPanel", "MusicMainPanel" }, opened);
        Assert.NotNull(MusicPlayerRun.GetPlayer());
        Assert.NotNull(MusicCamera.GetCamera());
        Assert.Equal(3, Game.ActiveInPool("RoadName").Count);
        AudioSource music = Game.Sound("bgm");
        Assert.True(music.isPlaying && music.loop);
    }
}
