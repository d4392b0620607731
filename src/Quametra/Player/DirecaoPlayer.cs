/*
 * Directions the hero faces. NONE comes first, so the default value means no direction.
 */
namespace Quametra.Player
{
    public enum DirecaoPlayer
    {
        NONE,
        UP,
        RIGHT,
        DOWN,
        LEFT,
    }
}
