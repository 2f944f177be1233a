using System.Collections.Generic;
using NUnit.Framework;
using UnityEngine;

/// <summary>
/// Represents a view, that is drawn, for the ball meter.
/// </summary>
public class BallMeterView : GUIObject
{
    private const int MaxPremier = 64;
    /// <summary>
    /// Every ball is drawn at 64 x 64 whatever the size of its texture.
    /// </summary>
    private const int _ballDimension = 64;

    private readonly IList<Texture> _balls;
    private readonly IList<Rect> _ballsPos, _ballsTextPos;
    private Texture _background;

    private int _numPoke, _numGreat, _numUltra,
                _numMaster, _numPremier, _numCherish;

    private GUIStyle _textStyleBase, _textStyleFilled;

    private Vector2 _pos;
    private float _width, _height;

    /// <summary>
    /// Represents a view, that is drawn, for the ball meter.
    /// Initializes the ball meter, with its proper assets and textures.
    /// </summary>
    public BallMeterView()
    {
        _background = ResourcesLoader.BallMeterBackground;
        var font = ResourcesLoader.FontHobo;
        _textStyleBase = new GUIStyle();
        _textStyleBase.font = font;
        _textStyleFilled = new GUIStyle();
        _textStyleFilled.font = font;
        _textStyleFilled.normal.textColor = Color.red;

        _balls = new List<Texture>();
        _ballsPos = new List<Rect>();
        _ballsTextPos = new List<Rect>();
        // The order of this list defines the index of each ball type. OnGUI, Summary and the
        // AddDistanceToTextPosX calls below all depend on that order.
        _balls.Add(ResourcesLoader.PokeBallBig);
        _balls.Add(ResourcesLoader.GreatBallBig);
        _balls.Add(ResourcesLoader.UltraBallBig);
        _balls.Add(ResourcesLoader.MasterBallBig);
        _balls.Add(ResourcesLoader.PremierBallBig);
        _balls.Add(ResourcesLoader.CherishBallBig);

        _numPoke = _numGreat = _numUltra = _numMaster = _numPremier = _numCherish = 0;

        _width = 150.0f;
        _height = 710.0f;
        // Anchors the meter 5 pixels from the right and top edges. Screen.width is read only here,
        // so a later resolution change does not move the meter.
        _pos = new Vector2(Screen.width - _width - 5, 5);
        // Division binds before the subtraction, so each ball slot is 710 / 6 - 5 = 113.33 pixels
        // tall. The six slots then span about 680 of the 710 pixels.
        float factor = _height / _balls.Count - 5;
        float centerX = _pos.x + _width / 2;
        for (int i = 0; i < _balls.Count; i++)
        {
            // Slot centres start 5 pixels from the top. For example, i = 0 gives 5 + 56.67 = 61.67
            // and i = 5 gives 628.33.
            float centerY = 5.0f + factor / 2 + i * factor;
            Vector2 centerPos = GUIAnimation.GetAdaptedPos(_balls[i], new Vector2(centerX, centerY), ImageOrigin.Center, 1.0f);

            _ballsPos.Add(new Rect(centerPos.x, centerPos.y, _ballDimension, _ballDimension));
            // The label sits 10 pixels below the 64-pixel ball and has a zero-size rect, so only
            // its x and y matter.
            _ballsTextPos.Add(new Rect(centerPos.x, centerPos.y + _ballDimension + 10, 0, 0));
        }

        // These are per-label horizontal nudges that line up each count under its ball. The
        // indexes must match the order of _balls.
        AddDistanceToTextPosX(0, 8);  // Pokéball
        AddDistanceToTextPosX(1, 8);  // Great Ball
        AddDistanceToTextPosX(2, 8);  // Ultra Ball
        AddDistanceToTextPosX(3, 8);  // Master Ball
        AddDistanceToTextPosX(4, 3);  // Premier Ball
        AddDistanceToTextPosX(5, 20); // Cherish Ball
    }

    // Destructor to avoid memory leaks.
    ~BallMeterView()
    {
        this._balls.Clear();
        this._ballsPos.Clear();
        this._ballsTextPos.Clear();
        this._textStyleBase = null;
        this._textStyleFilled = null;
        this._background = null;
    }

    /// <summary>
    /// Returns a vector containing the number of balls collected.
    /// </summary>
    public IList<int> Summary
    {
        get
        {
            // A new list is built on each call, in the same order as _balls: Poke, Great, Ultra,
            // Master, Premier, Cherish.
            IList<int> list = new List<int>();
            list.Add(_numPoke);
            list.Add(_numGreat);
            list.Add(_numUltra);
            list.Add(_numMaster);
            list.Add(_numPremier);
            list.Add(_numCherish);
            return list;
        }
    }

    // See GUIObject.OnGUI()
    public void OnGUI()
    {
        // ball meter
        GUI.DrawTexture(new Rect(_pos.x, _pos.y, _width, _height), _background);

        for (int i = 0; i < _balls.Count; i++)
        {
            GUI.DrawTexture(_ballsPos[i], _balls[i]);
        }

        // pokeball
        GUI.Label(_ballsTextPos[0], PokeQuantity, SelectStyle(_numPoke < 9999));
        // great
        GUI.Label(_ballsTextPos[1], GreatQuantity, SelectStyle(_numGreat < 9999));
        // ultra
        GUI.Label(_ballsTextPos[2], UltraQuantity, SelectStyle(_numUltra < 9999));
        // master
        GUI.Label(_ballsTextPos[3], MasterQuantity, SelectStyle(_numMaster < 9999));
        // premier
        GUI.Label(_ballsTextPos[4], PremierQuantity + "/" + BallMeterView.MaxPremier, SelectStyle(_numPremier != BallMeterView.MaxPremier));
        // cherish
        GUI.Label(_ballsTextPos[5], CherishQuantity, _textStyleBase);
    }

    /// <summary>
    /// Resets the ball meter.
    /// </summary>
    public void Reset()
    {
        // Only the counters are cleared. Positions and textures stay as built in the constructor.
        _numPoke = _numGreat = _numUltra = _numMaster = _numPremier = _numCherish = 0;
    }

    /// <summary>
    /// Adds the given quantity to the number of Poké balls.
    /// </summary>
    /// <param name="quantity">Quantity to add.</param>
    public void AddPokeBalls(int quantity)
    {
        _numPoke += quantity;
    }

    /// <summary>
    /// Adds the given quantity to the number of Great balls.
    /// </summary>
    /// <param name="quantity">Quantity to add.</param>
    public void AddGreatBalls(int quantity)
    {
        _numGreat += quantity;
    }

    /// <summary>
    /// Adds the given quantity to the number of Ultra balls.
    /// </summary>
    /// <param name="quantity">Quantity to add.</param>
    public void AddUltraBalls(int quantity)
    {
        _numUltra += quantity;
    }

    /// <summary>
    /// Adds the given quantity to the number of Master balls.
    /// </summary>
    /// <param name="quantity">Quantity to add.</param>
    public void AddMasterBalls(int quantity)
    {
        _numMaster += quantity;
    }

    /// <summary>
    /// Sets the quantity for the number of Premier balls.
    /// </summary>
    /// <param name="quantity">Quantity to set.</param>
    public void SetPremierBalls(int quantity)
    {
        // Unlike the other ball types, the Premier count is replaced rather than added to.
        _numPremier = quantity;
    }

    /// <summary>
    /// Adds the given quantity to the number of Cherish balls.
    /// </summary>
    /// <param name="quantity">Quantity to add.</param>
    public void AddCherishBalls(int quantity)
    {
        _numCherish += quantity;
    }

    /// <summary>
    /// Quantity of Poké balls, as a string.
    /// </summary>
    private string PokeQuantity
    {
        get {
            return CounterCheck(_numPoke);
        }
    }

    /// <summary>
    /// Quantity of Great balls, as a string.
    /// </summary>
    private string GreatQuantity
    {
        get {
            return CounterCheck(_numGreat);
        }
    }

    /// <summary>
    /// Quantity of Ultra balls, as a string.
    /// </summary>
    private string UltraQuantity
    {
        get {
            return CounterCheck(_numUltra);
        }
    }

    /// <summary>
    /// Quantity of Master balls, as a string.
    /// </summary>
    private string MasterQuantity
    {
        get {
            return CounterCheck(_numMaster);
        }
    }
    /// <summary>
    /// Quantity of Premier balls, as a string.
    /// </summary>
    private string PremierQuantity
    {
        get {
            // The count is padded to two digits, so 7 becomes "07".
            return FormatNumber(_numPremier, 2);
        }
    }
    /// <summary>
    /// Quantity of Cherish balls, as a string.
    /// </summary>
    private string CherishQuantity
    {
        get {
            return FormatNumber(_numCherish, 2);
        }
    }

    /// <summary>
    /// Verifies the given condition.
    /// </summary>
    /// <param name="condition">Condition to verfiy.</param>
    /// <returns>If the condition is true, returns the base style. Otherwise, returns the filled style.</returns>
    private GUIStyle SelectStyle(bool condition)
    {
        return (condition) ? _textStyleBase : _textStyleFilled;
    }

    /// <summary>
    /// Verifies the given counter.
    /// </summary>
    /// <param name="counter">Counter to verify.</param>
    /// <returns>If the counter is over the maximum value, returns a string of the maximum value. Otherwise, the string will be the parsed counter value.</returns>
    private string CounterCheck(int counter)
    {
        // The value is clamped so the label never exceeds four digits. For example, 12345 shows as
        // "9999" and 42 shows as "0042".
        int value = (counter > 9999) ? 9999 : counter;
        return FormatNumber(value, 4);
    }

    /// <summary>
    /// Formats an integer to a string.
    /// </summary>
    /// <param name="num">The number to format.</param>
    /// <param name="digits">Number of digits.</param>
    /// <returns>Returns a string that represents the given value.</returns>
    public static string FormatNumber(int num, int digits)
    {
        string val = num.ToString();
        // Padding only lengthens the text. A number longer than digits is returned in full, so
        // FormatNumber(123, 2) gives "123".
        if (digits > val.Length)
        {
            val = val.PadLeft(digits, '0');
        }
        return val;
    }

    private void AddDistanceToTextPosX(int i, float distance)
    {
        // This NUnit assertion throws an AssertionException when i is not a valid label index.
        Assert.Less(i, _ballsTextPos.Count);
        // Rect is a struct, so the list returns a copy. The copy must be modified and then written
        // back, or the change is lost.
        Rect pos = _ballsTextPos[i];
        pos.Set(pos.x + distance, pos.y, pos.width, pos.height);
        _ballsTextPos[i] = pos;
    }
}
