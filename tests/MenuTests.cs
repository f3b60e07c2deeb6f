/*
 * Checks the main menu's sound toggle and the choice kept in byte 0 of sdd.dat. It also checks the
 * level menu's stars read from ldd.dat, and how an ldd.dat of the wrong size is loaded and
 * rewritten. The last test covers the More Games list: its links, scroll bounds and back button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
    private static bool MusicPlays() {
        // Reads the music state directly from the engine's static scene, since the show output
        // doesn't report it.
        return GameObject.FindGameObjectWithTag("Game").GetComponent<AudioSource>().isPlaying;
    }

    [Fact]
    public void SoundButtonTogglesTheMusicAndTheChoiceIsKept() {
        Player player = new Player();
        player.Start();
        player.Type("tap Sound");
        Assert.False(MusicPlays());
        Assert.Equal(0, player.Saved("sdd.dat")[0]);
        Assert.Equal(new[] { "sound_off at (-3, -3)" }, player.Shown("Sound"));
        // A second Start in the same save folder must read the off choice back from sdd.dat.
        player.Start();
        Assert.False(MusicPlays());
        Assert.Equal(new[] { "sound_off at (-3, -3)" }, player.Shown("Sound"));
        player.Type("tap Sound");
        Assert.True(MusicPlays());
        Assert.Equal(1, player.Saved("sdd.dat")[0]);
        Assert.Equal(new[] { "sound_on at (-3, -3)" }, player.Shown("Sound"));
    }

    [Fact]
    public void LevelMenuShowsSavedStarsPlaysALevelAndGoesBack() {
        Player player = new Player();
        // Records start at byte 2, five bytes each, so bytes 2, 7 and 12 hold the stars of levels
        // 0 to 2: 255 shows as stars_none, 2 as stars_2 and 0 as stars_0.
        player.Save("ldd.dat", new byte[] { 0, 4, 255, 0, 0, 0, 0, 2, 0, 0, 5, 0, 0, 0, 0, 0, 0, 255, 0, 0, 0, 0 });
        player.Start();
        player.Type("tap Play");
        Assert.Equal(new[] { "stars_none at (-2.5, 4)" }, player.Shown("Level0"));
        Assert.Equal(new[] { "stars_2 at (2.5, 4)" }, player.Shown("Level1"));
        Assert.Equal(new[] { "stars_0 at (-2.5, 1)" }, player.Shown("Level2"));
        player.Type("tap Back");
        Assert.Single(player.Shown("Play"));
        Assert.Empty(player.Shown("Level0"));
        player.Type("tap Play", "tap Level1");
        Assert.Equal("valve_c0_right at (-2, 2)", player.Shown("Valve(Clone)")[0]);
        Assert.Empty(player.Shown("Level1"));
    }

    [Fact]
    public void ALevelFileOfMoreLevelsOrLeftEmptyIsLoadedAndRewritten() {
        Player player = new Player();
        // Byte 1 says 9 levels here, yet the rewrite keeps four records, puts 4 back in byte 1 and
        // keeps 3 as level 0's stars.
        player.Save("ldd.dat", new byte[] { 0, 9, 3, 0, 5, 0, 0, 255, 0, 0, 0, 0, 255, 0, 0, 0, 0, 255, 0, 0, 0, 0 });
        player.Start();
        player.Type("tap Play");
        Assert.Equal(new[] { "stars_3 at (-2.5, 4)" }, player.Shown("Level0"));
        Assert.Equal(new byte[] { 0, 4, 3, 0, 5, 0, 0 }, player.Saved("ldd.dat").Take(7).ToArray());
        player.Save("ldd.dat", new byte[0]);
        player.Start();
        // An empty file is replaced by the full 22-byte default: two leading bytes and four
        // records of five.
        Assert.Equal(22, player.Saved("ldd.dat").Length);
    }

    [Fact]
    public void MoreGamesOpensTheTappedBannersLinkScrollsWithinBoundsAndGoesBack() {
        Player player = new Player();
        player.Start();
        player.Type("tap MoreGames");
        Assert.Equal(new[] { "Commando", "Montezuma", "Balls", "The Rolling Ball Machine", "Van Pershing", "Monster Hunter", "Monster Runner", "Time Attack" }, player.Shown("Name").Select(s => s.Split(" at ")[0]));
        Assert.Equal("OpenURL http://itunes.apple.com/pl/app/", player.Type("down 0 -1.79", "up 0 -1.79").Trim());
        Assert.Equal("OpenURL http://itunes.apple.com/us/app/", player.Type("tap TopBanner").Trim());
        Assert.Equal("", player.Drag(0, -1.79f, 0, 30));
        Assert.Equal("baner_bg0 at (0, 21.24)", player.Shown("Baner(Clone)")[0]);
        // Both drags overshoot by 30 units, and the first banner stops at y 21.24 going up and at
        // y 2.56 coming back down.
        player.Drag(0, 0, 0, -30);
        Assert.Equal("baner_bg0 at (0, 2.56)", player.Shown("Baner(Clone)")[0]);
        player.Type("tap MoreBack");
        Assert.Single(player.Shown("Play"));
        Assert.Empty(player.Shown("Baner(Clone)"));
    }
}
