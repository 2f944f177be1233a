/*
 * A 232 px panel on the right edge that shows the selected Pokémon's face, name and break
 * progress. It also shows region and national capture counts, a row of region buttons and a back
 * button to the title screen. Setting Region reads FacesGrid.PokeByRegion, so FacesGrid must be
 * assigned first. OnGUI reads the region list's Count, so Region must be assigned before the first
 * OnGUI call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using UnityEngine;

public class CharInfo : GUIObject
{
    private readonly Rect _pos;
    private PokeName _currentChar;
    private int _availableChars;
    private List<PokeName> _regionChars;
    private DexRegion _region;
    private readonly int _allChars;
    private readonly int _nationalAvailableChars;
    private readonly GUIStyle _styleBlack;
    private readonly GUIStyle _styleWhite;
    private readonly GUIStyle _styleCyan;
    private readonly GUIStyle _styleBlackBig;
    private readonly GUIStyle _styleRedBig;
    private readonly IDictionary<DexRegion, DexSelectButton> _dexButtons;
    private FacesGrid _facesGrid;
    private SceneSelectionButton _back;

    public CharInfo()
    {
        _pos = new Rect(Screen.width - 232, 0, 232, 720);
        _currentChar = PokeName.Bulbasaur;
        // The national acquired count is taken once here and is not refreshed later.
        IEnumerable<PokeName> chars = EnumUtil.GetValues<PokeName>();
        int count = 0;
        foreach (PokeName pokemon in chars)
        {
            if (User.Pokedex.Get(pokemon).Acquired)
            {
                ++count;
            }
        }
        _nationalAvailableChars = count;
        // The national total is one less than the number of PokeName values.
        _allChars = new List<PokeName>(chars).Count - 1;
        _dexButtons = new Dictionary<DexRegion, DexSelectButton>();
        int counter = 0;
        foreach (DexRegion region in EnumUtil.GetValues<DexRegion>())
        {
            // The region buttons sit in one row 32 px apart, 337 px down the panel; the third
            // region's button starts at x + 69.
            _dexButtons.Add(region, new DexSelectButton(region, this, new Rect(_pos.x + 5 + counter++ * 32, _pos.y + 337, 30, 30)));
        }

        _styleBlack = new GUIStyle();
        _styleBlack.normal.textColor = Color.black;
        _styleBlack.font = ResourcesLoader.FontHobo;
        _styleWhite = new GUIStyle();
        _styleWhite.normal.textColor = Color.white;
        _styleWhite.font = ResourcesLoader.FontHobo;
        _styleBlackBig = new GUIStyle();
        _styleBlackBig.normal.textColor = Color.black;
        _styleBlackBig.font = ResourcesLoader.FontHoboBig;
        _styleRedBig = new GUIStyle();
        _styleRedBig.normal.textColor = Color.red;
        _styleRedBig.font = ResourcesLoader.FontHoboBig;
        _styleCyan = new GUIStyle();
        _styleCyan.normal.textColor = Color.cyan;
        _styleCyan.font = ResourcesLoader.FontHobo;

        const int SizeButton = 32;
        _back = new SceneSelectionButton(SceneType.TitleScreen);
        _back.NormalTex = ResourcesLoader.BackButton;
        _back.HoverTex = ResourcesLoader.BackButtonHover;
        _back.Position = new Rect(_pos.x + _pos.width - SizeButton - 5, _pos.y + _pos.height - SizeButton - 5, SizeButton, SizeButton);
    }

    ~CharInfo()
    {
        _dexButtons.Clear();
        _back = null;
    }

    public void ClearDexButtonsColor()
    {
        foreach (DexSelectButton button in _dexButtons.Values)
        {
            // Every region button gets the plain texture back, which clears any highlight.
            button.NormalTex = button.HoverTex = ResourcesLoader.DexSelectButton;
        }
    }

    public FacesGrid FacesGrid
    {
        get
        {
            return _facesGrid;
        }

        set
        {
            _facesGrid = value;
        }
    }

    public PokeName Character
    {
        get
        {
            return _currentChar;
        }

        set
        {
            // PokeName.Pokeball is rejected as a selection. NUnit's Assert throws an
            // AssertionException if it is passed.
            Assert.AreNotEqual(PokeName.Pokeball, value);
            _currentChar = value;
        }
    }

    public DexRegion Region
    {
        get
        {
            return _region;
        }

        set
        {
            _region = value;
            // The region's list comes from the faces grid, so this throws if FacesGrid has not
            // been assigned.
            RegionChars = FacesGrid.PokeByRegion.Get(_region);
        }
    }

    private List<PokeName> RegionChars
    {
        get
        {
            return _regionChars;
        }

        set
        {
            _regionChars = value;
            // The acquired count is worked out only when the list is assigned. Captures made
            // afterwards show only after Region is set again.
            _availableChars = _regionChars.Count(pokemon => User.Pokedex.Get(pokemon).Acquired);
        }
    }

    public void OnGUI()
    {
        PokemonStats current = User.Pokedex.Get(_currentChar);
        string name;
        Texture tex;
        GUIStyle style;
        // There are three display states. Acquired shows the real face and a red score. Broken but
        // not acquired shows the name on the shadow face. Never broken hides the name behind
        // "?????".
        if (current.Acquired)
        {
            name = current.FormatedName;
            tex = ResourcesLoader.PokemonFace[current.Name].FirstTex;
            style = _styleRedBig;
        }
        else if (current.TimesBroken != 0)
        {
            name = current.FormatedName;
            tex = ResourcesLoader.PokemonShadowFace[current.Name].FirstTex;
            style = _styleBlackBig;
        }
        else
        {
            name = "?????";
            tex = ResourcesLoader.PokemonShadowFace[current.Name].FirstTex;
            style = _styleBlackBig;
        }

        float score_xPos;
        int numberOfDigits;
        // Three-digit targets start the score 20 px further left and ask FormatNumber for 3
        // digits. A target of 150 uses x + 48, while a target of 40 uses x + 68 and 2 digits.
        if (current.PointsToAcquire >= 100)
        {
            score_xPos = _pos.x + 48;
            numberOfDigits = 3;
        }
        else
        {
            score_xPos = _pos.x + 68;
            numberOfDigits = 2;
        }

        // The background is drawn first so the face, buttons and labels appear on top of it.
        GUI.DrawTexture(_pos, ResourcesLoader.PokedexInfoBackground);
        GUI.DrawTexture(new Rect(_pos.x + 53, _pos.y + 88, 128, 128), tex);

        foreach (DexSelectButton button in _dexButtons.Values)
        {
            button.OnGUI();
        }
        GUI.Label(new Rect(_pos.x + 35, _pos.y + 30, 232, 200), name, _styleBlack);
        GUI.Label(new Rect(score_xPos, _pos.y + 88 + 128 + 7, 232, 200), BallMeterView.FormatNumber(current.TimesBroken, numberOfDigits) + "/" + current.PointsToAcquire, style);
        GUI.Label(new Rect(_pos.x + 45, _pos.y + 560, 232, 200), _region + " Pokédex", _styleWhite);
        GUI.Label(new Rect(_pos.x + 40, _pos.y + 640, 200, 200), "National Pokédex", _styleWhite);

        // A count turns cyan once every Pokémon it covers is acquired, and is white otherwise.
        GUIStyle firstStyle = _availableChars != _regionChars.Count ? _styleWhite : _styleCyan;
        GUIStyle secondStyle = _nationalAvailableChars != _allChars ? _styleWhite : _styleCyan;
        GUI.Label(new Rect(_pos.x + 95, _pos.y + 600, 232, 200), _availableChars + "/" + _regionChars.Count, firstStyle);
        GUI.Label(new Rect(_pos.x + 95, _pos.y + 675, 232, 200), _nationalAvailableChars + "/" + _allChars, secondStyle);

        _back.OnGUI();
    }
}
