/*
 * Builds and draws a grid of character buttons for one region, whose members come from a static
 * region-to-character multimap. The multimap is filled once by walking the PokeName enum in
 * declaration order. The constructor and Update both rebuild the grid through MakeCharGrid, which
 * also resets the shared ScrollBar. OnGUI draws each button more transparent the less of it the
 * user has acquired.
 */
using System.Collections.Generic;
using UnityEngine;

// ReSharper disable once CompareOfFloatsByEqualityOperator

public class FacesGrid : GUIObject
{
    /// <summary>
    /// Layout in pixels: cells sit ImageSize (128) apart, starting at (DX, DY) = (64, 64), with
    /// GridLineElements (8) cells per row.
    /// </summary>
    private const float DX               = 64f;
    private const int GridLineElements   = 8;
    public const  float ImageSize        = 128f;
    public const  float DY               = 64f;

    private readonly IDictionary<PokeName, CharButton> _charButtons;
    private readonly CharInfo                          _infoArea;
    private readonly ScrollBar                         _scroll;

    /// <summary>
    /// Static, so the row count from the most recent MakeCharGrid call is shared by every instance.
    /// </summary>
    private static int                                 _gridColumnElements;
    /// <summary>
    /// _infoArea and _scroll must be assigned before MakeCharGrid, because it resets the scroll and
    /// passes both to every CharButton.
    /// </summary>
    public FacesGrid(CharInfo infoArea, ScrollBar scroll)
    {
        infoArea.Region     = DexRegion.Kanto;
        infoArea.FacesGrid  = this;
        _infoArea            = infoArea;
        _scroll             = scroll;
        _charButtons         = new Dictionary<PokeName, CharButton>();
        MakeCharGrid(infoArea.Region);
    }

    /// <summary>
    /// Filled once, when the type is initialized.
    /// </summary>
    public static ArrayListMultimap<DexRegion, PokeName> PokeByRegion = SplitPokemonByRegion();

    ~FacesGrid()
    {
        _charButtons.Clear();
    }
    /// <summary>
    /// Rebuilds the grid, then selects the region's first character as SelectDefaultCharByRegion
    /// defines it.
    /// </summary>
    public void Update(DexRegion region)
    {
        MakeCharGrid(region);
        _infoArea.Character = SelectDefaultCharByRegion(region);
    }

    public static int GridColumnElements
    {
        get { return _gridColumnElements; }
    }

    public void OnGUI()
    {
        foreach (var character in _charButtons.Keys)
        {
            float acquired = User.Pokedex.Get(character).TimesBroken;
            float total = User.Pokedex.Get(character).PointsToAcquire;
            // Alpha is half the acquired fraction; for example, 3 of 6 gives 0.25.
            var percentage = (acquired / total) * 0.5f;
            // Fully acquired and never-acquired characters are both drawn at the current GUI
            // colour; only partial progress changes the alpha, which is restored afterward.
            if (acquired == total)
                _charButtons[character].OnGUI();
            else if (percentage != 0f)
            {
                var color = GUI.color;
                GUI.color = new Color(color.r, color.g, color.b, percentage);
                _charButtons[character].OnGUI();
                GUI.color = color;
            }
            else
                _charButtons[character].OnGUI();
        }
    }

    /// <summary>
    /// Returns the enum member at which SplitPokemonByRegion starts each region, and throws for any
    /// other region value.
    /// </summary>
    private PokeName SelectDefaultCharByRegion(DexRegion region)
    {
        switch (region)
        {
            case DexRegion.Kanto:
                return PokeName.Bulbasaur;
            case DexRegion.Johto:
                return PokeName.Chikorita;
            case DexRegion.Hoenn:
                return PokeName.Treecko;
            case DexRegion.Sinnoh:
                return PokeName.Turtwig;
            case DexRegion.Unova:
                return PokeName.Victini;
            case DexRegion.Kalos:
                return PokeName.Chespin;
            case DexRegion.Unown:
                return PokeName.UnownA;
        }
        throw new System.ArgumentOutOfRangeException();
    }

    private void MakeCharGrid(DexRegion region)
    {
        _charButtons.Clear();
        _scroll.ResetScroll();
        var column   = 0;
        var row      = 0;
        var pokesOfRegion = PokeByRegion.Get(region);
        foreach (var poke in pokesOfRegion)
        {   if (poke == PokeName.Pokeball) continue;
            // For example, the 10th button has column 1 and row 1, so it lands at (192, 192).
            var x = DX + column * ImageSize;
            var y = DY + row * ImageSize;
            _charButtons.Add(poke, new CharButton(poke, _infoArea, _scroll, new Vector2(x, y)));
            column++;
            if (column == GridLineElements)         { column = 0; row++; }
        }
        // Stores the row count. With 10 entries the loop ends at row 1 with a remainder of 2,
        // which gives 2 rows; with 16 entries the loop ends at row 2 with a remainder of 0, which
        // also gives 2 rows.
        _gridColumnElements = pokesOfRegion.Count % GridLineElements == 0 ? row : row + 1;
    }

    private static ArrayListMultimap<DexRegion, PokeName> SplitPokemonByRegion()
    {
        var paginator      = new ArrayListMultimap<DexRegion, PokeName>();
        var currentPokeDex = DexRegion.Kanto;
        // Relies on enum order: every member belongs to the current region until the first member
        // of the next region appears.
        foreach (var poke in EnumUtil.GetValues<PokeName>())
        {
            if (poke == PokeName.Pokeball) continue;
            if (poke == PokeName.Chikorita)     { currentPokeDex = DexRegion.Johto; }
            if (poke == PokeName.Treecko)       { currentPokeDex = DexRegion.Hoenn; }
            if (poke == PokeName.Turtwig)       { currentPokeDex = DexRegion.Sinnoh; }
            if (poke == PokeName.Victini)       { currentPokeDex = DexRegion.Unova; }
            if (poke == PokeName.Chespin)       { currentPokeDex = DexRegion.Kalos; }
            if (poke == PokeName.UnownA)        { currentPokeDex = DexRegion.Unown; }
            paginator.Put(currentPokeDex, poke);
        }
        return paginator;
    }
}
