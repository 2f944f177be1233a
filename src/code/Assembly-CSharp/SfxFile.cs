/*
 * Enumerates eight sound-effect names, with missing-XML-doc warning 1591 turned off.
 */
#pragma warning disable 1591

public enum SfxFile
{
    ButtonClick,
    BadMove,
    Bomb,
    Captured,
    DexSelect,
    EndGame,
    Move,
    Bright,
}
