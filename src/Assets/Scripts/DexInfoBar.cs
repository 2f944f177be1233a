/*
 * A 150×45 progress bar of a Pokémon's TimesBroken towards its PointsToAcquire. It is read once
 * from the Pokédex and then advanced with Add. Progress is drawn as green over a half-transparent
 * black bar, and the whole bar is blue when full.
 */
using UnityEngine;

public class DexInfoBar : GUIObject
{
    private const int Width = 150;
    private const int Height = 45;

    private readonly Rect _pos;
    private readonly int _maxPoints;
    private int _currentPoints;
    private readonly Texture _green;
    private readonly Texture _blue;
    private readonly Texture _black;

    public DexInfoBar(float x, float y, PokeName character)
    {
        _pos = new Rect(x, y, Width, Height);
        PokemonStats pokemon = User.Pokedex.Get(character);
        _maxPoints = pokemon.PointsToAcquire;
        _currentPoints = pokemon.TimesBroken;
        _green = BoardView.GetColorTex(0, 1, 0, 0.5f);
        _blue = BoardView.GetColorTex(0, 0, 1, 0.5f);
        _black = BoardView.GetColorTex(0, 0, 0, 0.5f);
    }

    public void Add(int points)
    {
        // Points stay within 0 and the maximum: at 8 of 10, Add(5) gives 10.
        _currentPoints = Mathf.Clamp(_currentPoints + points, 0, _maxPoints);
    }

    public void OnGUI()
    {
        // When both counts are 0 this branch returns before the division below.
        if (_currentPoints == _maxPoints)
        {
            GUI.DrawTexture(_pos, _blue);
            return;
        }
        // The fill is proportional to progress: 5 of 20 points gives 5 * 150 / 20 = 37.5 px.
        float width = _currentPoints * Width / (float)_maxPoints;
        Rect progressPos = new Rect(_pos.x, _pos.y, width, _pos.height);

        GUI.DrawTexture(_pos, _black);
        GUI.DrawTexture(progressPos, _green);
    }
}
