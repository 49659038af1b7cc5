/*
 * Names five places; the last one picks the player's starting position.
 */
namespace Fanguard.Enums
{
    public enum Location
    {
        Shipwreck,
        AirplaneGrave,
        ShoppingCenter,
        Crossroads,
        Settlement
    }
}
