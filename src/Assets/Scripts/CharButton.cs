/*
 * A clickable face tile in the scrolling Pokédex grid. It shows the Pokémon's shadow face until
 * the Pokémon has been broken at least once, and its normal face after that. The tile moves
 * vertically with the scroll bar, and clicking it makes the info panel show this Pokémon.
 */
using UnityEngine;

public class CharButton : Button
{
    private readonly PokeName _name;
    private readonly CharInfo _infoArea;
    private readonly ScrollBar _scroll;
    private readonly float _starterYPos;

    public CharButton(PokeName name, CharInfo infoArea, ScrollBar scroll, Vector2 pos)
    {
        _name = name;
        _infoArea = infoArea;
        _scroll = scroll;
        const float size = FacesGrid.ImageSize;
        // The rectangle is centred on pos: a 64 px image at pos (100, 100) would span 68 to 132 on
        // each axis.
        _pos = new Rect(pos.x - size / 2, pos.y - size / 2, size, size);
        // The unscrolled Y is kept so scrolling is computed from a fixed origin and never
        // accumulates.
        _starterYPos = _pos.y;
        float timesBroken = User.Pokedex.Get(name).TimesBroken;
        if (timesBroken == 0)
        {
            Texture2D tex = (Texture2D)ResourcesLoader.PokemonShadowFace[name].FirstTex;
            HoverTex = tex;
            NormalTex = tex;
        }
        else
        {
            Texture2D tex = (Texture2D)ResourcesLoader.PokemonFace[name].FirstTex;
            HoverTex = tex;
            NormalTex = tex;
        }
    }

    public PokeName Name
    {
        get
        {
            return _name;
        }
    }

    protected override void PlaySound()
    {
        Audio.PlaySfx(SfxFile.DexSelect);
    }

    #region implemented abstract members of Button

    public override void DoForwardActions()
    {
        const int starterY = 64;
        // starterY cancels out, so diff equals GridColumnElements * ImageSize - Screen.height, the
        // part of the grid below the screen. For example, a 2000 px grid on a 720 px screen gives
        // a diff of 1280. At Percentage 0 the tile stays at its start, and at 1 it has moved up
        // 1280 px.
        float totalHeight = FacesGrid.GridColumnElements * FacesGrid.ImageSize - Screen.height + starterY;
        float diff = totalHeight - starterY;
        float posToGo = _starterYPos - _scroll.Percentage * diff;
        _pos.Set(_pos.x, posToGo, _pos.width, _pos.height);
    }

    public override void OnClick()
    {
        _infoArea.Character = Name;
    }

    public override bool ExtraClickConditions() { return true; }
    #endregion
}
