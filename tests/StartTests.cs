/*
 * Checks a first start: the defaults it writes to sdd.dat and ldd.dat, the music and the main
 * menu. It then checks when the rate prompt appears over repeated solves of level 0. Finally, it
 * follows the escape key from a level to the level menu to the main menu, and on to quitting from
 * there and from the rate prompt.
 */
using UnityEngine;
using Xunit;

public class StartTests {
    /// <summary>
    /// Expects the level menu to be showing. Putting type 2 pieces in cells 1 to 3 of row 2 solves
    /// level 0, which leads back to the level menu.
    /// </summary>
    private static void SolveLevel0(Player player) {
        player.Type("tap Level0");
        player.Place(2, 1, 2);
        player.Place(2, 2, 2);
        player.Place(2, 3, 2);
    }

    [Fact]
    public void StartWritesDefaultsPlaysMusicAndShowsMainMenu() {
        Player player = new Player();
        player.Start(1080, 2400);
        byte[] settings = player.Saved("sdd.dat");
        Assert.Equal(100, settings.Length);
        Assert.Equal(1, settings[0]);
        // The default ldd.dat is 22 bytes: 0 and 4, then four five-byte records, each starting
        // with 255, which the level menu shows as stars_none.
        Assert.Equal(new byte[] { 0, 4, 255, 0, 0, 0, 0, 255, 0, 0, 0, 0, 255, 0, 0, 0, 0, 255, 0, 0, 0, 0 }, player.Saved("ldd.dat"));
        AudioSource music = GameObject.FindGameObjectWithTag("Game").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Equal("music", music.clip.name);
        Assert.Equal(new[] { "btn_play at (0, 2)" }, player.Shown("Play"));
        Assert.Empty(player.Shown("Level0"));
        Assert.Equal(new[] { "title at (0, 16.67)" }, player.Shown("Title"));
        player.Type("wait 30");
        Assert.Equal(new[] { "title at (0, 7)" }, player.Shown("Title"));
        Assert.Equal(14.1f, Camera.main.orthographicSize);
    }

    [Fact]
    public void RatePromptShowsAtThirdSolveLaterWaitsThreeMoreYesNeverAgain() {
        Player player = new Player();
        player.Start();
        player.Type("tap Play");
        SolveLevel0(player);
        SolveLevel0(player);
        Assert.Empty(player.Shown("Later"));
        SolveLevel0(player);
        Assert.Single(player.Shown("Later"));
        player.Type("tap Later");
        SolveLevel0(player);
        SolveLevel0(player);
        Assert.Empty(player.Shown("Later"));
        SolveLevel0(player);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", player.Type("tap Yes"));
        // Byte 9 of sdd.dat keeps the Yes answer, so after the restart below, three more solves
        // bring no prompt.
        Assert.Equal(1, player.Saved("sdd.dat")[9]);
        player.Start();
        player.Type("tap Play");
        SolveLevel0(player);
        SolveLevel0(player);
        SolveLevel0(player);
        Assert.Empty(player.Shown("Later"));
    }

    [Fact]
    public void BackKeyLeavesLevelMenuAndLevelAndQuitsFromMainMenuAndRatePrompt() {
        Player player = new Player();
        player.Start();
        player.Type("tap Play", "key escape");
        Assert.Single(player.Shown("Play"));
        Assert.Empty(player.Shown("Level0"));
        player.Type("tap Play", "tap Level0");
        player.Place(2, 1, 2);
        player.Type("key escape");
        Assert.Single(player.Shown("Play"));
        Assert.Empty(player.Shown("Tile2(Clone)"));
        Assert.Empty(player.Shown("Valve(Clone)"));
        // Escape on the main menu quits; in the stub, that only prints Quit and sets
        // Application.quitRequested.
        Assert.Contains("Quit", player.Type("key escape"));
        Assert.True(Application.quitRequested);
        player.Start();
        player.Type("tap Play");
        SolveLevel0(player);
        SolveLevel0(player);
        SolveLevel0(player);
        Assert.Single(player.Shown("Later"));
        Assert.Contains("Quit", player.Type("key escape"));
    }
}
