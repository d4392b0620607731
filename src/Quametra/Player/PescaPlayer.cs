namespace Quametra.Player
{
    /// <summary>
    /// Only the values are shown here; nothing in these files reads them.
    /// </summary>
    public enum PescaPlayer
    {
        INIT,
        WHILE,
        FINISH
    }
}
