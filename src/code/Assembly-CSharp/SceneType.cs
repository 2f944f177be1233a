/*
 * Enumerates eight scene kinds, with missing-XML-doc warning 1591 turned off.
 */
#pragma warning disable 1591

public enum SceneType
{
    TitleScreen,
    Board,
    Pokedex,
    LevelSelect,
    Tutorial,
    Options,
    Credits,
    RunAway,
}
