/*
 * Lists game items as bit flags so one value can hold a set of items.
 */
using System;

namespace Fanguard.Enums
{
    /// <summary>
    /// Each value is a separate power of two, so | combines items without overlap.
    /// </summary>
    [Flags]
    public enum Items
    {
        Nothing = 0,
        SativumDispersionPort = 1,
        Resistors = 2,
        VaporiserCoupling = 4,
        Friend = 8,
        Antenna = 16,
        Crowbar = 32,
        Wrench = 64,
        CannedApricots = 128,
        Screwdriver = 256,
        Key = 512,
        Rock = 1024,
        Whiskey = 2048,
        PhoneCharger = 4096,
        Branch = 8192,
        FireExtinguisher = 16384,
        SchrodingersCat = 32768,
        FixFanguard = 65536,
        Win = 131072
    }
}
