/// <summary>
/// What a touch on the board does. DestroyOneMode is the brush; Row, Column and Area are the
/// items, and the four go with the Cursor types 0 to 3.
/// </summary>
public enum BoardMode {
    NormalMode,
    DestroyOneMode,
    DestroyRowMode,
    DestroyColumnMode,
    DestroyAreaMode
}
