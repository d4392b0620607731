namespace Quametra.Player
{
    /// <summary>
    /// The phases of a cast, as AnimacaoPlayer.Pescar plays them.
    /// </summary>
    public enum PescaPlayer
    {
        INIT,
        WHILE,
        FINISH
    }
}
