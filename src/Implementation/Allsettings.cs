namespace pridelin.Implementation
{
    /// <summary>
    /// Holder of the settings screen's values; the screen keeps one instance.
    /// </summary>
    public class Allsettings
    {
    }
}
