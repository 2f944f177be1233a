/*
 * Builds a column of 15 character rows: the theme's selected characters, then eight fixed special
 * ones, each with a background, a scaled animation, a three-digit count and a DexInfoBar. The
 * constructor must set _names before calling AllCharImages, which reads it, and must fill
 * _rectsPos before StartDexBars, which places each bar at its row's rectangle. Increment raises
 * both a count and its bar, Reset zeroes the counts and rebuilds the bars, and Summary returns a
 * copy of the counts.
 */
using System.Collections.Generic;
using NUnit.Framework;
using UnityEngine;

/// <summary>
/// Represents a view, that is drawn, for the character meter.
/// </summary>
public class CharMeterView : GUIObject
{
    private Vector2 _pos;
    private float _width, _height, _imgScale;
    private IDictionary<PokeName, DexInfoBar> _dexBars;
    private IDictionary<PokeName, Rect> _rectsPos;
    private IDictionary<PokeName, GUIAnimation> _charAnimations;
    private IDictionary<PokeName, int> _occurrences;
    private IList<PokeName> _names;
    private GUIStyle _textStyle;

    /// <summary>
    /// Represents a view, that is drawn, for the character meter.
    /// Initializes the character meter, with its proper assets and textures.
    /// </summary>
    /// <param name="theme"></param>
    public CharMeterView(BoardTheme theme)
    {
        _imgScale = 0.38f;

        _textStyle = new GUIStyle();
        _textStyle.font = ResourcesLoader.FontHobo;

        _pos = new Vector2(10, 30);
        _width = 150.0f; _height = 45.0f;
        _names = AllCharNames(theme.Chars);

        _charAnimations = AllCharImages(theme);

        _rectsPos = new Dictionary<PokeName, Rect>();
        for (int i = 0; i < 15; i++)
        {
            // Each row starts _height minus one pixel below the previous one, so neighbouring rows
            // overlap by a pixel; row 2 starts at 30 + 90 - 2 = 118. The fixed count of 15 needs
            // _names to hold at least 15 entries, or the indexing fails.
            _rectsPos.Add(_names[i], new Rect(_pos.x, _pos.y + _height * i - i, _width, _height));
        }

        _occurrences = new Dictionary<PokeName, int>();
        foreach (var name in _names)
        {
            _occurrences.Add(name, 0);
        }

        Assert.AreEqual(_rectsPos.Count, _charAnimations.Count);

        StartDexBars();
    }

    // Destructor to avoid memory leaks
    ~CharMeterView()
    {
        this._dexBars.Clear();
        this._rectsPos.Clear();
        this._charAnimations.Clear();
        this._occurrences.Clear();
        this._names.Clear();
        this._textStyle = null;
    }

    /// <summary>
    /// Returns a dictionary containing the number of occurrences of each character.
    /// </summary>
    public IDictionary<PokeName, int> Summary
    {
        get
        {
            // A copy is returned, so callers cannot change the meter's counts through it.
            return new Dictionary<PokeName, int>(_occurrences);
        }
    }

    // See GUIObject.OnGUI()
    public void OnGUI()
    {

        int imgOffset = 32;
        foreach (PokeName pokemon in _names)
        {
            // The bar is drawn first, so the row background, image and label drawn after it in the
            // same pass appear above it.
            _dexBars[pokemon].OnGUI();

            Rect pos = _rectsPos[pokemon];
            Vector2 ptAdd = new Vector2(pos.x + imgOffset, (pos.y + imgOffset) - 10);
            Rect ptLabel = new Rect(pos.x + _width / 2, pos.y + (_height / 3.5f), 0, 0);

            GUI.DrawTexture(pos, ResourcesLoader.CharMeterBackground);

            _charAnimations[pokemon].Draw(ptAdd, 1.0f, _imgScale);

            // Counts are padded to three digits, so 7 shows as "007"; larger values are shown in
            // full, because FormatNumber only pads.
            GUI.Label(ptLabel, BallMeterView.FormatNumber(_occurrences[pokemon], 3), _textStyle);
        }
    }

    /// <summary>
    /// Resets the character meter.
    /// </summary>
    public void Reset()
    {
        // The keys are copied to a list so the dictionary is not written to while its own key
        // collection is being enumerated.
        var keys = new List<PokeName>(_occurrences.Keys);
        foreach (PokeName k in keys)
        {
            _occurrences[k] = 0;
        }

        StartDexBars();
    }

    /// <summary>
    /// Increments the value of the given character, with the given quantity.
    /// </summary>
    /// <param name="name">Name of the character.</param>
    /// <param name="value">Quantity to be added.</param>
    public void Increment(PokeName name, int value)
    {
        // The name must be one of the keys set in the constructor, or the indexer throws
        // KeyNotFoundException.
        _occurrences[name] += value;
        _dexBars[name].Add(value);
    }

    private void StartDexBars()
    {
        if (_dexBars != null) _dexBars.Clear();

        // A new dictionary of new bars replaces the old one, so any progress the bars held is
        // dropped.
        _dexBars = new Dictionary<PokeName, DexInfoBar>();
        
        Assert.AreEqual(15, _names.Count);

        foreach (PokeName pn in _names)
        {
            Rect ptAdd = _rectsPos[pn];
            _dexBars.Add(pn, new DexInfoBar(ptAdd.x, ptAdd.y, pn));
        }
    }

    private IDictionary<PokeName, GUIAnimation> AllCharImages(BoardTheme theme)
    {
        Assert.AreEqual(Board.CharactersQuantity, theme.Chars.Count);
        Assert.AreEqual(Board.CharactersQuantity, theme.CharImages.Count);

        var results = new Dictionary<PokeName, GUIAnimation>();
        for (int i = 0; i < _names.Count; i++)
        {
            // AllCharNames puts the selected characters first, so index i pairs theme.Chars[i]
            // with theme.CharImages[i]; later entries are the fixed specials, which use loaded
            // faces.
            if (i < Board.CharactersQuantity)
            {
                results.Add(theme.Chars[i], theme.CharImages[i]);
            }
            else
            {
                results.Add(_names[i], ResourcesLoader.PokemonFace[_names[i]]);
            }
        }
        return results;
    }

    private List<PokeName> AllCharNames(IList<PokeName> selected)
    {
        // The selected list is copied, so appending the specials leaves the theme's list
        // unchanged.
        List<PokeName> allCharNames = new List<PokeName>(selected);
        allCharNames.Add(PokeName.Voltorb);
        allCharNames.Add(PokeName.Electrode);
        allCharNames.Add(PokeName.Regice);
        allCharNames.Add(PokeName.Regirock);
        allCharNames.Add(PokeName.Registeel);
        allCharNames.Add(PokeName.Mew);
        allCharNames.Add(PokeName.Celebi);
        allCharNames.Add(PokeName.Jirachi);
        return allCharNames;
    }
}
