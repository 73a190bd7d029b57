/*
 * Keeps one shared set of cursor names marked hidden; DisactiveCursor adds a name, and adding one
 * already there changes nothing.
 */
using System.Collections.Generic;

/// <summary>
/// 光标管理，按名字隐藏光标
/// </summary>
public class CursorUtility
{
    private static CursorUtility instance = new CursorUtility();

    public static CursorUtility Instance
    {
        get { return instance; }
    }

    private HashSet<string> hiddenCursors = new HashSet<string>();

    public void DisactiveCursor(string cursorName)
    {
        hiddenCursors.Add(cursorName);
    }
}
