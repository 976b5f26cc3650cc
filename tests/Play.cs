using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example's scene in a fresh save folder, driven with the example's commands. The log is
/// kept, and a test fails if any script threw.
/// </summary>
public sealed class Play : IDisposable {
    public readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    readonly TextWriter console = Console.Out;
    public readonly StringWriter log = new StringWriter();

    public Play () {
        Console.SetOut(log);
        Scene.Build(folder);
    }

    public void Do (params string[] commands) {
        foreach (string command in commands) Program.Do(command);
    }

    /// <summary>Quit and start again on the same save folder.</summary>
    public void Restart () {
        Do("quit");
        PlayerPrefs.Save();
        Scene.Build(folder);
    }

    public static bool Shown (string name) { return GameObject.Find(name) != null; }

    public static string Text (string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

    public static string Format (string format, float number) { return string.Format(format, number); }

    /// <summary>Menu, setup and Start at no cost: level 1 of a new game.</summary>
    public void NewGame () { Do("click Play", "click Start"); }

    /// <summary>The board from its rows, top row first, as the saved layout that Restore reads.</summary>
    public static void Layout (params string[] rows) {
        char[] text = new char[64];
        for (int x = 0; x < 8; x++)
            for (int y = 0; y < 8; y++) text[x * 8 + y] = rows[7 - y][x];
        PlayerPrefs.SetString("board", new string(text));
        Board.instance.Restore();
    }

    /// <summary>Three blocks of colour 0, one with a coin, at the bottom left, beside 13 with no pair.</summary>
    public static void CoinGroupLayout () {
        Layout("........", "........", "........", "........", "........", "........", "21212121", "a0021212");
    }

    /// <summary>A pair in column 0 and 21 blocks with no pair: popped, the level is lost.</summary>
    public void LoseLevel () {
        Layout("........", "........", "........", "........", "........", ".1212121", "02121212", "01212121");
        Do("tap 0 0", "wait 8");
    }

    public static int Blocks () {
        int count = 0;
        foreach (Block block in Board.instance.blocks) if (block != null) count++;
        return count;
    }

    public void Dispose () {
        Console.SetOut(console);
        Directory.Delete(folder, true);
        Assert.DoesNotContain("Exception:", log.ToString());
    }
}
