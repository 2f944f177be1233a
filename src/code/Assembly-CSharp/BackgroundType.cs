/*
 * Twenty-five values, numbered 0 to 24 by position. Inserting or reordering members changes every
 * later value, so Normal is 24.
 */
#pragma warning disable 1591

public enum BackgroundType
{
    Tutorial,
    Dragon,
    Dojo,
    City,
    Ocean,
    Faces,
    Select,
    Psychic,
    Sand,
    Wall,
    Electric,
    Eevee,
    BugGrass,
    Rock,
    Legend,
    TriColor,
    Flying,
    Steel,
    Grass,
    Ice,
    Water,
    Fairy,
    Fire,
    Poison,
    Normal
}
