using System.Collections.Generic;

using Math;

/// <summary>
/// Represents an accumulator for the Board class.
/// This class works as a simple model, in which any changes made in the original Board instance can be represented here, too.
/// </summary>
public class BoardModelAccumulator
{
    private readonly Matrix<short> _pieces;
    private readonly IDictionary<int, GUIAnimation> _animations;
    public readonly GUIAnimation CapturePokeball;
    public readonly List<GUIAnimation> Explosion;
    private readonly Matrix<int> _positionBreaks;
    private readonly BoardType _type;

    public readonly int MiniBallDimension = 16;

    private BoardModelAccumulator(Board model, BoardTheme theme)
    {
        _type = theme.Type;
        Explosion = new List<GUIAnimation>();
        for (int i = 0; i < 2; i++)
        {
            Explosion.Add(ResourcesLoader.Explosion);
        }
        CapturePokeball = ResourcesLoader.PokemonFace[PokeName.Pokeball];
        // Both matrices start filled with -1. Update then overwrites the cells visited by
        // Board.Iterate.
        _pieces = new Matrix<short>(Board.Dimension, Board.Dimension, -1);
        _positionBreaks = new Matrix<int>(Board.Dimension, Board.Dimension, -1);
        // Update touches only _pieces and _positionBreaks, so it can run before _animations
        // exists.
        Update(model);

        // Keys 0 to SelectedCharacters.Count - 1 map piece values to the theme images by index.
        // Dictionary.Add throws on a duplicate key, so the special numbers added afterwards must
        // lie outside this range.
        _animations = new Dictionary<int, GUIAnimation>();
        for (int i = 0; i < model.SelectedCharacters.Count; i++)
        {
            _animations.Add(i, theme.CharImages[i]);
        }
        InstantiateSpecialCharAnimations();
    }

    // Destructor to avoid memory leaks
    ~BoardModelAccumulator()
    {
        this._animations.Clear();
        this.Explosion.Clear();
    }

    /// <summary>
    /// Exchanges the pieces at the two given points.
    /// </summary>
    /// <param name="p1">First point.</param>
    /// <param name="p2">Second point.</param>
    public void ExchangePieces(Board.Point p1, Board.Point p2)
    {
        // The matrix is indexed as (row = Y, column = X).
        _pieces.ExchangeElements(p1.Y, p1.X, p2.Y, p2.X);
    }

    /// <summary>
    /// Modifies the given piece in the pieces collection.
    /// </summary>
    /// <param name="point">The point of the position on the board.</param>
    /// <param name="value">The new piece value.</param>
    public void ModifyPiece(Board.Point point, short value)
    {
        _pieces.Set(point.Y, point.X, value);
    }

    /// <summary>
    /// Instantiates this accumulator, via the given Board instance.
    /// </summary>
    /// <param name="model">The Board instance to copy.</param>
    public static BoardModelAccumulator StartAccumulator(Board model, BoardTheme theme)
    {
        return new BoardModelAccumulator(model, theme);
    }

    /// <summary>
    /// Updates this accumulator, via the given Board instance.
    /// </summary>
    /// <param name="model">The Board instance to copy.</param>
    public void NewModel(Board model)
    {
        // Only pieces and break counters are refreshed. The animations keep the theme given at
        // construction.
        Update(model);
    }

    /// <summary>
    /// Copies the pieces and break counters of the given board to this instance of the accumulator.
    /// </summary>
    /// <param name="model">The board to copy.</param>
    public void Update(Board model)
    {
        Board.Iterate((i, j) =>
        {
            _pieces.Set(i, j, model.PieceAt(i, j));
            // GetBreakCounters is called once per cell.
            _positionBreaks.Set(i, j, model.GetBreakCounters().At(i, j));
        }
        );
    }

    /// <summary>
    /// Gets the animation of the piece at the given position.
    /// </summary>
    /// <param name="i">Index i</param>
    /// <param name="j">Index j</param>
    /// <returns>Return the GUI animation for the selected piece</returns>
    public GUIAnimation PieceAt(int i, int j)
    {
        // The matrix is read as (j, i), unlike GetPositionBreaks, which reads (i, j). A piece
        // value with no animation, such as -1, makes the dictionary indexer throw
        // KeyNotFoundException.
        return _animations[_pieces.At(j, i)];
    }

    public int GetPositionBreaks(int i, int j)
    {
        return _positionBreaks.At(i, j);
    }

    public BoardType Type
    {
        get { return _type; }
    }

    private void InstantiateSpecialCharAnimations()
    {
        _animations.Add(Board.VoltorbNumber, ResourcesLoader.PokemonFace[PokeName.Voltorb]);
        _animations.Add(Board.ElectrodeNumber, ResourcesLoader.PokemonFace[PokeName.Electrode]);
        _animations.Add(Board.MewNumber, ResourcesLoader.PokemonFace[PokeName.Mew]);
        _animations.Add(Board.CelebiNumber, ResourcesLoader.PokemonFace[PokeName.Celebi]);
        _animations.Add(Board.JirachiNumber, ResourcesLoader.PokemonFace[PokeName.Jirachi]);
        _animations.Add(Board.RegiceNumber, ResourcesLoader.PokemonFace[PokeName.Regice]);
        _animations.Add(Board.RegirockNumber, ResourcesLoader.PokemonFace[PokeName.Regirock]);
        _animations.Add(Board.RegisteelNumber, ResourcesLoader.PokemonFace[PokeName.Registeel]);
    }
}
