/*
 * Holds an 8x8 grid of short piece codes for a match-three game and applies its rules. It builds a
 * starting grid that has no ready-made trio but has at least one available move. It swaps two
 * pieces, keeping the swap only if it forms a line of three equal codes somewhere or puts a
 * special piece (rare or explosion) at one of the two cells; otherwise it swaps them back. A kept
 * swap is resolved by repeating break, collapse and refill until no trio remains, with each round
 * recorded in a PieceMovement. Broken cells add to a per-cell counter matrix and, after the
 * cascade, to per-character totals keyed by PokeName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Math;
using NUnit.Framework;
using UnityEngine;
using Util;
using Matrix = Math.Matrix<short>;


/// <summary>
/// Cell values: -1 is empty, 0 to 6 index the selected characters, 7 to 9 are the rare codes and 10
/// to 14 the explosion codes. Empty cells are gathered toward row 0 as pieces move to higher row
/// indexes. Pattern checks catch ImpossiblePositionException from Matrix.At and treat it as no
/// match.
/// </summary>
public class Board
{
    /// <summary>
    /// Grid coordinate with Y as the row index i and X as the column index j, following the
    /// constructor's argument order. It is used as a Dictionary and HashSet key, so Equals and
    /// GetHashCode decide when two points count as duplicates.
    /// </summary>
    public class Point : IComparable
    {
        public int Y;
        public int X;

        public Point(int i, int j)
        {
            Y = i;
            X = j;
        }
        
        /// <summary>
        /// Builds the three points of a candidate trio, in the order given, for GetTrios.
        /// </summary>
        public static IList<Point> GetPoints(int i1, int j1, int i2, int j2, int i3, int j3)
        {
            IList<Point> points = new List<Point>();
            points.Add(new Point(i1, j1));
            points.Add(new Point(i2, j2));
            points.Add(new Point(i3, j3));
            return points;
        }
        
        public override bool Equals(object obj)
        {
            Point other = obj as Point;
            return other.Y == Y && other.X == X;
        }
        
        /// <summary>
        /// Multiplies the coordinate hashes, so (2,3) and (3,2) share a hash. Equal points still
        /// always get equal hashes, and Equals tells such pairs apart inside HashSet and
        /// Dictionary.
        /// </summary>
        public override int GetHashCode()
        {
            return Y.GetHashCode()*X.GetHashCode();
        }
        
        public override string ToString()
        {
            return "("+Y+", "+X+")";
        }

        /// <summary>
        /// Orders by descending X, then descending Y. Example: comparing (3,5) with (2,5), X ties
        /// and Y gives 1, which is negated to -1, so (3,5) sorts first.
        /// </summary>
        public int CompareTo(object obj)
        {
            Point other = (obj as Point);
            int ret = X.CompareTo(other.X);
            //if both Y and X are the same, CompareTo returns 0
            if(ret == 0)
                ret = Y.CompareTo(other.Y);
            //since I want to iterate from bottom to top, and left to right,
            //I return the negative as the result
            return -ret;
        }
    }
    
    /// <summary>
    /// Rows and columns of the square grid; every scan and both matrices use it.
    /// </summary>
    public const short Dimension = 8;
    
    private const int _defaultSeconds = 180;

    private Timer _timer;
    
    /// <summary>
    /// Number of ordinary codes, 0 to 6, each standing for the character at that index in
    /// SelectedCharacters; the special codes are numbered from here.
    /// </summary>
    public const short CharactersQuantity = 7;
    /// <summary>
    /// Marks a cell that has been broken and not yet refilled. Two empty cells compare equal in
    /// HasRepetition, so empties must be gone before trios are searched again; UpdateBoard keeps
    /// this by refilling on every pass before its loop test.
    /// </summary>
    private const short EmptyAreaNumber = -1;
    /// <summary>
    /// MewNumber, CelebiNumber and JirachiNumber are 7, 8 and 9: rare codes that count as a move on
    /// their own and break only their own cell.
    /// </summary>
    public const short MewNumber = CharactersQuantity;
    public const short CelebiNumber = MewNumber + 1;
    public const short JirachiNumber = CelebiNumber + 1;
    
    //1/300 = 0.0033333333333333
    public const double RareCharsProbability = 0.0033333333333333335;


    /// <summary>
    /// Explosion codes 10 to 14. InterpreteSpecialChar gives VoltorbNumber a radius-1 square,
    /// ElectrodeNumber a radius-2 square, and the other three their whole row and column.
    /// </summary>
    public const short VoltorbNumber = JirachiNumber + 1;
    public const short ElectrodeNumber = JirachiNumber + 2;
    public const short RegiceNumber = JirachiNumber + 3;
    public const short RegirockNumber = JirachiNumber + 4;
    public const short RegisteelNumber = JirachiNumber + 5;

    //1/64 = 0.015625
    public const double ExplosionCharsProbability = 0.015625;

    public const double CommonPieceProbability = 0.9810416666666667;

    /// <summary>
    /// Break totals per character. Keys start as the selected characters in the order given, and
    /// SelectedCharacters and GetNameByIndex use that key order to turn codes 0 to 6 into names.
    /// AccumulateChars adds special characters as new keys when they break.
    /// </summary>
    private readonly IDictionary<PokeName, int> _characterAndCounter;
    
    /// <summary>
    /// Current grid of piece codes; GenerateInitialBoard replaces it wholesale.
    /// </summary>
    private Matrix _board;

    /// <summary>
    /// How many times each cell has been broken. AddPointBreakCounters adds one per cell per
    /// cascade pass, and Reset starts a new matrix.
    /// </summary>
    private Math.Matrix<int> _breakCounters = new Math.Matrix<int>(Dimension, Dimension, 0);

    /// <summary>
    /// Builds a board from a given grid instead of a random one. The grid is taken as given: no
    /// trio removal or move check runs, and selected may have any length.
    /// </summary>
    public Board(Math.Matrix<short> premadeBoard, IList<PokeName> selected)
    {
        _timer = new Timer(_defaultSeconds);
        
        // Filled with EmptyAreaNumber and then overwritten cell by cell, so premadeBoard must
        // answer At for every position in the 8x8 range.
        _board = new Matrix(Dimension, Dimension, EmptyAreaNumber);
        Iterate((i, j) =>
        {
            _board.Set(i, j, premadeBoard.At(i, j));
        });
        
        _characterAndCounter = new Dictionary<PokeName, int>();
        foreach (PokeName name in selected)
        {
            // A duplicate name in selected makes Dictionary.Add throw ArgumentException.
            _characterAndCounter.Add(name, 0);
        }
    }

    public Board(IList<PokeName> selected)
    {
        // Exactly seven names are required, so that codes 0 to 6 each map to one selected
        // character.
        Assert.AreEqual(CharactersQuantity, selected.Count);

        _characterAndCounter = new Dictionary<PokeName, int>();
        foreach (var character in selected)
        {
            _characterAndCounter.Add(character, 0);
        }
        _timer = new Timer(_defaultSeconds);
        GenerateInitialBoard();
    }

    /// <summary>
    /// Runs when the garbage collector finalizes the board. Clearing _characterAndCounter also
    /// empties the dictionary that GetCharacterBreaksCounters handed to callers, because that
    /// method returns this same object.
    /// </summary>
    ~Board()
    {
        _timer = null;
        _characterAndCounter.Clear();
        _board = null;
        _breakCounters = null;
    }

    /// <summary>
    /// Renews the per-cell break counts and the grid. The per-character counters and the timer keep
    /// their current values.
    /// </summary>
    public void Reset()
    {
        _breakCounters = new Math.Matrix<int>(Dimension, Dimension, 0);
        
        GenerateInitialBoard();
    }

    public short PieceAt(int i, int j)
    {
        return _board.At(i, j);
    }

    public Timer Timer {
        get { return _timer; }
    }

    /// <summary>
    /// A snapshot list of the dictionary's keys at the time of the call. GetNameByIndex indexes it
    /// with codes 0 to 6, so it depends on the key order keeping the selected characters at indexes
    /// 0 to 6.
    /// </summary>
    public IList<PokeName> SelectedCharacters
    {
        get { return _characterAndCounter.Keys.ToList().AsReadOnly(); }
    }

    /// <summary>
    /// Scans row by row, left to right, and returns the first cell that qualifies. A cell qualifies
    /// if it holds a special piece, has an equal neighbour with a third match one swap away (XXY),
    /// or has an equal piece two cells away whose gap one swap can fill (XYX). Returns null when no
    /// cell qualifies, which GenerateInitialBoard uses to reject a grid.
    /// </summary>
    public Point GetPossibleMove()
    {
        for (int i = 0; i < Dimension; i++)
        {
            for (int j = 0; j < Dimension; j++)
            {
                if (IsSpecialCharacter(i, j) || hasXXYCase(i, j) || hasXYXCase(i, j))
                    return new Point(i, j);
            }
        }
        return null;
    }

    public bool HasPossibleMoves()
    {
        return GetPossibleMove() != null;
    }

    /// <summary>
    /// Indexing the dictionary throws KeyNotFoundException for a name that is neither selected nor
    /// a special character that has already broken.
    /// </summary>
    public int GetCharacterBreaks(PokeName name)
    {
        return _characterAndCounter[name];
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so callers see later updates, and any change they
    /// make alters the board's totals.
    /// </summary>
    public IDictionary<PokeName, int> GetCharacterBreaksCounters()
    {
        return _characterAndCounter;
    }

    /// <summary>
    /// Returns the live matrix, which stays current until Reset replaces it with a new one.
    /// </summary>
    public Math.Matrix<int> GetBreakCounters()
    {
        return _breakCounters;
    }

    /// <summary>
    /// Updates the positions and and returns a a descriptive map of
    /// the old/new positions of the elements, the elements that were moved from the top
    /// to fill the empty spaces, and a description of the elements that made movements.
    /// </summary>
    /// <param name="index1">Position of the first element</param>
    /// <param name="index2">Position of the second element</param>
    /// <returns>Returns a new Movement object, that describes exactly which elements were moved
    /// and how many elements were moved each step.</returns>
    /// <exception cref="ArgumentException"></exception>
    public PieceMovement MovePiece(Point index1, Point index2)
    {
        // Points carry the row in Y and the column in X, matching the (i, j) order of the overload
        // below.
        return MovePiece(index1.Y, index1.X, index2.Y, index2.X);
    }

    public PieceMovement MovePiece(int i, int j, int i2, int j2)
    {
        // The swap is done first so IsSpecialCharacter sees the pieces in their new places; a
        // special piece moved into either cell makes the move valid by itself. An
        // ImpossiblePositionException from the swap or the checks becomes an ArgumentException
        // naming the four indexes.
        Point specialpos1 = null, specialpos2 = null;
        try
        {
            ExchangeElements(i, j, i2, j2);
            if (IsSpecialCharacter(i, j))
            {
                specialpos1 = new Point(i, j);
            }
            if (IsSpecialCharacter(i2, j2))
            {
                specialpos2 = new Point(i2, j2);
            }
        }
        catch (ImpossiblePositionException)
        {
            throw new ArgumentException("Hey, where did you click?? " + i + " " + j + " " + i2 + " " + j2);
        }

        // HasAtLeastOneRepetition scans the whole grid, not just the two cells. Grids from
        // GenerateInitialBoard or a finished UpdateBoard hold no trio, so on those grids any trio
        // found now comes from this swap.
        if (HasAtLeastOneRepetition() || specialpos1 != null || specialpos2 != null)
        {
            return UpdateBoard(specialpos1, specialpos2);
        }

        // Exchanging again undoes the first swap and leaves the grid as it was; null tells the
        // caller the move was refused.
        ExchangeElements(i, j, i2, j2); //didn't make a valid move
        return null;
    }

    public override string ToString()
    {
        return _board.ToString();
    }

    /// <summary>
    /// Calls action with (row, column) for every cell, row by row; it is static because it only
    /// uses Dimension.
    /// </summary>
    public static void Iterate(Action<int, int> action)
    {
        for (int i = 0; i < Dimension; i++)
            for (int j = 0; j < Dimension; j++)
                action(i, j);
    }

    /// <summary>
    /// Redraws the whole grid until, after trio removal, at least one move exists. Any special
    /// piece counts as a move, so a grid holding one is accepted at once.
    /// </summary>
    private void GenerateInitialBoard()
    {
        _board = new Matrix(Dimension, Dimension, EmptyAreaNumber);
        do
        {
            MakeRandomBoardWithoutRules();
            RemoveRepetitions();
        } while (!HasPossibleMoves());
    }

    private void MakeRandomBoardWithoutRules()
    {
        Iterate((i, j) => _board.Set(i, j, JewelRandom.RandomCharacter()));
    }

    private bool HasTrio(int i, int j)
    {
        return GetTrios(i, j).Count != 0;
    }

    /// <summary>
    /// Checks the four lines of three cells that start at (i, j) and run up, down, left and right.
    /// A cell in the middle of a line is found from the line's ends, so scanning every cell covers
    /// every run. A run of four in columns 0 to 3 is found as 0-1-2 from column 0 and 3-2-1 from
    /// column 3, and the set holds all four.
    /// </summary>
    private HashSet<Point> GetTrios(int i, int j)
    {
        IList<Point> points = new List<Point>();
        if (HasRepetition(i, j, i - 1, j, i - 2, j))
            points.AddMany(Point.GetPoints(i, j, i - 1, j, i - 2, j));
        if (HasRepetition(i, j, i + 1, j, i + 2, j))
            points.AddMany(Point.GetPoints(i, j, i + 1, j, i + 2, j));
        if (HasRepetition(i, j, i, j - 1, i, j - 2))
            points.AddMany(Point.GetPoints(i, j, i, j - 1, i, j - 2));
        if (HasRepetition(i, j, i, j + 1, i, j + 2))
            points.AddMany(Point.GetPoints(i, j, i, j + 1, i, j + 2));
        // The HashSet drops points reported by more than one direction, using Point.Equals.
        return new HashSet<Point>(points);
    }


    /// <summary>
    /// Visits every cell without stopping at the first trio, since Iterate offers no early exit.
    /// </summary>
    private bool HasAtLeastOneRepetition()
    {
        bool ret = false;
        Iterate((i, j) =>
        {
            if (HasTrio(i, j))
                ret = true;
        });
        return ret;
    }

    /// <summary>
    /// Rerolls one cell of the first trio found until its code differs from the old one, then
    /// restarts the scan, because the new code may start another trio elsewhere. It ends only when
    /// a full scan finds no trio.
    /// </summary>
    private void RemoveRepetitions()
    {
        for (int i = 0; i < Dimension; i++)
        {
            for (int j = 0; j < Dimension; j++)
            {
                if (HasTrio(i, j))
                {
                    short oldValue = _board.At(i, j);
                    do
                    {
                        _board.Set(i, j, JewelRandom.RandomCharacter());
                    } while (_board.At(i, j) == oldValue);
                    //scroll is made from start again
                    i = -1;
                    j = -1;
                    // The break leaves the inner loop, and the outer loop's i++ turns -1 into 0,
                    // so the scan restarts at (0,0); the inner loop resets j itself.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Tries each of the four neighbours as the second X of a pair; IsPossibleMoveXXY rejects
    /// neighbours with a different code or that At refuses.
    /// </summary>
    private bool hasXXYCase(int i, int j)
    {
        return IsPossibleMoveXXY(i, j, i - 1, j) || IsPossibleMoveXXY(i, j, i + 1, j)
                                                 || IsPossibleMoveXXY(i, j, i, j - 1) || IsPossibleMoveXXY(i, j, i, j + 1);
    }

    /// <summary>
    /// Tries the cells two steps away in each direction as the matching far end of an X-gap-X
    /// pattern.
    /// </summary>
    private bool hasXYXCase(int i, int j)
    {
        return IsPossibleMoveXYX(i, j, i, j + 2) || IsPossibleMoveXYX(i, j, i, j - 2)
                                                 || IsPossibleMoveXYX(i, j, i + 2, j) || IsPossibleMoveXYX(i, j, i - 2, j);
    }


    /// <summary>
    /// The two cells must share a row or column, which the assert enforces. When they hold the same
    /// code, the direction check asks whether a third equal piece sits where one swap would extend
    /// the pair to three. ImpossiblePositionException from any lookup means no move.
    /// </summary>
    private bool IsPossibleMoveXXY(int i, int j, int i2, int j2)
    {
        Assert.IsTrue(i == i2 || j == j2);
        try
        {
            if (_board.At(i, j) != _board.At(i2, j2))
            {
                return false;
            }

            if (j == j2) //same j, changing i
            {
                return CheckVerticalPossibilitiesXXY(i, j, i2, j2);
            }
            if (i == i2) //same i, changing j
            {
                return CheckHorizontalPossibilitiesXXY(i, j, i2, j2);
            }
        }
        catch (ImpossiblePositionException)
        {
            return false;
        }
        return false;
    }

    /// <summary>
    /// Same approach as IsPossibleMoveXXY, but for cells exactly two apart. The question here is
    /// whether a piece beside the gap between them matches and can be swapped into that gap.
    /// </summary>
    private bool IsPossibleMoveXYX(int i, int j, int i2, int j2)
    {
        Assert.IsTrue(i == i2 || j == j2);
        Assert.IsTrue(Mathf.Abs(i2 - i) == 2 || Mathf.Abs(j2 - j) == 2);
        try
        {
            if (_board.At(i, j) != _board.At(i2, j2))
            {
                return false;
            }

            if (j == j2) //same j, changing i, i2 e i2 == 2;
            {
                return CheckVerticalPossibilitiesXYX(i, j, i2, j2);
            }
            if (i == i2) //same i, changing j, j2 == 2 || j2 == -2
            {
                return CheckHorizontalPossibilitiesXYX(i, j, i2, j2);
            }
        }
        catch (ImpossiblePositionException)
        {
            return false;
        }
        return false;
    }

    /// <summary>
    /// True for the rare codes 7 to 9 and the explosion codes 10 to 14.
    /// </summary>
    private bool IsSpecialCharacter(int i, int j)
    {
        return IsRareCharacter(new Point(i, j)) || IsExplosionCharacter(new Point(i, j));
    }

    private bool IsRareCharacter(Point characterPos)
    {
        short c = _board.At(characterPos.Y, characterPos.X);
        if (c == MewNumber || c == CelebiNumber || c == JirachiNumber)
        {
            return true;
        }
        return false;
    }

    private bool IsExplosionCharacter(Point characterPos)
    {
        short c = _board.At(characterPos.Y, characterPos.X);
        if (c == VoltorbNumber || c == ElectrodeNumber || c == RegiceNumber
            || c == RegirockNumber || c == RegisteelNumber)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same test on a PokeName rather than a grid cell; it is static, so it needs no board.
    /// </summary>
    public static bool IsRareCharacter(PokeName character)
    {
        if (character == PokeName.Mew || character == PokeName.Celebi ||
            character == PokeName.Jirachi)
            return true;

        return false;
    }

    public static bool IsExplosionCharacter(PokeName character)
    {
        if (character == PokeName.Voltorb || character == PokeName.Electrode ||
            character == PokeName.Regice || character == PokeName.Regirock ||
            character == PokeName.Registeel)
            return true;

        return false;
    }
    
    /// <summary>
    /// For i2 = i + 2 the gap is (i + 1, j), and a matching piece at (i + 1, j ± 1) can slide into
    /// it; for i2 = i - 2 the gap is (i - 1, j), with its side neighbours as candidates. Equal rows
    /// throw, because only vertical pairs belong here.
    /// </summary>
    private bool CheckVerticalPossibilitiesXYX(int i, int j, int i2, int j2)
    {
        //line below
        if (i < i2)
        {
            if (HasRepetition(i, j, i + 1, j + 1) || HasRepetition(i, j, i + 1, j - 1))
            {
                //vertical case
                return true;
            }
        }
        //line above
        else if (i > i2)
        {
            if (HasRepetition(i, j, i - 1, j - 1) || HasRepetition(i, j, i - 1, j + 1))
            {
                //vertical case
                return true;
            }
        }
        else
        {
            throw new ArgumentException("That's a vertical checker, and both i(y) are the same: " + i + " " + i2);
        }
        return false;
    }

    /// <summary>
    /// For j2 = j + 2 the gap is (i, j + 1), with candidates (i ± 1, j + 1); for j2 = j - 2 the gap
    /// is (i, j - 1), with candidates (i ± 1, j - 1).
    /// </summary>
    private bool CheckHorizontalPossibilitiesXYX(int i, int j, int i2, int j2)
    {
        //to the left
        if (j < j2)
        {
            if (HasRepetition(i, j, i - 1, j + 1) || HasRepetition(i, j, i + 1, j + 1))
            {
                //horizontal case
                return true;
            }
        }
        //to the right
        else if (j > j2)
        {
            if (HasRepetition(i, j, i + 1, j - 1) || HasRepetition(i, j, i - 1, j - 1))
            {
                //horizontal case
                return true;
            }
        }
        else
        {
            throw new ArgumentException("That's an horizontal checker, and both j(x) are the same: " + j + " " + j2);
        }
        return false;
    }

    /// <summary>
    /// With the pair at rows i and i + 1, a third piece can join at row i - 1 or row i + 2, coming
    /// from beside that cell (j ± 1) or from (i - 2, j) or (i + 3, j). Example: equal codes at
    /// (3,2), (4,2) and (2,3); swapping (2,3) with (2,2) makes rows 2 to 4 of column 2 a run. The i
    /// &gt; i2 branch mirrors this.
    /// </summary>
    private bool CheckVerticalPossibilitiesXXY(int i, int j, int i2, int j2)
    {
        //line below
        if (i < i2)
        {
            if (HasRepetition(i, j, i - 1, j + 1) || HasRepetition(i, j, i - 1, j - 1) ||
                //both left/right of element
                HasRepetition(i, j, i + 2, j + 1) || HasRepetition(i, j, i + 2, j - 1) ||
                //vertical cases
                HasRepetition(i, j, i - 2, j) || HasRepetition(i, j, i + 3, j))
            {
                return true;
            }
        }
        //line above
        else if (i > i2)
        {
            if (HasRepetition(i, j, i + 1, j - 1) || HasRepetition(i, j, i + 1, j + 1) ||
                //both left/right of element
                HasRepetition(i, j, i - 2, j - 1) || HasRepetition(i, j, i - 2, j + 1) ||
                //vertical cases
                HasRepetition(i, j, i + 2, j) || HasRepetition(i, j, i - 3, j))
            {
                return true;
            }
        }
        else
        {
            throw new ArgumentException("That's a vertical checker, and both i(y) are the same: " + i + " " + i2);
        }
        return false;
    }

    /// <summary>
    /// With the pair at columns j and j + 1, the ends to extend are (i, j - 1) and (i, j + 2).
    /// Candidates are the cells above and below each end, plus (i, j - 2) and (i, j + 3) further
    /// along the row. The j &gt; j2 branch mirrors this for the pair at columns j - 1 and j.
    /// </summary>
    private bool CheckHorizontalPossibilitiesXXY(int i, int j, int i2, int j2)
    {
        //to the left
        if (j < j2)
        {
            if (HasRepetition(i, j, i - 1, j - 1) || HasRepetition(i, j, i + 1, j - 1) ||
                //both up/below of element
                HasRepetition(i, j, i, j - 2) || HasRepetition(i, j, i, j + 3) ||
                //horizontal cases
                HasRepetition(i, j, i - 1, j + 2) || HasRepetition(i, j, i + 1, j + 2))
            {
                return true;
            }
        }
        //to the right
        else if (j > j2)
        {
            if (HasRepetition(i, j, i + 1, j + 1) || HasRepetition(i, j, i - 1, j + 1) ||
                //both up/below of element
                HasRepetition(i, j, i, j + 2) || HasRepetition(i, j, i, j - 3) ||
                //horizontal cases
                HasRepetition(i, j, i + 1, j - 2) || HasRepetition(i, j, i - 1, j - 2))
            {
                return true;
            }
        }
        else
        {
            throw new ArgumentException("That's an horizontal checker, and both j(x) are the same: " + j + " " + j2);
        }
        return false;
    }

    /// <summary>
    /// Compares (i, j) with one other cell, or with two when both i2 and j2 are given; a lone i2 or
    /// j2 is ignored. Any lookup that throws ImpossiblePositionException makes the result false,
    /// and empty cells compare equal like any other code.
    /// </summary>
    private bool HasRepetition(int i, int j, int i1, int j1, int? i2 = null, int? j2 = null)
    {
        try
        {
            if (i2 != null && j2 != null)
            {
                return _board.At(i, j) == _board.At(i1, j1) && _board.At(i, j) == _board
                    .At(i2.Value, j2.Value);
            }
            return _board.At(i, j) == _board.At(i1, j1);
        }
        catch (ImpossiblePositionException)
        {
            return false;
        }
    }

    private void ExchangeElements(int i, int j, int i2, int j2)
    {
        _board.ExchangeElements(i, j, i2, j2);
    }

    /// <summary>
    /// Each pass breaks every current trio plus, on the first pass only, the special pieces' areas.
    /// It then moves the remaining pieces into the gaps and fills the empty cells with new random
    /// codes. New pieces can form new trios, so passes repeat until none is left; PieceMovement
    /// gets one entry of each kind per pass.
    /// </summary>
    private PieceMovement UpdateBoard(Point specialChar1, Point specialChar2)
    {
        // MovePiece checks the same condition before calling, so there is always something to
        // break on the first pass.
        Assert.True(HasAtLeastOneRepetition() || specialChar1 != null || specialChar2 != null);
        
        PieceMovement move = new PieceMovement();
        
        do
        {
            //remove trio and subsequent pieces
            move.AddPieceBreaks(SetRepetitionPointsAsEmpty(specialChar1, specialChar2));

            //from (indexes) to (indexes)
            move.AddLocationChanges(MakeEmptySpacesRise());

            //from (indexes) to (value of the new element)
            move.AddEmptyPoints(FillEmptySpaces());

            // Cleared so the special areas break only once; later passes break only trios that the
            // refill creates.
            specialChar2 = null;
            specialChar1 = null;
        } while (HasAtLeastOneRepetition());
        
        
        
        // Counters are updated once, after the whole cascade, from the breaks of every pass.
        AccumulateChars(move);

        return move;
    }

    /// <summary>
    /// Adds, for each pass and each character, the number of cells broken. Names not yet in the
    /// dictionary, such as special characters, are added with that count.
    /// </summary>
    private void AccumulateChars(PieceMovement move)
    {
        foreach (var elements in move.PieceBreaks)
        {
            foreach (PokeName character in elements.Keys)
            {
                if (_characterAndCounter.ContainsKey(character))
                {
                    _characterAndCounter[character] += elements.Get(character).Count;
                }
                else
                {
                    _characterAndCounter.Add(character, elements.Get(character).Count);
                }
            }
        }
    }

    /// <summary>
    /// Collects the cells to break as one set, so a cell covered by both a trio and an explosion is
    /// broken and counted once. Order matters: CountChars reads each cell's code through
    /// GetNameByIndex, so it must run before cells become EmptyAreaNumber, because -1 would fail as
    /// an index into SelectedCharacters.
    /// </summary>
    private HashSetMultimap<PokeName, Point> SetRepetitionPointsAsEmpty(Point special1, Point special2)
    {
        HashSet<Point> trios = new HashSet<Point>();
        if (special1 != null)
            trios.AddMany(InterpreteSpecialChar(special1));
        if (special2 != null)
            trios.AddMany(InterpreteSpecialChar(special2));

        //search all trios
        for (int i = 0; i < Dimension; i++)
        {
            for (int j = 0; j < Dimension; j++)
            {
                trios.AddMany(GetTrios(i, j));
            }
        }
        //count breaks
        AddPointBreakCounters(trios);

        //count and assign to characters
        var result = CountChars(trios);

        //set broken points as empty
        foreach (Point point in trios)
        {
            _board.Set(point.Y, point.X, EmptyAreaNumber);
        }

        return result;
    }

    /// <summary>
    /// Adds one to each broken cell's counter; a cell broken in several passes of one cascade is
    /// counted once per pass.
    /// </summary>
    private void AddPointBreakCounters(HashSet<Point> brokenPoints)
    {
        foreach (var point in brokenPoints)
        {
            int value = _breakCounters.At(point.Y, point.X);
            _breakCounters.Set(point.Y, point.X, value + 1);
        }
    }

    /// <summary>
    /// Groups the broken points by the character currently on each, so this must run while the
    /// codes are still on the grid.
    /// </summary>
    private HashSetMultimap<PokeName, Point> CountChars(HashSet<Point> points)
    {
        HashSetMultimap<PokeName, Point> characterToPositionMultimap = new HashSetMultimap<PokeName, Point>();
        foreach (Point point in points)
        {
            PokeName character = GetNameByIndex(point.Y, point.X);
            characterToPositionMultimap.Put(character, point);
        }
        return characterToPositionMultimap;
    }

    /// <summary>
    /// Codes below CharactersQuantity index SelectedCharacters; for example, code 3 gives the
    /// fourth key. Higher codes go to GetSpecialCharacterName; for example, 11 gives Electrode.
    /// </summary>
    private PokeName GetNameByIndex(int i, int j)
    {
        short charInt = _board.At(i, j); 
        PokeName name;
        if (charInt < CharactersQuantity)
        {
            name = SelectedCharacters[charInt];
        }
        else
        {
            name = GetSpecialCharacterName(charInt);
        }
        return name;
    }

    /// <summary>
    /// Maps the eight special codes 7 to 14 to their names; any other code ends in an
    /// AssertionException.
    /// </summary>
    private PokeName GetSpecialCharacterName(short charIndex)
    {
        if (charIndex == VoltorbNumber)
            return PokeName.Voltorb;
        if (charIndex == ElectrodeNumber)
            return PokeName.Electrode;
        if (charIndex == RegirockNumber)
            return PokeName.Regirock;
        if (charIndex == RegiceNumber)
            return PokeName.Regice;
        if (charIndex == RegisteelNumber)
            return PokeName.Registeel;
        if (charIndex == MewNumber)
            return PokeName.Mew;
        if (charIndex == CelebiNumber)
            return PokeName.Celebi;
        if (charIndex == JirachiNumber)
            return PokeName.Jirachi;

        throw new AssertionException("Probably a new unmapped special character: " + charIndex);
    }

    /// <summary>
    /// Returns the cells a special piece breaks, always including its own cell. A rare code adds
    /// nothing more. VoltorbNumber adds a 3x3 square and ElectrodeNumber a 5x5 square around it;
    /// the other explosion codes add its full row and column.
    /// </summary>
    private HashSet<Point> InterpreteSpecialChar(Point specialCharPosition)
    {
        Assert.IsTrue(IsSpecialCharacter(specialCharPosition.Y, specialCharPosition.X));
        HashSet<Point> result = new HashSet<Point>();
        result.Add(specialCharPosition);

        if (IsExplosionCharacter(specialCharPosition))
        {
            short character = _board.At(specialCharPosition.Y, specialCharPosition.X);
            if (character == VoltorbNumber)
            {
                result.AddMany(GetPointsAround(specialCharPosition, 1));
            }
            else if (character == ElectrodeNumber)
            {
                result.AddMany(GetPointsAround(specialCharPosition, 2));
            }
            else
            {
                result.AddMany(GetCrossPoints(specialCharPosition));
            }
        }

        return result;
    }

    /// <summary>
    /// Collects the square of side 2 * neighRadius + 1 centred on pos, keeping only positions that
    /// At accepts without ImpossiblePositionException; the At call serves only as that test.
    /// </summary>
    private HashSet<Point> GetPointsAround(Point pos, int neighRadius)
    {
        HashSet<Point> result = new HashSet<Point>();
        for (int i = pos.Y - neighRadius; i <= pos.Y + neighRadius; i++)
        {
            for (int j = pos.X - neighRadius; j <= pos.X + neighRadius; j++)
            {
                try
                {
                    _board.At(i,j);
                    result.Add(new Point(i, j));
                }
                catch (ImpossiblePositionException)
                {
                    continue;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Collects every position on pos's row or column that At accepts; positions it rejects with
    /// ImpossiblePositionException are skipped.
    /// </summary>
    private HashSet<Point> GetCrossPoints(Point pos)
    {
        HashSet<Point> result = new HashSet<Point>();
        for (int i = 0; i <= Dimension; i++)
        {
            for (int j = 0; j <= Dimension; j++)
            {
                try
                {
                    if (i == pos.Y || j == pos.X)
                    {
                        _board.At(i, j);
                        result.Add(new Point(i, j));
                    }
                }
                catch (ImpossiblePositionException)
                {
                    continue;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// For each column, moves pieces toward higher row indexes into the empty cells below them
    /// until the empties fill rows 0 up to their count. Returns each moved piece's from and to
    /// points. Example: with rows 6 and 7 empty, row 5 moves to 7, row 4 to 6, and so on until row
    /// 0 moves to 2.
    /// </summary>
    private IDictionary<Point, Point> MakeEmptySpacesRise()
    {
        IDictionary<Point, Point> locationChange = new Dictionary<Point, Point>();
        for (int j = 0; j < Dimension; j++)
        {
            // Counted first so the scan can stop once the top futureEmptyQ rows are empty, and so
            // the assert after the loop can check the result.
            int futureEmptyQ = 0;
            for (int i = 0; i < Dimension; i++)
            {
                if (_board.At(i, j) == EmptyAreaNumber)
                    futureEmptyQ++;
            }
            int? emptyPlaceIndex = null;
            for (int i = Dimension - 1; i >= 0; i--)
            {
                if (futureEmptyQ == 0 || FirstElementsAreEmpty(j, futureEmptyQ))
                    break;
                
                // Remembers the lowest empty cell found so far in the upward scan.
                if (emptyPlaceIndex == null && _board.At(i, j) == EmptyAreaNumber)
                {
                    emptyPlaceIndex = i;
                }
                else if (emptyPlaceIndex != null && _board.At(i, j) != EmptyAreaNumber)
                {
                    locationChange.Add(new Point(i, j), new Point(emptyPlaceIndex.Value, j));
                    ExchangeElements(i, j, emptyPlaceIndex.Value, j);
                    // The loop's i-- then resumes at the row just above the cell just filled, so
                    // every empty cell between it and the piece's old row is found again as the
                    // next target.
                    i = emptyPlaceIndex.Value;
                    emptyPlaceIndex = null;
                }
            }
            Assert.True(this.FirstElementsAreEmpty(j, futureEmptyQ));
        }

        return locationChange;
    }

    /// <summary>
    /// True when rows 0 to quantity - 1 of column j are all empty; with quantity 0 it returns true
    /// at once.
    /// </summary>
    private bool FirstElementsAreEmpty(int j, int quantity)
    {
        for (int i = 0; i < quantity; i++)
        {
            if (_board.At(i, j) != EmptyAreaNumber)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Gives every empty cell a random code and returns each filled point with its new code; the 0
    /// stored first is overwritten. With tries and lastTry both 0, tries++ != lastTry is false
    /// after the first pass, so codes are drawn once whether or not HasPossibleMoves holds. A
    /// larger lastTry would allow that many redraws while no move exists.
    /// </summary>
    private IDictionary<Point, short> FillEmptySpaces()
    {
        IDictionary<Point, short> emptyPoints = new Dictionary<Point, short>();
        for (int i = 0; i < Dimension; i++)
        {
            for (int j = 0; j < Dimension; j++)
            {
                if (_board.At(i, j) == EmptyAreaNumber)
                {
                    emptyPoints.Add(new Point(i, j), 0);
                }
            }
        }

        int tries = 0, lastTry = 0;
        do
        {

            // Enumerates a copy of the keys, so that writing emptyPoints[emptyPoint] does not
            // touch the collection being enumerated.
            HashSet<Point> emptyPointsCopy =
                new HashSet<Point>(emptyPoints.Keys);
            
            foreach (Point emptyPoint in emptyPointsCopy)
            {
                short newValue = JewelRandom.RandomCharacter();
                _board.Set(emptyPoint.Y, emptyPoint.X, newValue);
                
                emptyPoints[emptyPoint] = newValue;
            }
            if (HasPossibleMoves())
                break;
        } while (tries++ != lastTry);

        return emptyPoints;
    }
}
