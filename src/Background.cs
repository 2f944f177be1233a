/*
 * Paints a full-screen backdrop each GUI pass: a solid colour texture, then either an overlay
 * texture or, for the Faces type, a scrolling grid of translucent character faces.
 * SelectBackground turns the current type into that colour/overlay pair; the constructor, Change
 * and MakeDefaultBG call it each time the type is set. The City colour is random but kept in a
 * static field, so every instance reuses it until some other type is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

/// <summary>
/// Represents one of the possible backgrounds of the game.
/// Each represent of the primary element or a unique background like city or wall.
/// Extends from GUIObject for inheritance purposes only.
/// </summary>
public class Background : GUIObject
{
    /// <summary>
    /// Captured once from the screen size at construction, so both the colour fill and the overlay
    /// cover the whole screen.
    /// </summary>
    private readonly Rect Rect;

    private BackgroundType _type;
    private Texture _bgColor;
    private Texture _alphaBg;

    /// <summary>
    /// Only built for the Faces type and null otherwise; AnimateFaces walks it in set order to lay
    /// out the grid.
    /// </summary>
    readonly HashSet<PokeName> _characters;
    /// <summary>
    /// The set holds this many screens' worth of faces, which gives the scroll in AnimateFaces its
    /// range.
    /// </summary>
    readonly int _characterQuantityFactor = 5; // How many times a character will show up on the Faces screen.

    /// <summary>
    /// Vertical scroll offset of the face grid in pixels; it stays between zero and a negative
    /// bound that AnimateFaces computes.
    /// </summary>
    float offY;
    bool offsetUp = true;

    /// <summary>
    /// Shared by all instances so that repeated City selections keep the same random colour.
    /// </summary>
    private static Texture _lastCityColor = null;

    /// <summary>
    /// Initializes a background based on the given type.
    /// </summary>
    /// <param name="type">Type of the background.</param>
    public Background(BackgroundType type)
    {
        _type = type;
        Rect = new Rect(0, 0, Screen.width, Screen.height);
        SelectBackground();

        if (type == BackgroundType.Faces)
        {
            _characters = new HashSet<PokeName>();
            var values = EnumUtil.GetValues<PokeName>().ToList();

            // Number of 128-pixel cells needed to cover the screen, rounded up; for 1920x1080 this
            // is 15 columns by 9 rows.
            float factorX = (Mathf.Ceil(Screen.width / 128.0f));
            float factorY = (Mathf.Ceil(Screen.height / 128.0f));

            // The HashSet discards repeats, so draws continue until the set holds that many
            // distinct names; 15 x 9 x 5 gives 675.
            while (_characters.Count < (factorX * factorY) * _characterQuantityFactor)
            {
                int index = JewelRandom.Between(0, values.Count - 1);
                PokeName name = values[index];
                // Pokeball is excluded from the faces.
                if (name == PokeName.Pokeball) continue;
                if (!_characters.Contains(name)) _characters.Add(name);
            }
        }
        else
        {
            _characters = null;
        }
    }

    // Destructor to avoid memory leaks
    ~Background()
    {
        this._bgColor = null;
        this._alphaBg = null;
        if (this._characters != null) this._characters.Clear();
        // Clearing the static cache here means any finalized instance causes the next City
        // selection to pick a new random colour.
        _lastCityColor = null;
    }

    /// <summary>
    /// Changes the type of the background.
    /// </summary>
    public void Change(BoardType levelType)
    {
        // The board type is mapped to a background type before the textures are chosen again.
        _type = BoardTheme.GetSelectBackground(levelType);
        SelectBackground();
    }

    /// <summary>
    /// Resets the Background to its default value (Select).
    /// </summary>
    public void MakeDefaultBG()
    {
        _type = BackgroundType.Select;
        SelectBackground();
    }

    // See GUIObject.OnGUI()
    public void OnGUI()
    {
        DrawBG();
    }

    /// <summary>
    /// Draws the background assets, based on the type.
    /// In the case of a faces background, animates the faces instead.
    /// </summary>
    private void DrawBG()
    {
        // The solid colour is always drawn first so the overlay or faces blend over it.
        GUI.DrawTexture(Rect, _bgColor);

        if (_type != BackgroundType.Faces)
        {
            if (_alphaBg != null) GUI.DrawTexture(Rect, _alphaBg);
        }
        else
        {
            AnimateFaces();
        }
    }

    /// <summary>
    /// Selects the background textures, based on the type.
    /// The colors are modified from the original version of the sprites.
    /// </summary>
    private void SelectBackground()
    {
        // Each case sets a colour texture with alpha 1 and an overlay taken from the loader's
        // Background table by type; Ocean reuses the Water overlay, while Tutorial and Faces have
        // no overlay.
        switch (_type)
        {
            case BackgroundType.Tutorial:
                _bgColor = BoardView.GetColorTex(85.0f / 255.0f, 85.0f / 255.0f, 85.0f / 255.0f, 255.0f / 255.0f);
                _alphaBg = null;
                break;
            case BackgroundType.Steel:
                _bgColor = BoardView.GetColorTex(0.5f, 0.5f, 0.5f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Steel];
                break;
            case BackgroundType.Grass:
                _bgColor = BoardView.GetColorTex(0.5f, 255.0f / 255.0f, 0.5f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Grass];
                break;
            case BackgroundType.Water:
                _bgColor = BoardView.GetColorTex(0.5f, 0.5f, 255.0f / 255.0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Water];
                break;
            case BackgroundType.Ocean:
                _bgColor = BoardView.GetColorTex(0.0f / 255.0f, 0.0f / 255.0f, 0.5f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Water];
                break;
            case BackgroundType.Ice:
                _bgColor = BoardView.GetColorTex(204.0f / 255.0f, 204.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Ice];
                break;
            case BackgroundType.Fairy:
                _bgColor = BoardView.GetColorTex(255.0f / 255.0f, 204.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Fairy];
                break;
            case BackgroundType.Fire:
                _bgColor = BoardView.GetColorTex(255.0f / 255.0f, 51.0f / 255.0f, 51.0f / 255.0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Fire];
                break;
            case BackgroundType.Poison:
                _bgColor = BoardView.GetColorTex(153.0f / 255.0f, 51.0f / 255.0f, 204.0f / 255.0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Poison];
                break;
            case BackgroundType.Normal:
                _bgColor = BoardView.GetColorTex(255.0f / 255.0f, 0.7f, 255.0f / 255.0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Normal];
                break;
            case BackgroundType.Flying:
                _bgColor = BoardView.GetColorTex(0.5f, 0.5f, 255.0f / 255.0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Flying];
                break;
            case BackgroundType.TriColor:
                _bgColor = BoardView.GetColorTex(0f, 0f, 0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.TriColor];
                break;
            case BackgroundType.Legend:
                _bgColor = BoardView.GetColorTex(0.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Legend];
                break;
            case BackgroundType.Rock:
                _bgColor = BoardView.GetColorTex(102.0f / 255.0f, 51.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Rock];
                break;
            case BackgroundType.BugGrass:
                _bgColor = BoardView.GetColorTex(0.0f / 255.0f, 153.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.BugGrass];
                break;
            case BackgroundType.Eevee:
                _bgColor = BoardView.GetColorTex(0f, 0f, 0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Eevee];
                break;
            case BackgroundType.Electric:
                _bgColor = BoardView.GetColorTex(255.0f / 255.0f, 255.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Electric];
                break;
            case BackgroundType.Wall:
                _bgColor = BoardView.GetColorTex(0f, 0f, 0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Wall];
                break;
            case BackgroundType.Sand:
                _bgColor = BoardView.GetColorTex(255.0f / 255.0f, 255.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Sand];
                break;
            case BackgroundType.Psychic:
                _bgColor = BoardView.GetColorTex(102.0f / 255.0f, 0.0f / 255.0f, 51.0f / 255.0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Psychic];
                break;
            case BackgroundType.Select:
                _bgColor = BoardView.GetColorTex(0f, 0f, 0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Select];
                break;
            case BackgroundType.Dojo:
                _bgColor = BoardView.GetColorTex(0f, 0f, 0f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Dojo];
                break;
            case BackgroundType.Faces:
                _bgColor = BoardView.GetColorTex(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
                _alphaBg = null;
                break;
            case BackgroundType.Dragon:
                _bgColor = BoardView.GetColorTex(0.0f / 255.0f, 51.0f / 255.0f, 0.78f, 255.0f / 255.0f);
                _alphaBg = ResourcesLoader.Background[BackgroundType.Dragon];
                break;
            // The City colour is random on first use and cached, so moving between City boards
            // keeps one colour.
            case BackgroundType.City:
                if (_lastCityColor == null)
                {
                    var r = JewelRandom.Between(0, 255) / 255.0f;
                    var g = JewelRandom.Between(0, 255) / 255.0f;
                    var b = JewelRandom.Between(0, 255) / 255.0f;
                    _bgColor = BoardView.GetColorTex(r, g, b, 1f);
                    _lastCityColor = _bgColor;
                }
                else
                {
                    _bgColor = _lastCityColor;
                }

                _alphaBg = ResourcesLoader.Background[BackgroundType.City];
                // Returning here skips the cache reset below, which every other type reaches after
                // its break.
                return;
            default:
                // Any type without a case stops construction or Change with an exception rather
                // than leaving the previous textures in place.
                throw new ArgumentOutOfRangeException(_type.ToString());
        }
        // Choosing any non-City type discards the cached colour, so the next City selection rolls
        // a new one.
        _lastCityColor = null;
    }

    private void AnimateFaces()
    {
        float sizeAvatar = 128f;
        // These are recomputed from the current screen size on each call and must match the
        // constructor's count so the grid rows line up with the scroll bound.
        float factorX = (Mathf.Ceil(Screen.width / sizeAvatar));
        float factorY = (Mathf.Ceil(Screen.height / sizeAvatar));

        int x = 0, y = 0;
        foreach (var character in _characters)
        {
            // Alpha is lowered to 0.3 for each face and the previous GUI colour is restored after
            // the draw, so later GUI drawing is unaffected.
            Color c = GUI.color;
            GUI.color = new Color(c.r, c.g, c.b, 0.3f);

            GUI.DrawTexture(new Rect(sizeAvatar * x, offY + (sizeAvatar * y), sizeAvatar, sizeAvatar), ResourcesLoader.PokemonFace[character].FirstTex);
            GUI.color = c;

            // Cells fill left to right and wrap to a new row after factorX faces, so 675 faces at
            // 15 columns give 45 rows.
            x++; if (x % factorX == 0) { x = 0; y += 1; }
        }

        // The offset moves by a fixed amount per call rather than per second, so scroll speed
        // follows how often OnGUI runs.
        float offsetIndex = 0.2f;
        if (offsetUp) {
            offY -= offsetIndex;
            // The grid is five screens tall, so scrolling up four screens' worth of rows shows the
            // last rows before reversing; for a height of 1080 the bound is -128 x 36 = -4608.
            if (offY <= -sizeAvatar * ((_characterQuantityFactor - 1) * factorY)) {
                offsetUp = false;
            }
        } else {
            offY += offsetIndex;
            // On reaching zero the grid is back at its top edge and starts scrolling up again.
            if (offY >= 0) {
                offsetUp = true;
            }
        }
    }
}
