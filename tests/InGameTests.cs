/*
 * Checks what entering a level builds: its valves, its pickers with their counters, and the tiles
 * fixed on the board. For each of the four level files, it also checks that placing every piece of
 * the tiles layer on a slot the board layer leaves empty earns three stars.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class InGameTests {
    [Fact]
    public void PlayingALevelBuildsItsValvesPickersAndLockedTiles() {
        Player player = new Player();
        player.Start();
        player.Type("tap Play", "tap Level0");
        Assert.Equal(new[] { "valve_c0_right at (-2, 0)", "valve_c0_left at (2, 0)" }, player.Shown("Valve(Clone)"));
        Assert.Equal(new[] { "picker2 at (-3, -5)" }, player.Shown("Picker2"));
        Assert.Equal(new[] { "3 at (-2.4, -5.6)" }, player.Shown("Counter2"));
        Assert.Equal(new[] { "picker1_empty at (-5, -5)" }, player.Shown("Picker1"));
        player.Type("key escape", "tap Play", "tap Level3");
        Assert.Equal(new[] { "pipe4 at (0, 1)" }, player.Shown("Tile4(Clone)"));
        Assert.Equal(new[] { "0 at (1.6, -5.6)" }, player.Shown("Counter4"));
        player.Drag(0, 1, 0, -1);
        Assert.Equal(new[] { "pipe4 at (0, 1)" }, player.Shown("Tile4(Clone)"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void EachLevelIsSolvedWithTheTilesOfItsTilesLayer(int level) {
        XDocument file = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Levels", "level" + level + ".xml"));
        // Reads the gid of each tile element in the named layer, in file order, so index slot
        // stands for column slot % 5 and row slot / 5 of the 5 x 5 board.
        Func<string, int[]> layer = name => file.Descendants("layer").First(l => (string)l.Attribute("name") == name).Descendants("tile").Select(t => (int)t.Attribute("gid")).ToArray();
        int[] board = layer("board");
        int[] tiles = layer("tiles");
        Player player = new Player();
        player.Start();
        player.Type("tap Play", "tap Level" + level);
        for (int slot = 0; slot < tiles.Length; slot++) {
            if (tiles[slot] > 0 && board[slot] == 0) {
                player.Place(tiles[slot], slot % 5, slot / 5);
            }
        }
        // Byte 2 + level * 5 is the stars byte of that level's record; for level 3 this is byte
        // 17.
        Assert.Equal(3, player.Saved("ldd.dat")[2 + level * 5]);
        Assert.Single(player.Shown("Level0"));
    }
}
