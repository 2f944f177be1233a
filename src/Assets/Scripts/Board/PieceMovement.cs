/*
 * Records one board movement as three parallel lists that share an index per step: breaks keyed by
 * piece name, point-to-point moves, and emptied points mapped to short values. Callers are
 * expected to add one entry to each list for every step. Every read first asserts that the three
 * lists are the same length.
 */
using System.Collections.Generic;
using NUnit.Framework;

public class PieceMovement {
    private List<HashSetMultimap<PokeName, Board.Point>> _pieceBreaks;
    private List<IDictionary<Board.Point, Board.Point>> _locationChanges;
    private List<IDictionary<Board.Point, short>> _emptyPoints;

    public PieceMovement() {
        _pieceBreaks = new List<HashSetMultimap<PokeName, Board.Point>>();
        _locationChanges = new List<IDictionary<Board.Point, Board.Point>>();
        _emptyPoints = new List<IDictionary<Board.Point, short>>();
    }

    /// <summary>
    /// Clears the lists when the object is finalized; the dictionaries they held are not cleared
    /// themselves.
    /// </summary>
    ~PieceMovement() {
        _pieceBreaks.Clear();
        _locationChanges.Clear();
        _emptyPoints.Clear();
    }

    public void AddPieceBreaks(HashSetMultimap<PokeName, Board.Point> pieceBreaks) {
        _pieceBreaks.Add(pieceBreaks);
    }

    public void AddLocationChanges(IDictionary<Board.Point, Board.Point> locationChanges) {
        _locationChanges.Add(locationChanges);
    }

    public void AddEmptyPoints(IDictionary<Board.Point, short> emptyPoints) {
        _emptyPoints.Add(emptyPoints);
    }

    /// <summary>
    /// Each read returns a read-only wrapper over the live list, so entries added later show up
    /// through a wrapper already handed out.
    /// </summary>
    public IList<HashSetMultimap<PokeName, Board.Point>> PieceBreaks {
        get {
            AssertMovement();
            return _pieceBreaks.AsReadOnly();
        }
    }

    public IList<IDictionary<Board.Point, Board.Point>> LocationChanges {
        get {
            AssertMovement();
            return _locationChanges.AsReadOnly();
        }
    }

    public IList<IDictionary<Board.Point, short>> EmptyPoints {
        get {
            AssertMovement();
            return _emptyPoints.AsReadOnly();
        }
    }

    /// <summary>
    /// A movement with more than one step counts as a combo; for example, two entries in each list
    /// give Indexes() 2 and so true, while one entry gives false.
    /// </summary>
    public bool IsCombo() {
        return Indexes() > 1;
    }

    /// <summary>
    /// The step count is taken from _emptyPoints alone, which holds only because AssertMovement has
    /// just checked that all three lengths match.
    /// </summary>
    public int Indexes() {
        AssertMovement();
        return _emptyPoints.Count;
    }

    /// <summary>
    /// NUnit fails here if a caller fed one list without the others; for example, calling
    /// AddPieceBreaks twice but the other adders once throws on the next read.
    /// </summary>
    private void AssertMovement() {
        Assert.AreEqual(_locationChanges.Count, _pieceBreaks.Count);
        Assert.AreEqual(_emptyPoints.Count, _locationChanges.Count);
    }
}
