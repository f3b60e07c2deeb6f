using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests start the game several times, and the engine's statics belong to one scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the host's scene and commands, as a player types them, in a save
/// folder of its own.
/// </summary>
public class Player {
    public string data = Path.Combine(Path.GetTempPath(), "pipes-" + Guid.NewGuid());

    public string Start(int width = 1080, int height = 1920) {
        return Capture(() => Host.Start(this.data, width, height));
    }

    public string Type(params string[] lines) {
        return Capture(() => Array.ForEach(lines, line => Host.Command(line)));
    }

    /// <summary>
    /// Drags a tile from the picker of its type to the cell (col, row) of the 5 x 5 board.
    /// </summary>
    public string Place(int type, int col, int row) {
        return this.Drag(-5 + 2 * ((type - 1) % 6), -5 - 2 * ((type - 1) / 6), col - 2, 2 - row);
    }

    public string Drag(float fromX, float fromY, float toX, float toY) {
        return this.Type(FormattableString.Invariant($"down {fromX} {fromY}"), FormattableString.Invariant($"move {toX} {toY}"), FormattableString.Invariant($"up {toX} {toY}"));
    }

    /// <summary>
    /// What show prints for the shown objects of that name: "sprite or text at (x, y)" each.
    /// </summary>
    public string[] Shown(string name) {
        return this.Type("show").Split('\n').Where(line => line.StartsWith(name + ": ")).Select(line => line.Substring(name.Length + 2).Trim()).ToArray();
    }

    public byte[] Saved(string file) {
        return File.ReadAllBytes(Path.Combine(this.data, file));
    }

    public void Save(string file, byte[] bytes) {
        Directory.CreateDirectory(this.data);
        File.WriteAllBytes(Path.Combine(this.data, file), bytes);
    }

    private static string Capture(Action action) {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try {
            action();
        } finally {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
