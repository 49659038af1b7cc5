/*
 * Names the three cursor modes the cursor manager switches between.
 */
namespace Fanguard.Enums
{
    public enum ActiveCursor
    {
        Eye = 0,
        Pickup = 1,
        Tool = 2
    }
}
