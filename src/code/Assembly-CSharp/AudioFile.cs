/*
 * Thirteen values, numbered 0 to 12 by position. Reordering or inserting members shifts every
 * later number.
 */
#pragma warning disable 1591

public enum AudioFile
{
    Title,
    Tutorial,
    Level,
    Fairy,
    Wyvern,
    Water,
    Forest,
    Sky,
    Cave,
    Ghost,
    Dojo,
    Gts,
    Legend,
}
