/*
 * Enumerates seven tutorial pages, with missing-XML-doc warning 1591 turned off.
 */
#pragma warning disable 1591

public enum TutorialPage
{
    Rule,
    Game,
    Capture,
    Timer,
    LevelSelect,
    Pokedex,
    Score,
}
