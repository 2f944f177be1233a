/*
 * Seven values, numbered 0 to 6 by position, with Kanto as 0 and Unown as 6.
 */
#pragma warning disable 1591

public enum DexRegion
{
    Kanto,
    Johto,
    Hoenn,
    Sinnoh,
    Unova,
    Kalos,
    Unown,
}
