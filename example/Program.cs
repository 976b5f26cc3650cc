// The start: does Unity's part for the game's scripts. It builds the scene, reads one command a
// line, turns it into touches, frames or native callbacks, and prints the screen as text.
using System;
using System.Text;
using UnityEngine;

public static class Program {
    /// <summary>
    /// Seconds of game time per simulated frame. Each command that reaches the end of Do runs one
    /// frame of this length, and "wait" runs as many frames as fit into its seconds.
    /// </summary>
    public const float frameTime = 0.05f;

    public static void Main (string[] args) {
        // The first argument names the save folder, and "save" is the default. Scene.Build
        // resolves it with Path.GetFullPath, so a relative name is taken from the working
        // directory.
        Scene.Build(args.Length > 0 ? args[0] : "save");
        Console.Write(Screen());
        string line;
        while ((line = Console.ReadLine()) != null) {
            try {
                // The loop ends when Do returns false, which happens only on "quit", or when
                // ReadLine returns null at the end of input.
                if (!Do(line)) break;
            } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
                // A missing argument (words[1] absent) throws IndexOutOfRangeException, and a
                // non-numeric one (int.Parse, float.Parse) throws FormatException. Either prints
                // the command list instead of ending the program, and the screen is still printed
                // after it.
                Do("help");
            }
            Console.Write(Screen());
        }
        // PlayerPrefs is written out once, on leaving the loop by quit or by end of input.
        // Board.Save only sets the string in between.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// click NAME, tap COL ROW, wait SECONDS, send OBJECT METHOD [ARG], quit. False on quit.
    /// </summary>
    public static bool Do (string line) {
        // The limit of four parts keeps the last argument of "send" whole even if it holds spaces.
        // For example, "send HUD Foo a b" gives words[3] = "a b".
        string[] words = line.Trim().Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0]) {
        case "quit":
            return false;
        case "click":
            GameObject go = GameObject.Find(words[1]);
            Collider collider = go == null ? null : go.GetComponent<Collider>();
            if (collider == null || !collider.enabled) Console.WriteLine("nothing to touch named " + words[1]);
            else Touch(go);
            break;
        case "tap":
            Board board = Board.instance;
            if (board == null) break;
            // This aims at the centre of the cell. For example, "tap 2 3" gives the board-local
            // point (187.5, 262.5, 0), which is then turned into world space.
            Vector3 point = board.transform.TransformPoint(new Vector3((int.Parse(words[1]) + 0.5f) * Board.cellSize, (int.Parse(words[2]) + 0.5f) * Board.cellSize, 0));
            BoxCollider top = null;
            // FindObjectsOfType returns only active objects, so hidden panels never catch a tap.
            // Among the enabled colliders that contain the point, the one with the lowest z is in
            // front and wins. That is how the covers at z -2 take a tap ahead of the board at z 0.
            foreach (BoxCollider c in UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)))
                if (c.enabled && c.bounds.Contains(point) && (top == null || c.transform.position.z < top.transform.position.z)) top = c;
            // BoardController.OnClick reads this point to pick its cell, so it must be set before
            // Touch sends OnClick.
            UICamera.lastHit.point = point;
            if (top != null) Touch(top.gameObject);
            break;
        case "wait":
            // For example, "wait 1" runs 1 / 0.05 = 20 frames, and "wait 0.01" rounds to 0 frames.
            // The frame at the end of Do adds one more in both cases.
            for (int i = Mathf.RoundToInt(float.Parse(words[1]) / frameTime); i > 0; i--) Host.Frame(frameTime);
            break;
        case "send":
            GameObject target = GameObject.Find(words[1]);
            if (target == null) Console.WriteLine("no object named " + words[1]);
            else target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
            break;
        default:
            Console.WriteLine("commands: click NAME, tap COL ROW, wait SECONDS, send OBJECT METHOD [ARG], quit");
            // Unknown commands return here, before the shared frame, so they do not advance the
            // game.
            return true;
        }
        // Every handled command except quit, including a click on a missing name, runs one frame
        // afterwards.
        Host.Frame(frameTime);
        return true;
    }

    /// <summary>What NGUI's UICamera sends to a touched object.</summary>
    static void Touch (GameObject go) {
        // A press, then a release, then a click, in that order.
        go.SendMessage("OnPress", true);
        go.SendMessage("OnPress", false);
        go.SendMessage("OnClick");
    }

    static string Path (Transform t) {
        // This builds the full path from the root down, for example "UI Root/HUD/Coins".
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    /// <summary>Active labels and checkboxes by path, then the board, row 0 at the bottom.</summary>
    public static string Screen () {
        StringBuilder text = new StringBuilder("----\n");
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
            if (label.text != string.Empty) text.AppendFormat("{0}: {1}\n", Path(label.transform), label.text);
        foreach (UICheckbox box in UnityEngine.Object.FindObjectsOfType(typeof(UICheckbox)))
            text.AppendFormat("{0} {1}\n", box.isChecked ? "[x]" : "[ ]", Path(box.transform));
        Board board = UnityEngine.Object.FindObjectOfType(typeof(Board)) as Board;
        // Rows print from the top, so row 0 comes last. Starting j at -1 when there is no board
        // skips the loop. Each cell takes three characters: " . " for empty, or the colour digit
        // followed by "$" for a coin or a space otherwise, for example " 3$".
        for (int j = board == null ? -1 : board.rows - 1; j >= 0; j--) {
            for (int i = 0; i < board.columns; i++) {
                Block block = board.blocks[i, j];
                text.Append(block == null ? " . " : " " + block.color + (block.coin ? "$" : " "));
            }
            text.Append("\n");
        }
        return text.ToString();
    }
}
