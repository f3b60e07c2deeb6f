/*
 * Plays whole levels through Player.Place and Player.Drag and reads the results from the show
 * output and from ldd.dat. The first test covers refused drops, moving a placed tile and the stars
 * saved for a solve. The second covers two colours crushing where they meet and crossing on the S
 * piece, as the pipe sprites show.
 */
using System.Linq;
using Xunit;

public class BoardTests {
    [Fact]
    public void RefusedDropsFlyBackAndPipesBetweenValvesSolveTheLevel() {
        Player player = new Player();
        player.Start();
        player.Type("tap Play", "tap Level0");
        player.Place(2, 1, 2);
        Assert.Equal(new[] { "pipe2_c0 at (-1, 0)" }, player.Shown("Tile2(Clone)"));
        // Cell (0, 2) is the left valve at (-2, 0), and cell (1, 2) already holds the first tile,
        // so the board refuses both of these drops.
        player.Place(2, 0, 2);
        player.Place(2, 1, 2);
        Assert.Equal(new[] { "0 at (-2.4, -5.6)" }, player.Shown("Counter2"));
        player.Type("wait 31");
        Assert.Equal(new[] { "2 at (-2.4, -5.6)" }, player.Shown("Counter2"));
        // A drop right of the board is off it, not on the next row's first cell.
        player.Drag(-3, -5, 3, 0);
        player.Type("wait 31");
        Assert.Equal(new[] { "pipe2_c0 at (-1, 0)" }, player.Shown("Tile2(Clone)"));
        // A tile already on the board can be dragged to another cell, here from (-1, 0) to the
        // centre cell (2, 2).
        player.Drag(-1, 0, 0, 0);
        Assert.Equal(new[] { "pipe2 at (0, 0)" }, player.Shown("Tile2(Clone)"));
        player.Place(2, 1, 2);
        player.Place(2, 3, 2);
        // Four moves for the three tiles given: two stars; 100 for each coloured pipe.
        Assert.Equal(new byte[] { 2, 0, 0, 3, 0 }, player.Saved("ldd.dat").Skip(2).Take(5).ToArray());
        Assert.Single(player.Shown("Level0"));
    }

    [Fact]
    public void TwoColoursCrushWhereTheyMeetButCrossOnTheSPiece() {
        Player player = new Player();
        player.Start();
        player.Type("tap Play", "tap Level2");
        player.Place(1, 2, 1);
        player.Place(1, 2, 3);
        player.Place(2, 3, 2);
        player.Place(7, 2, 2);
        Assert.Equal(new[] { "pipe7_c0 at (0, 0)" }, player.Shown("Tile7(Clone)"));
        Assert.Equal(new[] { "pipe2 at (1, 0)" }, player.Shown("Tile2(Clone)"));
        player.Drag(0, 0, 1, 5);
        player.Type("wait 31");
        player.Place(8, 2, 2);
        Assert.Equal(new[] { "pipe8_c0_s1 at (0, 0)" }, player.Shown("Tile8(Clone)"));
        Assert.Equal(new[] { "pipe2_c1 at (1, 0)" }, player.Shown("Tile2(Clone)"));
        player.Place(7, 1, 2);
        // Six moves for the five tiles given: two stars.
        Assert.Equal(2, player.Saved("ldd.dat")[2 + 2 * 5]);
    }
}
