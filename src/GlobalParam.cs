/// <summary>
/// Values shared across scenes: the title and reset scenes' names, and the level handed on by the menus.
/// </summary>
public static class GlobalParam {
    // Loaded as "Scene/" + titleSceneName.
    public static string titleSceneName = "Title";
    // Loaded as it is, so it holds the folder too.
    public static string resetSceneName = "Scene/Reset";

    public static int curLevel;

    public static void setCurLevel(int level)
    {
        curLevel = level;
    }
}
