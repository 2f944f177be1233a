/*
 * Draws and drives a tile-matching board under Unity's immediate-mode GUI. OnGUI runs each frame:
 * it draws cells, pieces and mini balls, then runs the opening countdown, then mouse input, then
 * the end-of-match summary. A two-click state machine picks two cells and asks the Board model for
 * a move. A valid move is played out as a chain of phases in AnimateFallingPieces, one cascade
 * round at a time. The phases share one list of piece animations and one list of ball animations.
 * Each list is built lazily on a phase's first frame and set back to null when that phase ends, so
 * only one phase may use a list at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using UnityEngine;
using Util;

/// <summary>
/// Owns the per-cell drawing state in parallel matrices. The cell-colour and cell-rectangle
/// matrices are indexed (row, column). The piece, mini-ball and alpha matrices are indexed (column,
/// row), as the constructor fills them.
/// </summary>
public sealed class BoardView : GUIObject
{
    #region Fields

    /// <summary>
    /// Selects which pair of animations AnimatePieceAlternation builds for the two clicked pieces.
    /// </summary>
    private enum AnimationType
    {
        TradeMove,
        BoomerangMove,
    }

    /// <summary>
    /// States of the click state machine in UpdateClickControls. The states run in declaration
    /// order and wrap back to NO_CLICK once a move has finished animating.
    /// </summary>
    private enum MouseControls
    {
        NO_CLICK,
        ONE_CLICK_ACTIONS,
        ONE_CLICK,
        TWO_CLICKS_ACTIONS,
    }

    //Constants
    public const int PieceDimension = 128;
    /// <summary>
    /// Scale passed to every piece and capture-ball draw call.
    /// </summary>
    private readonly float _piecesScale;
    /// <summary>
    /// Alpha shared by the checkerboard, selection and hint cell textures.
    /// </summary>
    private readonly float _cellAlpha;
    /// <summary>
    /// Top-left corner of the grid in GUI coordinates. It is set once in the constructor and used
    /// for both drawing and mouse hit-testing.
    /// </summary>
    private readonly Vector2 _pos;
    /// <summary>
    /// Side of one square cell in pixels. Piece centres, mini-ball corners and the mouse-to-cell
    /// division all use it.
    /// </summary>
    private readonly float _cellDim;

    //Model
    private readonly Board _model;
    /// <summary>
    /// Supplies the drawable for each cell plus the shared capture ball, explosion animations and
    /// mini-ball size. It is rebuilt from the model after shuffles, resets and completed moves.
    /// </summary>
    private readonly BoardModelAccumulator _modelAcc;

    //Colors and Textures
    private readonly IList<Texture> _cellColors;
    /// <summary>
    /// Texture for the first clicked cell, applied in DoFirstClickActions.
    /// </summary>
    private Texture _selectedColor;
    /// <summary>
    /// Texture for the suggested move cell, applied by TintHintCell. ResetCellColors removes it.
    /// </summary>
    private Texture _hintColor;

    //Matrix
    private readonly Math.Matrix<Texture> _cellsColors;

    //Mouse control
    private MouseControls _mouseControl;
    /// <summary>
    /// Cell under the mouse, or (-1, -1) when the pointer is off the grid.
    /// UpdateMousePositionOnBoard rewrites it in place every input frame.
    /// </summary>
    private Board.Point _mousePos;

    //Matrix containing all the pokemon sprite positions
    private readonly Math.Matrix<Vector2> _piecesPos;
    //Matrix containing all the pokemon sprite positions MOVED BY ANIMATIONS
    private readonly Math.Matrix<Vector2> _piecesPosAnimated;
    //Matrix containing all the capture ball positions
    private readonly Math.Matrix<Vector2> _miniBallsPos;

    //Matrix(alpha) containing al the pokemon sprite alphas
    private readonly Math.Matrix<float> _piecesAlpha;

    //Matrix(alpha) containing all the capture ball alphas
    private readonly Math.Matrix<float> _captureBallsAlpha;

    //Matrix(alpha) containing all the mini pokeball alphas
    private readonly Math.Matrix<float> _miniBallsAlpha;

    //Matrix containing all the cells rectangles
    private readonly Math.Matrix<Rect> _cellsPos;

    //Control for the click and move pieces
    private Board.Point _firstClickIndex;
    /// <summary>
    /// Set only while the button is held over the grid. A non-null value at release moves the state
    /// machine forward. Both click points are cleared after each completed or rejected move.
    /// </summary>
    private Board.Point _secondClickIndex;

    //Animation
    private bool _animating;

    /// <summary>
    /// Phase flags for AnimateFallingPieces and the opening fade-in. A flag is true while its phase
    /// is pending or running and is set false when the phase ends. The round-end code and Reset set
    /// them back to true.
    /// </summary>
    private bool _alternatingPiecesAnimation = true;
    private bool _ballsAppearingAnimation = true;
    private bool _ballsDisappearingAnimation = true;
    private bool _fallingPiecesAnimation = true;
    private bool _appearingNewPieces = true;
    private bool _appearingPiecesDuringCounter = true;
    private bool _counting = true;

    /// <summary>
    /// Shared by every phase that animates piece sprites. A null value means the next phase builds
    /// its own list on its next call.
    /// </summary>
    private List<PieceAnimation> _parallelPieceAnimations;
    private List<PieceAnimation> _parallelBallAnimations;

    //Dynamic
    private PieceMovement _currentMove;
    /// <summary>
    /// Index of the cascade round being animated. It selects the entry in the move's PieceBreaks,
    /// LocationChanges and EmptyPoints, and it decides which ball tier is awarded.
    /// </summary>
    private int _currentComboIteration;

    //Meters
    private BallMeterView _ballMeter;
    private CharMeterView _charMeter;

    //Pause
    private PauseMenu _pauseMenu;

    //Shuffle
    private ShuffleMenu _shuffleMenu;

    //Transition
    private TransitionView _transitionView;

    //Pause user control
    private bool _userPause;

    //Verify Validity
    private bool _noMoreMoves;

    //Counter
    private GUIAnimation _counter;

    //Post match
    private PostMatchView _postMatch;
    /// <summary>
    /// Guards the end-of-match work in OnGUI so stats are compiled and sounds played once per
    /// match. Reset clears it.
    /// </summary>
    private bool _addedMatchSummary;

    /// <summary>
    /// Clicked cells holding an explosion character on the first round. Entries are paired by index
    /// with the accumulator's Explosion animations.
    /// </summary>
    private List<Board.Point> _explosionPos;

    #endregion

    #region Constructor

    /// <summary>
    /// Wires the pause and shuffle menus back to this view, starts the transition, and lays out the
    /// grid. It then creates every matrix at its resting value. The piece matrices start fully
    /// opaque, and the mini-ball and capture-ball matrices start invisible. The accumulator must
    /// exist before the layout loop, because mini-ball positions read its MiniBallDimension.
    /// </summary>
    public BoardView(Board model,
        BallMeterView ballMeter,
        CharMeterView charMeter,
        PauseMenu pauseMenu,
        ShuffleMenu shuffleMenu,
        BoardTheme theme,
        TransitionView transition
        )
    {
        _ballMeter = ballMeter;
        _charMeter = charMeter;
        _pauseMenu = pauseMenu;
        _shuffleMenu = shuffleMenu;
        _pauseMenu.Board = this;
        _shuffleMenu.Board = this;
        _transitionView = transition;
        _transitionView.Start();

        // Starts off-board so no click registers before the first mouse update.
        _mousePos = new Board.Point(-1, -1);
        _counter = new GUIAnimation(ImageOrigin.Center, new[]
        {
            "numbers/01",
            "numbers/02",
            "numbers/03",
            "numbers/04",
            "numbers/04",
        });

        //Init Constants
        _cellDim = 65;
        _piecesScale = 0.45f;
        _cellAlpha = 0.4f;

        //Init model
        _model = model;
        // A board created with no valid swap shows the shuffle menu on the first frame after the
        // countdown.
        _noMoreMoves = !_model.HasPossibleMoves();
        _modelAcc = BoardModelAccumulator.StartAccumulator(_model, theme);

        //Init Mouse control
        _mouseControl = MouseControls.NO_CLICK;

        //Init pos
        float x = (Screen.width - (Board.Dimension * _cellDim)) / 2;
        // Centres the grid horizontally and places it 20 pixels above the vertical centre. For
        // example, a 1000-pixel-wide screen and a 6-cell board give x = (1000 - 390) / 2 = 305.
        float y = ((Screen.height - (Board.Dimension * _cellDim)) / 2) - 20;
        _pos = new Vector2(x, y);

        //Init colors
        _cellColors = new List<Texture>();
        // Index 0 and index 1 alternate by (i + j) % 2 in ResetCellColors, which forms a
        // translucent white and black checkerboard.
        _cellColors.Add(GetColorTex(1, 1, 1, _cellAlpha));
        _cellColors.Add(GetColorTex(0, 0, 0, _cellAlpha));
        _selectedColor = GetColorTex(0, 1, 0, _cellAlpha);
        _hintColor = GetColorTex(1, 0, 0, _cellAlpha);

        //Init matrix for animated position
        _piecesPos = new Math.Matrix<Vector2>(Board.Dimension, Board.Dimension, new Vector2());
        _piecesPosAnimated = new Math.Matrix<Vector2>(Board.Dimension, Board.Dimension, new Vector2());
        _miniBallsPos = new Math.Matrix<Vector2>(Board.Dimension, Board.Dimension, new Vector2());
        _cellsPos = new Math.Matrix<Rect>(Board.Dimension, Board.Dimension, new Rect());

        //Init alpha matrix
        _piecesAlpha = new Math.Matrix<float>(Board.Dimension, Board.Dimension, 1);
        _miniBallsAlpha = new Math.Matrix<float>(Board.Dimension, Board.Dimension, 0);
        _captureBallsAlpha = new Math.Matrix<float>(Board.Dimension, Board.Dimension, 0);

        //Init internal position matrices
        Board.Iterate((i, j) =>
        {
            // Pieces are anchored at cell centres. With _pos = (305, 100) and cellDim 65, cell (2,
            // 3) centres at (305 + 130 + 32.5, 100 + 195 + 32.5) = (467.5, 327.5).
            float posX = _pos.x + _cellDim * i + _cellDim / 2;
            float posY = _pos.y + _cellDim * j + _cellDim / 2;
            _piecesPos.Set(i, j, new Vector2(posX, posY));
            _piecesPosAnimated.Set(i, j, new Vector2(posX, posY));
            // Mini balls sit in the bottom-left corner of a cell: the cell's left edge, and its
            // bottom edge minus the ball size.
            float mbPosX = _pos.x + _cellDim * i;
            float mbPosY = _pos.y + _cellDim * j + _cellDim - _modelAcc.MiniBallDimension;
            _miniBallsPos.Set(i, j, new Vector2(mbPosX, mbPosY));
            // Here j drives the x offset and i drives the y offset, so cell rectangles are stored
            // (row, column). The piece positions above use the opposite order.
            _cellsPos.Set(i, j, new Rect(_pos.x + j * _cellDim, _pos.y + i * _cellDim, _cellDim, _cellDim));
        });
        // Filled with one texture first so the matrix has a size. ResetCellColors then paints the
        // checkerboard.
        _cellsColors = new Math.Matrix<Texture>(Board.Dimension, Board.Dimension, _cellColors[0]);
        ResetCellColors();

        _postMatch = new PostMatchView(theme.Type);
    }

    /// <summary>
    /// Runs when the garbage collector finalizes the view. It empties the owned lists and drops
    /// references to the other views.
    /// </summary>
    ~BoardView()
    {
        _cellColors.Clear();
        _selectedColor = null;
        _hintColor = null;
        _mousePos = null;
        _firstClickIndex = _secondClickIndex = null;
        if (_parallelBallAnimations != null)
        {
            _parallelBallAnimations.Clear();
        }
        if (_parallelPieceAnimations != null)
        {
            _parallelPieceAnimations.Clear();
        }
        _currentMove = null;
        _ballMeter = null;
        _charMeter = null;
        _pauseMenu = null;
        _shuffleMenu = null;
        _counter = null;
        _transitionView = null;
        _postMatch = null;
    }

    #endregion

    #region Properties

    public BoardType Type
    {
        get { return _modelAcc.Type; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Restarts the match from scratch: meters, model, timer, post-match view, click state,
    /// animation flags and every per-cell alpha and position. The countdown and its fade-in run
    /// again on the next OnGUI.
    /// </summary>
    public void Reset()
    {
        _counting = true;
        _counter.ResetDrawOnce();
        _ballMeter.Reset();
        _charMeter.Reset();
        _model.Reset();
        _modelAcc.NewModel(_model);
        _noMoreMoves = !_model.HasPossibleMoves();
        _shuffleMenu.TurnInvisible();
        _model.Timer.Reset();
        _postMatch = new PostMatchView(_modelAcc.Type);
        _addedMatchSummary = false;

        // This toggles the pause state rather than setting it, so the result depends on whether
        // the match was paused before Reset. It does nothing while the pause menu is animating.
        AlternateUserPause();

        // Dropping the animation lists and the current move abandons any cascade in progress. The
        // next move then starts from the alternation phase.
        _firstClickIndex = _secondClickIndex = null;
        _animating = false;
        _parallelPieceAnimations = _parallelBallAnimations = null;
        _currentMove = null;
        _currentComboIteration = 0;
        _alternatingPiecesAnimation = _ballsAppearingAnimation = _ballsDisappearingAnimation = _fallingPiecesAnimation = _appearingNewPieces = _appearingPiecesDuringCounter = true;
        _mouseControl = MouseControls.NO_CLICK;
        ResetCellColors();
        ResetAnimatedPoints();
        ResetAllAlphas();
    }

    /// <summary>
    /// Regenerates the pieces through the model's Reset and rebinds the accumulator. Unlike Reset,
    /// it leaves the timer, meters, alphas and shuffle menu visibility untouched.
    /// </summary>
    public void Shuffle()
    {
        _model.Reset();
        _modelAcc.NewModel(_model);
        _noMoreMoves = !_model.HasPossibleMoves();
    }

    #endregion

    #region Public Getters

    /// <summary>
    /// True from construction or Reset until the countdown animation and the opening fade-in have
    /// both finished.
    /// </summary>
    public bool RunningInitialCounter
    {
        get { return _counting; }
    }

    /// <summary>
    /// Grid origin and cell size are exposed so other views can line up with the board.
    /// </summary>
    public Vector2 Position
    {
        get { return _pos; }
    }

    public float CellDimension
    {
        get { return _cellDim; }
    }

    public Board Model
    {
        get { return _model; }
    }

    #endregion

    #region Private Animations

    /// <summary>
    /// Fades every piece in while the countdown plays. It returns true while any fade is still
    /// running. Once all have finished, it nulls the shared list and returns false, which clears
    /// _appearingPiecesDuringCounter in OnGUI.
    /// </summary>
    private bool AnimatePiecesAlphaDuringCounter()
    {
        if (_parallelPieceAnimations == null)
        {
            _parallelPieceAnimations = new List<PieceAnimation>();
            foreach (var p in GetAllPoints())
            {
                // Uses the same true flag as the appearing-new-pieces and capture-ball fade-ins.
                // Each fade lasts Consts.GoldenRatio.
                var a = new AlphaAnimation(p, _piecesPos, true);
                a.Duration = Consts.GoldenRatio;
                _parallelPieceAnimations.Add(a);
            }
        }
        if (_parallelPieceAnimations != null)
        {
            var notDone = HasAtLeastOneNotFinishedPieceAnimation();
            if (!notDone)
            {
                _parallelPieceAnimations = null;
                return false;
            }
            IterateAlphaOnPieces();
            return true;
        }
        return false;
    }

    #endregion

    #region Public Other Methods

    /// <summary>
    /// Call this once per GUI event. The transition is stepped before anything is drawn. The board
    /// layers are drawn in order (cells, then pieces, then mini balls) so later layers sit on top.
    /// </summary>
    public void OnGUI()
    {
        //Animate Transition
        _transitionView.Step();

        DrawCells();
        DrawPieces();
        DrawMiniBalls();

        // During the countdown nothing below runs. There is no input, no shuffle check and no
        // end-of-match handling, and the timer only starts once both the countdown and the fade-in
        // are complete.
        if (_counting || _appearingPiecesDuringCounter)
        {
            if (_appearingPiecesDuringCounter)
            {
                _appearingPiecesDuringCounter = AnimatePiecesAlphaDuringCounter();
            }
            // Drawn at screen centre. The countdown keeps advancing independently of the fade-in.
            _counter.DrawOnce(new Vector2(Screen.width / 2, Screen.height / 2), 1, 1.5f);
            if (_counter.FinishedOnceAnimation() && !_appearingPiecesDuringCounter)
            {
                _counting = false;
                _model.Timer.Start();
            }
            return;
        }

        // When no swap is possible, the shuffle menu is shown and the timer paused on every frame.
        // UpdateControls then ignores clicks until Shuffle or Reset recomputes _noMoreMoves.
        if (_noMoreMoves)
        {
            _shuffleMenu.TurnVisible();
            _model.Timer.Pause(true);
        }

        UpdateControls();

        // When time runs out the board stays drawn, and the post-match view is drawn over it every
        // frame.
        if (_model.Timer.Finished)
        {
            if (!_addedMatchSummary)
            {
                _addedMatchSummary = true;
                // Stats are built from the two meters' summaries as they stand at the first frame
                // after time ran out.
                var postResult = PostMatchStats.CompilePostMatchStats(_charMeter.Summary, _ballMeter.Summary);
                _postMatch.AddPostMatchSummary(postResult);
                Audio.ChangePitch(1);
                Audio.StopBg();
                if (!_postMatch.ContainsCapturedChar())
                {
                    Audio.PlaySfx(SfxFile.EndGame);
                }
                else
                {
                    Audio.PlaySfx(SfxFile.Captured);
                }
            }
            _postMatch.OnGUI();
        }
    }

    /// <summary>
    /// Paints the cell of one available move with the hint texture. It requires at least one
    /// possible move, as asserted.
    /// </summary>
    public void TintHintCell()
    {
        Assert.IsFalse(_noMoreMoves);
        var p = _model.GetPossibleMove();
        _cellsColors.Set(p.Y, p.X, _hintColor);
    }

    /// <summary>
    /// Checks whether the hint texture still marks the suggested cell. Any ResetCellColors call,
    /// which happens after each click resolution, removes the tint.
    /// </summary>
    public bool HintCellIsTinted()
    {
        var p = _model.GetPossibleMove();
        return _cellsColors.At(p.Y, p.X).Equals(_hintColor);
    }

    /// <summary>
    /// Flips user pause and pauses or resumes the timer to match. The request is dropped while the
    /// pause menu is still playing its show or hide animation.
    /// </summary>
    public void AlternateUserPause()
    {
        if (_pauseMenu.Animating)
        {
            return;
        }
        _userPause = !_userPause;
        _model.Timer.Pause(_userPause);
        if (_userPause)
        {
            _pauseMenu.TurnVisible();
        }
        else
        {
            _pauseMenu.TurnInvisible();
        }
    }

    #endregion

    #region MouseControl

    /// <summary>
    /// Input is processed only while time remains, the user has not paused, and a move is possible.
    /// </summary>
    private void UpdateControls()
    {
        if (_model.Timer.Finished)
        {
            return;
        }
        if (_userPause)
        {
            return;
        }
        if (_noMoreMoves)
        {
            return;
        }
        UpdateMousePositionOnBoard();
        UpdateClickControls();
    }

    /// <summary>
    /// Converts the mouse position into a grid cell, or (-1, -1) when it is outside the grid.
    /// </summary>
    private void UpdateMousePositionOnBoard()
    {
        var position = Input.mousePosition;
        var x = (position.x - _pos.x) / _cellDim;
        // Input.mousePosition counts y from the bottom of the screen while GUI counts from the
        // top, hence the flip. With _pos.y = 100 on a 600-pixel screen, a mouse y of 300 gives
        // (600 - 300 - 100) / 65 ≈ 3.07, which is row 3.
        var y = (Screen.height - position.y - _pos.y) / _cellDim;
        // Range is checked on the fractional value before the int cast. A cast alone would
        // truncate a value like -0.5 to 0 and report an off-board pointer as cell 0.
        if (x < 0 || x >= Board.Dimension || y < 0 || y >= Board.Dimension)
        {
            _mousePos.X = _mousePos.Y = -1;
        }
        else
        {
            _mousePos.X = (int)x;
            _mousePos.Y = (int)y;
        }
    }

    /// <summary>
    /// Selection happens on release, not on press. While the button is held, the clicked point
    /// follows the cell under the pointer, and moving off the grid clears it. Each state then
    /// advances by at most one step per frame.
    /// </summary>
    private void UpdateClickControls()
    {

        // GetMouseButton reports whether the button is held, not a click edge, so the checks below
        // see the press across several frames.
        var mouseDown = Input.GetMouseButton(0);
        switch (_mouseControl)
        {
            case MouseControls.NO_CLICK:
                if (mouseDown)
                {
                    if (_mousePos.X != -1 && _mousePos.Y != -1)
                    {
                        // The point is built with the hovered row first and the column second.
                        _firstClickIndex = new Board.Point(_mousePos.Y, _mousePos.X);
                    }
                    else
                    {
                        _firstClickIndex = null;
                    }
                }
                // Releasing outside the grid leaves the point null, so the machine stays in
                // NO_CLICK.
                if (mouseDown == false && _firstClickIndex != null)
                    _mouseControl = MouseControls.ONE_CLICK_ACTIONS;

                break;
            // Tints the first cell, then waits for the second selection in ONE_CLICK.
            case MouseControls.ONE_CLICK_ACTIONS:
                bool done = DoFirstClickActions();

                if (done)
                    _mouseControl = MouseControls.ONE_CLICK;

                break;
            case MouseControls.ONE_CLICK:
                if (mouseDown)
                {
                    if (_mousePos.X != -1 && _mousePos.Y != -1)
                    {
                        _secondClickIndex = new Board.Point(_mousePos.Y, _mousePos.X);
                    }
                    else
                    {
                        _secondClickIndex = null;
                    }
                }
                if (mouseDown == false && _secondClickIndex != null)
                    _mouseControl = MouseControls.TWO_CLICKS_ACTIONS;

                break;
            // DoSecondClickActions is called every frame until it reports completion. Only then is
            // the selection cleared and the timer resumed.
            case MouseControls.TWO_CLICKS_ACTIONS:
                done = DoSecondClickActions();

                if (done)
                {
                    _mouseControl = MouseControls.NO_CLICK;
                    _firstClickIndex = null;
                    _secondClickIndex = null;
                    _model.Timer.Pause(false);
                }
                break;
            default:
                throw new AssertionException(_mouseControl + " is not implemented");
        }

    }

    /// <summary>
    /// Marks the first selection with _selectedColor. It completes in one frame.
    /// </summary>
    private bool DoFirstClickActions()
    {
        _cellsColors.Set(_firstClickIndex.Y, _firstClickIndex.X, _selectedColor);
        return true;
    }

    /// <summary>
    /// Returns true once the second click has been fully handled, and false while a move animation
    /// is still playing. A second click that is not an orthogonal neighbour of the first drops both
    /// selections, so the player starts over.
    /// </summary>
    private bool DoSecondClickActions()
    {
        if (!ClickIndexesAreNeighbour())
        {
            _firstClickIndex = _secondClickIndex = null;
            ResetCellColors();
            return true;
        }

        // This runs on the first frame of a swap only. The model applies the move and returns null
        // when the swap produces no match.
        if (!_animating)
        {
            _animating = true;
            _currentMove = _model.MovePiece(_firstClickIndex, _secondClickIndex);
            ResetCellColors();
            if(_currentMove == null)
                Audio.PlaySfx(SfxFile.BadMove);
        }

        //Pause timer
        if (_currentMove != null)
        {
            // Valid moves pause the timer for as long as their cascade animates.
            _model.Timer.Pause(true);
        }

        // The animation helpers return true while they are still running. Here done is true while
        // the animation continues, and false once it has finished.
        bool done = (_currentMove == null)
            ? AnimateImpossibleMove()
            : AnimateFallingPieces();

        // Once finished, a valid move copies the model's final board into the accumulator and
        // re-checks for remaining moves. A rejected move changes neither.
        if (!done)
        {
            if (_currentMove != null)
            {
                _modelAcc.Update(_model);
                _noMoreMoves = !_model.HasPossibleMoves();
            }

            _animating = false;
            _currentMove = null;
            ResetAnimatedPoints();
            ResetCellColors();
            return true;
        }
        return false;
    }

    #endregion

    #region Animation Utils

    /// <summary>
    /// Reports whether any animation in the shared piece list is still running. It expects a
    /// non-null list.
    /// </summary>
    private bool HasAtLeastOneNotFinishedPieceAnimation()
    {
        var notDone = false;
        foreach (var pa in _parallelPieceAnimations)
        {
            if (!pa.Finished)
            {
                notDone = true;
                break;
            }
        }
        return notDone;
    }

    /// <summary>
    /// Reports whether any animation in the shared ball list is still running. It expects a
    /// non-null list.
    /// </summary>
    private bool HasAtLeastOneNotFinishedBallsAnimation()
    {
        var notDone = false;
        foreach (var pa in _parallelBallAnimations)
        {
            if (!pa.Finished)
            {
                notDone = true;
                break;
            }
        }
        return notDone;
    }

    /// <summary>
    /// Returns false when no explosion positions are recorded. Otherwise it checks every explosion
    /// animation in the accumulator, not only the ones in use.
    /// </summary>
    private bool HasAtLeastOneExplosion()
    {
        if (_explosionPos == null || _explosionPos.Count == 0)
        {
            return false;
        }
        var notDone = false;
        foreach (var explosion in _modelAcc.Explosion)
        {
            if (!explosion.FinishedOnceAnimation())
            {
                notDone = true;
                break;
            }
        }
        return notDone;
    }

    /// <summary>
    /// Snaps every animated sprite position back to its cell centre. It is called after each swap
    /// or fall is committed to the accumulator, so sprites are not drawn at stale offsets.
    /// </summary>
    private void ResetAnimatedPoints()
    {
        Board.Iterate((x, y) => _piecesPosAnimated.Set(x, y, _piecesPos.At(x, y)));
    }

    #endregion

    #region Animations

    /// <summary>
    /// A rejected swap plays boomerang animations on the two clicked pieces and leaves the board
    /// unchanged.
    /// </summary>
    private bool AnimateImpossibleMove()
    {
        return AnimatePieceAlternation(AnimationType.BoomerangMove);
    }

    /// <summary>
    /// Builds one animation per clicked piece, each heading toward the other cell. It steps them
    /// until both finish, then releases the shared list and returns false.
    /// </summary>
    private bool AnimatePieceAlternation(AnimationType animType)
    {
        if (_parallelPieceAnimations == null)
        {
            _parallelPieceAnimations = new List<PieceAnimation>();
            if (animType == AnimationType.BoomerangMove)
            {
                _parallelPieceAnimations.Add(new BoomerangAnimation(_firstClickIndex, _secondClickIndex, _piecesPos));
                _parallelPieceAnimations.Add(new BoomerangAnimation(_secondClickIndex, _firstClickIndex, _piecesPos));
            }
            else
            {
                _parallelPieceAnimations.Add(new MovingAnimation(_firstClickIndex, _secondClickIndex, _piecesPos));
                _parallelPieceAnimations.Add(new MovingAnimation(_secondClickIndex, _firstClickIndex, _piecesPos));
            }
        }

        if (_parallelPieceAnimations != null)
        {
            var notDone = HasAtLeastOneNotFinishedPieceAnimation();
            if (!notDone)
            {
                _parallelPieceAnimations = null;
                return false;
            }
            if (animType == AnimationType.BoomerangMove)
            {
                IterateBoomerangAnimations();
            }
            else
            {
                IterateTradeAnimations();
            }
            return true;
        }
        return false;
    }

    private void IterateTradeAnimations()
    {
        // Expects exactly two animations, because this runs only for the clicked pair.
        Assert.AreEqual(2, _parallelPieceAnimations.Count); //There should only be two animations
        foreach (var pieceAnim in _parallelPieceAnimations)
        {
            var mov = pieceAnim as MovingAnimation;
            if (mov.Finished)
            {
                mov.DoWhenFinished();
            }
            else
            {
                mov.Step();
                var pos = new Vector2(mov.CurrentX, mov.CurrentY);
                // Indices are written J first, then I, into the (column, row) ordered position
                // matrix.
                _piecesPosAnimated.Set(mov.StartJ, mov.StartI, pos);
            }
        }
    }

    private void IterateBoomerangAnimations()
    {
        Assert.AreEqual(2, _parallelPieceAnimations.Count); //There should only be two animations
        foreach (var pieceAnim in _parallelPieceAnimations)
        {
            var boom = pieceAnim as BoomerangAnimation;
            if (boom.Finished)
            {
                boom.DoWhenFinished();
            }
            else
            {
                boom.Step();
                var pos = new Vector2(boom.CurrentX, boom.CurrentY);
                _piecesPosAnimated.Set(boom.StartJ, boom.StartI, pos);
            }
        }
    }

    /// <summary>
    /// Steps the fade-out of broken pieces and writes each current alpha into the piece-alpha
    /// matrix.
    /// </summary>
    private void IterateDisappearingPieces()
    {
        foreach (var pieceAnim in _parallelPieceAnimations)
        {
            var alphaAnim = pieceAnim as AlphaAnimation;
            if (alphaAnim.Finished)
            {
                alphaAnim.DoWhenFinished();
            }
            else
            {
                alphaAnim.Step();
                var alpha = alphaAnim.CurrentAlpha;
                _piecesAlpha.Set(alphaAnim.J, alphaAnim.I, alpha);
            }
        }
    }

    /// <summary>
    /// Steps capture-ball fades in the ball list. The same method serves both the appearing and the
    /// disappearing phase.
    /// </summary>
    private void IterateBallsAnimation()
    {
        foreach (var pieceAnim in _parallelBallAnimations)
        {
            var alphaAnim = pieceAnim as AlphaAnimation;
            if (alphaAnim.Finished)
            {
                alphaAnim.DoWhenFinished();
            }
            else
            {
                alphaAnim.Step();
                var alpha = alphaAnim.CurrentAlpha;
                _captureBallsAlpha.Set(alphaAnim.J, alphaAnim.I, alpha);
            }
        }
    }

    /// <summary>
    /// Steps falling-piece moves, writing each sprite's in-between position under the index of its
    /// starting cell.
    /// </summary>
    private void IteratePiecesRepositioning()
    {
        foreach (var pieceAnim in _parallelPieceAnimations)
        {
            var mov = pieceAnim as MovingAnimation;
            if (mov.Finished)
            {
                mov.DoWhenFinished();
            }
            else
            {
                mov.Step();
                var pos = new Vector2(mov.CurrentX, mov.CurrentY);
                _piecesPosAnimated.Set(mov.StartJ, mov.StartI, pos);
            }
        }
    }

    /// <summary>
    /// Steps fade-ins on pieces and writes each current alpha. It is used by the countdown fade-in
    /// and by the new-piece phase.
    /// </summary>
    private void IterateAlphaOnPieces()
    {
        foreach (var pieceAnim in _parallelPieceAnimations)
        {
            var alphaAnim = pieceAnim as AlphaAnimation;
            if (alphaAnim.Finished)
            {
                alphaAnim.DoWhenFinished();
            }
            else
            {
                alphaAnim.Step();
                var alpha = alphaAnim.CurrentAlpha;
                _piecesAlpha.Set(alphaAnim.J, alphaAnim.I, alpha);
            }
        }
    }

    /// <summary>
    /// Phase two of a round. It awards rewards for the round's broken pieces, fades those pieces
    /// out and fades capture balls in over them. On the first round it also plays explosions on the
    /// clicked cells. It returns false only after all three have finished.
    /// </summary>
    private bool AnimateAppearingPokeballs()
    {
        if (_parallelPieceAnimations == null)
        {
            Audio.PlaySfx(SfxFile.Move);
            _parallelPieceAnimations = new List<PieceAnimation>();
            _parallelBallAnimations = new List<PieceAnimation>();

            var pieceBreaks = _currentMove.PieceBreaks[_currentComboIteration];

            var breakingPokemon = pieceBreaks.Keys;
            foreach (var c in breakingPokemon)
            {
                // Every broken rare character adds one cherish ball and 20 seconds. Three rare
                // pieces broken together give 3 balls and 60 seconds.
                if (Board.IsRareCharacter(c))
                {
                    Audio.PlaySfx(SfxFile.Bright);
                    var charCount = pieceBreaks.Get(c).Count;
                    _ballMeter.AddCherishBalls(charCount);
                    _model.Timer.AddSeconds(20 * charCount);
                }
            }

            // Explosions are considered only on the first round, and only for explosion pieces
            // lying on one of the two clicked cells.
            if (_currentComboIteration == 0)
            {
                _explosionPos = new List<Board.Point>();
                var p = _currentMove.PieceBreaks[0].Keys;
                foreach (var c in p)
                {
                    if (Board.IsExplosionCharacter(c))
                    {
                        Audio.PlaySfx(SfxFile.Bomb);
                        var points = _currentMove.PieceBreaks[0].Get(c);
                        foreach (var point in points)
                        {
                            if (point.Equals(_firstClickIndex) || point.Equals(_secondClickIndex))
                            {
                                _explosionPos.Add(point);
                            }
                        }
                    }
                }
            }

            var allPoints = GetAllDisappearingPoints();

            // The ball tier depends on the cascade round: round 0 adds poke balls, round 1 great
            // balls, round 2 ultra balls. Round 3 and later add master balls plus 10 seconds each,
            // so a five-round cascade grants the bonus twice.
            if (_currentComboIteration == 0)
            {
                _ballMeter.AddPokeBalls(allPoints.Count);
            }
            else if (_currentComboIteration == 1)
            {
                _ballMeter.AddGreatBalls(allPoints.Count);
            }
            else if (_currentComboIteration == 2)
            {
                _ballMeter.AddUltraBalls(allPoints.Count);
            }
            else if (_currentComboIteration >= 3)
            {
                _ballMeter.AddMasterBalls(allPoints.Count);
                Audio.PlaySfx(SfxFile.Bright);
                _model.Timer.AddSeconds(10);
            }

            // Each broken cell gets a pair of animations: its piece fades out while a capture ball
            // fades in at the same spot.
            foreach (var p in allPoints)
            {
                //The animation that controls the alpha value of the pokemon sprite
                _parallelPieceAnimations.Add(new AlphaAnimation(p, _piecesPos, false));
                //The animation that controls the capture ball alpha value
                _parallelBallAnimations.Add(new AlphaAnimation(p, _piecesPos, true));
            }
        }
        if (_parallelPieceAnimations != null)
        {
            // The phase ends only when the piece fades, the ball fades and any explosions are all
            // done.
            var notDone = HasAtLeastOneNotFinishedPieceAnimation() || HasAtLeastOneNotFinishedBallsAnimation() || HasAtLeastOneExplosion();
            if (!notDone)
            {
                _parallelPieceAnimations = null;
                _parallelBallAnimations = null;
                _explosionPos = null;
                // Both explosion animations are rewound so the next move can play them again.
                _modelAcc.Explosion[0].ResetDrawOnce();
                _modelAcc.Explosion[1].ResetDrawOnce();
                return false;
            }

            IterateDisappearingPieces();
            IterateBallsAnimation();

            if (_currentComboIteration == 0)
            {
                // Runs backwards so that RemoveAt drops a finished explosion without skipping the
                // entry after it. Each remaining position is drawn using the explosion at its own
                // index.
                for (var i = _explosionPos.Count - 1; i >= 0; i--)
                {
                    var explosion = _modelAcc.Explosion[i];
                    if (!explosion.FinishedOnceAnimation())
                    {
                        explosion.DrawOnce(_piecesPos.At(_explosionPos[i].X, _explosionPos[i].Y), 1, 2);
                    }
                    else
                    {
                        _explosionPos.RemoveAt(i);
                    }
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Phase three of a round. It fades the capture balls out. When they are gone, it marks each
    /// broken cell with a mini ball, and those marks stay until ResetAllAlphas.
    /// </summary>
    private bool AnimateDisappearingPokeballs()
    {
        if (_parallelBallAnimations == null)
        {
            _parallelBallAnimations = new List<PieceAnimation>();

            foreach (var p in GetAllDisappearingPoints())
            {
                //The animation that controls the capture ball alpha value
                _parallelBallAnimations.Add(new AlphaAnimation(p, _piecesPos, false));
            }
        }
        if (_parallelBallAnimations != null)
        {
            var notDone = HasAtLeastOneNotFinishedBallsAnimation();
            if (!notDone)
            {
                // Setting the mini-ball alpha to exactly 1 lets DrawMiniBalls count marked cells
                // by summing alphas.
                foreach (var p in GetAllDisappearingPoints())
                {
                    _miniBallsAlpha.Set(p.X, p.Y, 1);
                }

                _parallelBallAnimations = null;
                return false;
            }
            IterateBallsAnimation();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Phase four of a round. It slides each piece from its old cell (key) to its new cell (value),
    /// using the round's LocationChanges.
    /// </summary>
    private bool AnimatePiecesRepositioning()
    {
        if (_parallelPieceAnimations == null)
        {
            _parallelPieceAnimations = new List<PieceAnimation>();
            var changes = _currentMove.LocationChanges[_currentComboIteration];
            foreach (var p in changes.Keys)
            {
                _parallelPieceAnimations.Add(new MovingAnimation(p, changes[p], _piecesPos));
            }
        }
        if (_parallelPieceAnimations != null)
        {
            var notDone = HasAtLeastOneNotFinishedPieceAnimation();
            if (!notDone)
            {
                _parallelPieceAnimations = null;
                return false;
            }
            IteratePiecesRepositioning();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Phase five of a round. It fades in every cell the round left empty. Those cells were already
    /// set to alpha 0 and given their new piece when the falls were committed.
    /// </summary>
    private bool AnimateAppearingNewPieces()
    {
        if (_parallelPieceAnimations == null)
        {
            _parallelPieceAnimations = new List<PieceAnimation>();
            var emptyPoints = GetAllEmptyPoints();
            foreach (var p in emptyPoints.Keys)
            {
                _parallelPieceAnimations.Add(new AlphaAnimation(p, _piecesPos, true));
            }
        }
        if (_parallelPieceAnimations != null)
        {
            var notDone = HasAtLeastOneNotFinishedPieceAnimation();
            if (!notDone)
            {
                _parallelPieceAnimations = null;
                return false;
            }
            IterateAlphaOnPieces();
            return true;
        }
        return false;
    }

    #endregion

    #region Util Methods

    /// <summary>
    /// Lists every board cell in Board.Iterate order.
    /// </summary>
    private List<Board.Point> GetAllPoints()
    {
        var allPoints = new List<Board.Point>();
        Board.Iterate((x, y) => allPoints.Add(new Board.Point(x, y)));
        return allPoints;
    }

    /// <summary>
    /// Collects every cell broken this round across all character entries. The HashSet ensures a
    /// cell listed under two entries is animated and counted once. The result is ordered by
    /// descending Y.
    /// </summary>
    private List<Board.Point> GetAllDisappearingPoints()
    {
        var allDisappearingPoints = new HashSet<Board.Point>();
        var pieceBreaks = _currentMove.PieceBreaks[_currentComboIteration];
        var pieceBreaksKeys = pieceBreaks.Keys;
        foreach (var c in pieceBreaksKeys)
        {
            allDisappearingPoints.AddMany(pieceBreaks.Get(c));
        }
        var points = new List<Board.Point>(allDisappearingPoints);
        return points.OrderByDescending(x => x.Y).ToList();
    }

    /// <summary>
    /// Orders this round's moves by descending Y. The SortedDictionary then re-orders them by
    /// Board.Point's own comparison, so iteration follows that key order.
    /// </summary>
    private SortedDictionary<Board.Point, Board.Point> GetAllFallingPoints()
    {
        var changes = _currentMove.LocationChanges[_currentComboIteration];
        var points = new List<Board.Point>(changes.Keys);
        points = points.OrderByDescending(x => x.Y).ToList();

        var dict = new SortedDictionary<Board.Point, Board.Point>();

        foreach (var p in points)
        {
            dict.Add(p, changes[p]);
        }

        return dict;
    }

    /// <summary>
    /// Maps each cell emptied this round to the piece value that refills it.
    /// </summary>
    private IDictionary<Board.Point, short> GetAllEmptyPoints()
    {
        return _currentMove.EmptyPoints[_currentComboIteration];
    }

    #endregion

    #region Different phase animations

    /// <summary>
    /// Runs one phase per call and returns true while the move is still playing. For each cascade
    /// round the order is: swap the clicked pair (first round only), capture broken pieces, remove
    /// the capture balls, let pieces fall, fade in new pieces. After the last round it resets the
    /// flags and the round index, then returns false.
    /// </summary>
    private bool AnimateFallingPieces()
    {
        if (_alternatingPiecesAnimation)
        {
            //The first animation to do is to alternate the pieces in the click order
            _alternatingPiecesAnimation = AnimatePieceAlternation(AnimationType.TradeMove);

            // The swap is committed to the accumulator only after its animation ends. Sprites then
            // snap to cell centres, so the swapped pieces appear at rest in their new cells.
            if (!_alternatingPiecesAnimation)
            {
                _modelAcc.ExchangePieces(_firstClickIndex, _secondClickIndex);
                ResetAnimatedPoints();
            }

            return true;
        }
        if (_ballsAppearingAnimation)
        {
            _ballsAppearingAnimation = AnimateAppearingPokeballs();

            // The character meter counts broken pieces per character after the capture animation
            // finishes, not when it starts.
            if (!_ballsAppearingAnimation)
            {
                var pieceBreaks = _currentMove.PieceBreaks[_currentComboIteration];
                var pkmKeys = pieceBreaks.Keys;
                foreach (var c in pkmKeys)
                {
                    _charMeter.Increment(c, pieceBreaks.Get(c).Count);
                }
            }

            return true;
        }

        // Both branches return true, so the falling phase starts on the next frame.
        if (_ballsDisappearingAnimation)
        {
            _ballsDisappearingAnimation = AnimateDisappearingPokeballs();

            if (!_ballsDisappearingAnimation)
            {
                return true;
            }

            return true;
        }

        if (_fallingPiecesAnimation)
        {
            _fallingPiecesAnimation = AnimatePiecesRepositioning();

            if (!_fallingPiecesAnimation)
            {
                // Commits each fall to the accumulator and makes the destination opaque. Sprites
                // snap back to cell centres only after every exchange has been made.
                var changes = GetAllFallingPoints();
                foreach (var p in changes)
                {
                    _modelAcc.ExchangePieces(p.Key, p.Value);
                    _piecesAlpha.Set(p.Value.X, p.Value.Y, 1);
                }
                var emptyPoints = GetAllEmptyPoints();
                ResetAnimatedPoints();
                // Emptied cells are hidden, then given their new piece, ready for the fade-in
                // phase.
                foreach (var p in emptyPoints.Keys)
                {
                    _piecesAlpha.Set(p.X, p.Y, 0);
                    _modelAcc.ModifyPiece(p, emptyPoints[p]);
                }
            }

            return true;
        }

        if (_appearingNewPieces)
        {
            _appearingNewPieces = AnimateAppearingNewPieces();

            //All the animations of the current round are done
            if (!_appearingNewPieces)
            {
                //Prepare the animation for the next round of animations (If any)
                _ballsAppearingAnimation = true;
                _ballsDisappearingAnimation = true;
                _fallingPiecesAnimation = true;
                    _appearingNewPieces = true;

                // Indexes() gives the number of cascade rounds. With 3 rounds, the round index
                // steps 0 to 1 to 2. After round 2 the swap flag is re-armed for the next move and
                // the method returns false.
                if (_currentComboIteration < _currentMove.Indexes() - 1)
                {
                    _currentComboIteration++;
                }
                else //All the animations of the piece combo are done
                {
                    _alternatingPiecesAnimation = true;
                    _currentComboIteration = 0;
                    return false;
                }
            }

            return true;
        }

        return false;
    }

    #endregion

    #region Drawing methods

    /// <summary>
    /// Accepts exactly one step up, down, left or right. Same-cell and diagonal pairs fail both
    /// tests, for example (2,3) and (3,4). The XOR is false whenever both or neither test is true.
    /// </summary>
    private bool ClickIndexesAreNeighbour()
    {
        var i1 = _firstClickIndex.Y;
        var j1 = _firstClickIndex.X;
        var i2 = _secondClickIndex.Y;
        var j2 = _secondClickIndex.X;
        return ((Mathf.Abs(i1 - i2) == 1 && j1 == j2) ^ (Mathf.Abs(j1 - j2) == 1 && i1 == i2));
    }

    private void DrawBackground()
    {
    }

    /// <summary>
    /// Paints every cell's current texture (checkerboard, selection or hint) into its rectangle.
    /// </summary>
    private void DrawCells()
    {
        Board.Iterate((i, j) =>
        {
            var rect = _cellsPos.At(i, j);
            GUI.DrawTexture(rect, _cellsColors.At(i, j));
        });
    }

    /// <summary>
    /// Pieces are hidden while the user has paused. The capture ball is drawn at the resting cell
    /// position on every cell while a move animates, and per-cell alpha keeps it invisible on
    /// untouched cells.
    /// </summary>
    private void DrawPieces()
    {
        if (_userPause) { return; }
        Board.Iterate((i, j) =>
        {
            var anim = _modelAcc.PieceAt(i, j);
            anim.Draw(_piecesPosAnimated.At(i, j), _piecesAlpha.At(i, j), _piecesScale);
            if (_animating)
            {
                var capture = _modelAcc.CapturePokeball;
                capture.Draw(_piecesPos.At(i, j), _captureBallsAlpha.At(i, j), _piecesScale);
            }
        });
    }

    /// <summary>
    /// Draws the mini-ball marks left by captured cells and reports their count to the ball meter
    /// every frame.
    /// </summary>
    private void DrawMiniBalls()
    {
        var numBreaks = 0;
        Board.Iterate((i, j) =>
        {
            var alpha = _miniBallsAlpha.At(i, j);
            if (alpha != 0)
            {
                // Alphas here are only 0 or 1, so the sum equals the number of marked cells.
                numBreaks += (int)_miniBallsAlpha.At(i, j);
                var pos = _miniBallsPos.At(i, j);
                var dimension = _modelAcc.MiniBallDimension;
                // GUI.color is restored afterwards so later GUI draws are not tinted with this
                // alpha.
                var save = GUI.color;
                GUI.color = new Color(save.r, save.g, save.b, alpha);
                GUI.DrawTexture(new Rect(pos.x, pos.y, dimension, dimension), ResourcesLoader.PremierBallMini);
                GUI.color = save;
            }
        });
        _ballMeter.SetPremierBalls(numBreaks);
    }

    #endregion

    #region Colors and positions management

    /// <summary>
    /// Builds a 1×1 texture for a single colour. GUI.DrawTexture stretches it over a whole cell
    /// rectangle.
    /// </summary>
    public static Texture GetColorTex(float r, float g, float b, float a = 1)
    {
        var color = new Color(r, g, b, a);
        var tex = new Texture2D(1, 1);
        tex.SetPixel(1, 1, color);
        tex.Apply();
        return tex;
    }

    public void ResetCellColors()
    {
        Board.Iterate((i, j) =>
        {
            // With (i + j) % 2, neighbouring cells alternate between the two base textures. This
            // also clears any selection or hint tint.
            _cellsColors.Set(i, j, _cellColors[(i + j) % 2]);
        });
    }

    /// <summary>
    /// Returns every cell to its resting alphas: pieces fully visible, capture balls and mini balls
    /// hidden.
    /// </summary>
    private void ResetAllAlphas()
    {
        Board.Iterate((x, y) =>
        {
            _miniBallsAlpha.Set(x, y, 0);
            _piecesAlpha.Set(x, y, 1);
            _captureBallsAlpha.Set(x, y, 0);
        });
    }

    #endregion
}
