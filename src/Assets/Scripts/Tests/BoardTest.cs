/*
 * Drives Board through scripted swaps on fixed 8x8 layouts and checks the PieceMovement each swap
 * returns, turn by turn. Init runs before every test, reseeding JewelRandom and rebuilding all
 * four layouts, so a test that edits fourth or reseeds leaves nothing behind for the next one.
 * Each move test builds a Board from a layout plus selectedCharacters, calls MovePiece once, and
 * hands the result to the three private assert helpers. Those helpers read the per-turn lists
 * PieceBreaks, LocationChanges and EmptyPoints by turn index. RandomPieces skips the board and
 * samples JewelRandom directly to check the spread of piece ids.
 */
#region
using System.Collections.Generic;
using System.Linq;
using Math;
using NUnit.Framework;

#endregion

namespace Test {

    public class BoardTest {
        /// <summary>
        /// The seven names passed to every Board built here. Rebuilt in Init before each test.
        /// </summary>
        private IList<PokeName> selectedCharacters;
        /// <summary>
        /// Layouts filled cell by cell in Init. The MoveCase tests share first, ComboCase1 uses
        /// second, and ComboCase2 uses third. The rare, clearing and explosion tests use fourth and
        /// overwrite a few of its cells before building a board.
        /// </summary>
        Matrix<short> first, second, third, fourth;
        
        [Test]
        public void MoveCase1() {
            // Uses Init's seed. Swapping (2,0) with (3,0) is expected to give one turn with no
            // location changes and a single broken kind of three pieces. After the move, the
            // board's running break count for Beedrill must read 3.
            var board = new Board(first, selectedCharacters);

            PieceMovement pieceMovement = board.MovePiece(2, 0, 3, 0);

            AssertMoveTurns(pieceMovement, 1);
            AssertMove(pieceMovement, 0, 0, 1);
            AssertPieceQuantity(pieceMovement, 0, 0, 3);
            Assert.AreEqual(3, board.GetCharacterBreaks(PokeName.Beedrill));
        }
        
        [Test]
        public void MoveCase2() {
            var board = new Board(first, selectedCharacters);

            PieceMovement pieceMovement = board.MovePiece(6, 0, 6, 1);

            AssertMoveTurns(pieceMovement, 1);
            AssertMove(pieceMovement, 0, 5, 1);
            AssertPieceQuantity(pieceMovement, 0, 0, 3);

            // Takes the first key of turn 0's location map by enumeration order. The expected
            // count for that turn is five entries, so which one comes first depends on the
            // dictionary's ordering.
            IDictionary<Board.Point, Board.Point> locationChanges = pieceMovement.LocationChanges[0];
            Board.Point keyItem = locationChanges.Keys.ToList()[0];

            // The chosen entry must carry a piece from Y=4 to Y=7 within column X=0, a drop of
            // three rows.
            Assert.AreEqual(keyItem.Y, 4);
            Assert.AreEqual(keyItem.X, 0);
            Assert.AreEqual(locationChanges[keyItem].Y, 7);
            Assert.AreEqual(locationChanges[keyItem].X, 0);
        }
        
        [Test]
        public void MoveCase3() {
            var board = new Board(first, selectedCharacters);

            // Here the swap is along the second coordinate, and the expected shape matches
            // MoveCase1: one turn, nothing relocated, and one kind of three broken.
            PieceMovement pieceMovement = board.MovePiece(0, 3, 0, 4);

            AssertMoveTurns(pieceMovement, 1);
            AssertMove(pieceMovement, 0, 0, 1);
            AssertPieceQuantity(pieceMovement, 0, 0, 3);
        }
        
        [Test]
        public void MoveCase4() {
            var board = new Board(first, selectedCharacters);

            // Expected: one kind of four broken, with four location changes.
            PieceMovement pieceMovement = board.MovePiece(1, 3, 2, 3);

            AssertMoveTurns(pieceMovement, 1);
            AssertMove(pieceMovement, 0, 4, 1);
            AssertPieceQuantity(pieceMovement, 0, 0, 4);
        }
        
        [Test]
        public void MoveCase5() {
            var board = new Board(first, selectedCharacters);

            // One trio broken, but 21 location changes in that single turn.
            PieceMovement pieceMovement = board.MovePiece(6, 5, 7, 5);

            AssertMoveTurns(pieceMovement, 1);
            AssertMove(pieceMovement, 0, 21, 1);
            AssertPieceQuantity(pieceMovement, 0, 0, 3);
        }

        [Test]
        public void MoveCase6() {
            // Reseeds to 1 before building the board, overriding Init's seed. After that, any
            // values the board draws from JewelRandom repeat on every run.
            JewelRandom.ChangeSeed(1);
            var board = new Board(first, selectedCharacters);

            // Expected: two kinds broken at once, three pieces each, in one turn with two location
            // changes.
            PieceMovement pieceMovement = board.MovePiece(4, 2, 5, 2);

            AssertMoveTurns(pieceMovement, 1);
            AssertMove(pieceMovement, 0, 2, 2);
            AssertPieceQuantity(pieceMovement, 0, 0, 3);
            AssertPieceQuantity(pieceMovement, 0, 1, 3);
        }
        
        [Test]
        public void MoveCase7() {
            var board = new Board(first, selectedCharacters);

            // A single kind of six pieces is broken in one turn, with ten location changes.
            PieceMovement pieceMovement = board.MovePiece(4, 5, 4, 6);

            AssertMoveTurns(pieceMovement, 1);
            AssertMove(pieceMovement, 0, 10, 1);
            AssertPieceQuantity(pieceMovement, 0, 0, 6);
        }
        
        [Test]
        public void MoveCase8() {
            var board = new Board(first, selectedCharacters);

            // Five pieces of one kind broken, yet only one location change.
            PieceMovement pieceMovement = board.MovePiece(3, 6, 3, 7);

            AssertMoveTurns(pieceMovement, 1);
            AssertMove(pieceMovement, 0, 1, 1);
            AssertPieceQuantity(pieceMovement, 0, 0, 5);
        }

        [Test]
        public void MoveOffTheBoard() {
            var board = new Board(first, selectedCharacters);

            // The target (7,8) lies outside the 8x8 grid, whose indices run 0 to 7. MovePiece must
            // throw ArgumentException instead of returning a movement.
            Assert.Throws<System.ArgumentException>(() => board.MovePiece(7, 7, 7, 8));
        }

        [Test]
        public void ComboCase1() {
            // The seed fixes the cascade to exactly three turns. Turn 0 breaks two kinds of three
            // with two location changes. Turn 1 breaks one trio with 21 changes, and turn 2 breaks
            // two trios with 12 changes.
            JewelRandom.ChangeSeed(1243456);
            var board = new Board(second, selectedCharacters);

            PieceMovement pieceMovement = board.MovePiece(4, 2, 5, 2);

            AssertMoveTurns(pieceMovement, 3);
            AssertMove(pieceMovement, 0, 2, 2);
            AssertPieceQuantity(pieceMovement, 0, 0, 3);
            AssertPieceQuantity(pieceMovement, 0, 1, 3);
            AssertMove(pieceMovement, 1, 21, 1);
            AssertPieceQuantity(pieceMovement, 1, 0, 3);
            AssertMove(pieceMovement, 2, 12, 2);
            AssertPieceQuantity(pieceMovement, 2, 0, 3);
            AssertPieceQuantity(pieceMovement, 2, 1, 3);
        }

        [Test]
        public void ComboCase2() {
            // With this seed the swap cascades into two turns. Turn 0 breaks two kinds of seven
            // each with 13 changes. Turn 1 breaks four kinds of 6, 4, 3 and 3 pieces with 19
            // changes.
            JewelRandom.ChangeSeed(3450);
            var board = new Board(third, selectedCharacters);

            PieceMovement pieceMovement = board.MovePiece(4, 4, 3, 4);

            AssertMoveTurns(pieceMovement, 2);
            AssertMove(pieceMovement, 0, 13, 2);
            AssertPieceQuantity(pieceMovement, 0, 0, 7);
            AssertPieceQuantity(pieceMovement, 0, 1, 7);
            AssertMove(pieceMovement, 1, 19, 4);
            AssertPieceQuantity(pieceMovement, 1, 0, 6);
            AssertPieceQuantity(pieceMovement, 1, 1, 4);
            AssertPieceQuantity(pieceMovement, 1, 2, 3);
            AssertPieceQuantity(pieceMovement, 1, 3, 3);
        }

        [Test]
        public void RareCharacters() {
            JewelRandom.ChangeSeed(700);
            // Cell values for the three rare names. Each pass writes its value into cell (3,4), so
            // the only difference from the Init layout is that cell, whichever value was written
            // last.
            IDictionary<PokeName, short> rareCharacters = new Dictionary<PokeName, short> {
                {PokeName.Jirachi, 9},
                {PokeName.Celebi, 8},
                {PokeName.Mew, 7}
            };

            // The loop never reseeds. Passes after the first run with whatever random state the
            // earlier passes left behind.
            foreach (PokeName character in rareCharacters.Keys) {
                //4th boardTest is still the default for all tests
                fourth.Set(3, 4, rareCharacters[character]);

                var board = new Board(fourth, selectedCharacters);

                // With the rare value placed, the board must report a move, and GetPossibleMove
                // must return (3,4), the cell holding that value.
                Assert.IsTrue(board.HasPossibleMoves());
                Assert.AreEqual(new Board.Point(3, 4), board.GetPossibleMove());

                // Swapping (4,4) with the rare piece must break exactly one piece under one key,
                // moving four others.
                PieceMovement pieceMovement = board.MovePiece(4, 4, 3, 4);

                AssertMoveTurns(pieceMovement, 1);
                AssertMove(pieceMovement, 0, 4, 1);
                AssertPieceQuantity(pieceMovement, 0, 0, 1);
            }
        }

        [Test]
        public void RareCharacterAndTrio() {
            JewelRandom.ChangeSeed(1);

            // Writes Mew's value (7) at (2,4) and Celebi's value (8) at (4,4), using the mapping
            // from RareCharacters. The move below then puts the value 3 that fourth holds at (3,4)
            // onto (4,4).
            fourth.Set(2, 4, 7);
            fourth.Set(4, 4, 8);

            var board = new Board(fourth, selectedCharacters);

            PieceMovement pieceMovement = board.MovePiece(3, 4, 4, 4);

            AssertMoveTurns(pieceMovement, 1);
            // One turn, eleven location changes, and two kinds: the first broken singly, the
            // second as a trio.
            AssertMove(pieceMovement, 0, 11, 2);
            AssertPieceQuantity(pieceMovement, 0, 0, 1);
            AssertPieceQuantity(pieceMovement, 0, 1, 3);
        }

        [Test]
        public void RareCharacterAndTrioCombo() {
            JewelRandom.ChangeSeed(1);

            // Same cells as the previous test, but (2,4) now holds 3 and (3,4) holds Mew's value.
            fourth.Set(2, 4, 3);
            fourth.Set(3, 4, 7);
            fourth.Set(4, 4, 8);

            var board = new Board(fourth, selectedCharacters);

            PieceMovement pieceMovement = board.MovePiece(3, 4, 4, 4);

            // The first turn breaks two kinds of one piece each with three location changes. A
            // second turn follows, breaking a trio with twelve changes.
            AssertMoveTurns(pieceMovement, 2);
            AssertMove(pieceMovement, 0, 3, 2);
            AssertPieceQuantity(pieceMovement, 0, 0, 1);
            AssertPieceQuantity(pieceMovement, 0, 1, 1);
            AssertMove(pieceMovement, 1, 12, 1);
            AssertPieceQuantity(pieceMovement, 1, 0, 3);
        }

        [Test]
        public void ClearingCharacters() {
            // Cell values for the three clearing names. Each pass writes one into (4,4) of the
            // same fourth matrix.
            IDictionary<PokeName, short> clearingCharacters = new Dictionary<PokeName, short> {
                {PokeName.Regirock, 13},
                {PokeName.Registeel, 14},
                {PokeName.Regice, 12}
            };

            foreach (PokeName character in clearingCharacters.Keys) {
                //4th boardTest is still the default for all tests
                fourth.Set(4, 4, clearingCharacters[character]);

                var board = new Board(fourth, selectedCharacters);

                PieceMovement pieceMovement = board.MovePiece(3, 4, 4, 4);

                // Each pass expects 21 location changes and eight break keys. Eight is more than
                // the seven selectedCharacters, so a turn's keys can include a name outside that
                // list.
                AssertMove(pieceMovement, 0, 21, 8);
            }
        }

        [Test]
        public void Explosion1() {
            JewelRandom.ChangeSeed(1);

            //Voltorb superior explosion when falling
            fourth.Set(0, 1, 10);

            var board = new Board(fourth, selectedCharacters);

            HashSetMultimap<PokeName, Board.Point> pieceBreaks = board.MovePiece(0, 1, 0, 0).PieceBreaks[0];
            // GetBreakCounters returns a per-cell count for the board. Along the diagonal, the
            // blast must reach (1,1) but not (2,2), a reach of one cell. The Voltorb itself is
            // recorded once, at (0,0).
            Matrix<int> pieceBreakCounters = board.GetBreakCounters();

            Assert.AreEqual(1, pieceBreakCounters.At(0, 0));
            Assert.AreEqual(1, pieceBreakCounters.At(1, 1));
            Assert.AreEqual(0, pieceBreakCounters.At(2, 2));
            Assert.AreEqual(1, pieceBreaks.Get(PokeName.Voltorb).Count);
            Assert.AreEqual(new Board.Point(0, 0), pieceBreaks.Get(PokeName.Voltorb).ElementAt(0));

            //Two mega explosions chained
            fourth.Set(3, 4, 10);
            fourth.Set(3, 5, 10);

            board = new Board(fourth, selectedCharacters);

            PieceMovement pieceMovement = board.MovePiece(3, 4, 3, 5);
            
            pieceBreaks = pieceMovement.PieceBreaks[0];

            // Swapping the pair sets both off in turn 0, and twelve cells must end up empty. The
            // expected order of the two break points relies on the HashSet's enumeration order.
            Assert.AreEqual(12, pieceMovement.EmptyPoints[0].Count);
            Assert.AreEqual(2, pieceBreaks.Get(PokeName.Voltorb).Count);
            Assert.AreEqual(new Board.Point(3, 4), pieceBreaks.Get(PokeName.Voltorb).ElementAt(0));
            Assert.AreEqual(new Board.Point(3, 5), pieceBreaks.Get(PokeName.Voltorb).ElementAt(1));
        }

        [Test]
        public void Explosion2() {
            JewelRandom.ChangeSeed(1);

            //Electrode superior explosion when falling
            fourth.Set(0, 1, 11);

            var board = new Board(fourth, selectedCharacters);

            HashSetMultimap<PokeName, Board.Point> pieceBreaks = board.MovePiece(0, 1, 0, 0).PieceBreaks[0];
            // Unlike Voltorb, the blast must reach (2,2) and stop before (3,3), a reach of two
            // cells along the diagonal.
            Matrix<int> pieceBreakCounters = board.GetBreakCounters();

            Assert.AreEqual(1, pieceBreakCounters.At(0, 0));
            Assert.AreEqual(1, pieceBreakCounters.At(1, 1));
            Assert.AreEqual(1, pieceBreakCounters.At(2, 2));
            Assert.AreEqual(0, pieceBreakCounters.At(3, 3));
            Assert.AreEqual(1, pieceBreaks.Get(PokeName.Electrode).Count);
            Assert.AreEqual(new Board.Point(0, 0), pieceBreaks.Get(PokeName.Electrode).ElementAt(0));

            //Two bonus explosions chained
            fourth.Set(3, 3, 11);
            fourth.Set(3, 4, 11);

            board = new Board(fourth, selectedCharacters);

            PieceMovement pieceMovement = board.MovePiece(3, 3, 3, 4);
            
            pieceBreaks = pieceMovement.PieceBreaks[0];

            // The chained pair must empty 30 cells in the first turn, against 12 for the two
            // Voltorbs in Explosion1.
            Assert.AreEqual(30, pieceMovement.EmptyPoints[0].Count);
            Assert.AreEqual(2, pieceBreaks.Get(PokeName.Electrode).Count);
            Assert.AreEqual(new Board.Point(3, 3), pieceBreaks.Get(PokeName.Electrode).ElementAt(0));
            Assert.AreEqual(new Board.Point(3, 4), pieceBreaks.Get(PokeName.Electrode).ElementAt(1));
        }

        [Test]
        public void RandomPieces() {
            //Simulate 100000 random pieces

            var simulations = 100000d;
            // Adds a zeroed counter for every id from 0 to 14. If RandomCharacter returned any id
            // outside that range, the increment below would throw KeyNotFoundException.
            var pieceHits = new Dictionary<short, int>();

            for (short characterId = 0; characterId <= 14; characterId += 1) {
                pieceHits.Add(characterId, 0);
            }

            // Uses Init's seed. simulations is a double, so the share computed below is a
            // floating-point division, not an integer one.
            for (int iteration = 0; iteration < simulations; iteration += 1) {
                pieceHits[JewelRandom.RandomCharacter()] += 1;
            }

            //14.014880952380953% chance
            for (short characterId = 0; characterId <= 6; characterId += 1) {
                // The expected shares cover every id: 7×0.1401488… + 3×0.0011111… = 0.984375, and
                // adding 5×0.003125 = 0.015625 gives 1. At 100000 draws, each of ids 0 to 6 should
                // land near 14015 hits, checked within ±1000.
                Assert.AreEqual(0.14014880952380954, pieceHits[characterId] / simulations, 0.01);
            }

            //0.11111111111111113% chance
            for (short characterId = 7; characterId <= 9; characterId += 1) {
                // A tolerance of 0.0005 allows ±50 hits around an expected count of about 111.
                Assert.AreEqual(0.0011111111111111111, pieceHits[characterId] / simulations, 0.0005);
            }

            //0.3125% chance
            for (short characterId = 10; characterId <= 14; characterId += 1) {
                // A tolerance of 0.001 allows ±100 hits around an expected count of 312.5.
                Assert.AreEqual(0.003125, pieceHits[characterId] / simulations, 0.001);
            }
        }

        /// <summary>
        /// All three per-turn lists must hold one entry per turn. When there is more than one turn,
        /// the movement must report itself as a combo; single-turn moves are not checked against
        /// IsCombo.
        /// </summary>
        private void AssertMoveTurns(PieceMovement move, int turns) {
            Assert.AreEqual(turns, move.PieceBreaks.Count);
            Assert.AreEqual(turns, move.LocationChanges.Count);
            Assert.AreEqual(turns, move.EmptyPoints.Count);
            if (turns > 1) {
                Assert.IsTrue(move.IsCombo());
            }
        }

        /// <summary>
        /// For the given turn, checks the exact number of relocated pieces and the number of
        /// distinct broken kinds. It also checks that the total of all break sets equals the
        /// EmptyPoints count. Example: ComboCase2 turn 1 has sets of 6, 4, 3 and 3 pieces, so it
        /// needs 16 empty points.
        /// </summary>
        private void AssertMove(PieceMovement move, int turn, int locationChanges, int pieceBreakKeys) {
            IDictionary<Board.Point, Board.Point> locationChange = move.LocationChanges[turn];
            HashSetMultimap<PokeName, Board.Point> pieceBreak = move.PieceBreaks[turn];
            IDictionary<Board.Point, short> emptyPoints = move.EmptyPoints[turn];

            Assert.AreEqual(locationChanges, locationChange.Count);
            Assert.AreEqual(pieceBreakKeys, pieceBreak.Keys.Count);

            var sum = 0;
            foreach (PokeName key in pieceBreak.Keys) {
                sum += pieceBreak.Get(key).Count;
            }

            Assert.AreEqual(sum, emptyPoints.Count);
        }

        private void AssertPieceQuantity(PieceMovement move, int turn, int pieceIndex, int quantity) {
            HashSetMultimap<PokeName, Board.Point> pieceBreaks = move.PieceBreaks[turn];

            // Picks a kind by its position in Keys.ToList(), so each expected quantity is tied to
            // the multimap's key enumeration order rather than to a name.
            Assert.AreEqual(quantity, pieceBreaks.Get(pieceBreaks.Keys.ToList()[pieceIndex]).Count);
        }

        /// <summary>
        /// NUnit runs this before every test.
        /// </summary>
        [SetUp]
        public void Init() {
            JewelRandom.ChangeSeed(12434567);

            selectedCharacters = new List<PokeName> {
                PokeName.Arbok,
                PokeName.Beedrill,
                PokeName.Blastoise,
                PokeName.Bulbasaur,
                PokeName.Butterfree,
                PokeName.Charizard,
                PokeName.Caterpie
            };
            // Creates an 8x8 matrix filled with -1, then overwrites all 64 cells, so no -1 is
            // left.
            first = new Matrix<short>(8, 8, -1);
            first.Set(0, 0, 1);
            first.Set(0, 1, 0);
            first.Set(0, 2, 0);
            first.Set(0, 3, 5);
            first.Set(0, 4, 0);
            first.Set(0, 5, 1);
            first.Set(0, 6, 2);
            first.Set(0, 7, 3);
            first.Set(1, 0, 1);
            first.Set(1, 1, 3);
            first.Set(1, 2, 6);
            first.Set(1, 3, 1);
            first.Set(1, 4, 6);
            first.Set(1, 5, 6);
            first.Set(1, 6, 1);
            first.Set(1, 7, 5);
            first.Set(2, 0, 5);
            first.Set(2, 1, 4);
            first.Set(2, 2, 1);
            first.Set(2, 3, 6);
            first.Set(2, 4, 0);
            first.Set(2, 5, 3);
            first.Set(2, 6, 0);
            first.Set(2, 7, 5);
            first.Set(3, 0, 1);
            first.Set(3, 1, 5);
            first.Set(3, 2, 1);
            first.Set(3, 3, 4);
            first.Set(3, 4, 2);
            first.Set(3, 5, 3);
            first.Set(3, 6, 5);
            first.Set(3, 7, 3);
            first.Set(4, 0, 3);
            first.Set(4, 1, 6);
            first.Set(4, 2, 0);
            first.Set(4, 3, 3);
            first.Set(4, 4, 3);
            first.Set(4, 5, 2);
            first.Set(4, 6, 3);
            first.Set(4, 7, 5);
            first.Set(5, 0, 2);
            first.Set(5, 1, 4);
            first.Set(5, 2, 1);
            first.Set(5, 3, 5);
            first.Set(5, 4, 4);
            first.Set(5, 5, 3);
            first.Set(5, 6, 4);
            first.Set(5, 7, 5);
            first.Set(6, 0, 1);
            first.Set(6, 1, 2);
            first.Set(6, 2, 0);
            first.Set(6, 3, 4);
            first.Set(6, 4, 5);
            first.Set(6, 5, 1);
            first.Set(6, 6, 3);
            first.Set(6, 7, 2);
            first.Set(7, 0, 2);
            first.Set(7, 1, 5);
            first.Set(7, 2, 0);
            first.Set(7, 3, 1);
            first.Set(7, 4, 1);
            first.Set(7, 5, 4);
            first.Set(7, 6, 0);
            first.Set(7, 7, 1);

            // Identical to first except five cells set to 6: (2,4), (3,5), (6,5), (7,3) and (7,4).
            second = new Matrix<short>(8, 8, -1);
            second.Set(0, 0, 1);
            second.Set(0, 1, 0);
            second.Set(0, 2, 0);
            second.Set(0, 3, 5);
            second.Set(0, 4, 0);
            second.Set(0, 5, 1);
            second.Set(0, 6, 2);
            second.Set(0, 7, 3);
            second.Set(1, 0, 1);
            second.Set(1, 1, 3);
            second.Set(1, 2, 6);
            second.Set(1, 3, 1);
            second.Set(1, 4, 6);
            second.Set(1, 5, 6);
            second.Set(1, 6, 1);
            second.Set(1, 7, 5);
            second.Set(2, 0, 5);
            second.Set(2, 1, 4);
            second.Set(2, 2, 1);
            second.Set(2, 3, 6);
            second.Set(2, 4, 6);
            second.Set(2, 5, 3);
            second.Set(2, 6, 0);
            second.Set(2, 7, 5);
            second.Set(3, 0, 1);
            second.Set(3, 1, 5);
            second.Set(3, 2, 1);
            second.Set(3, 3, 4);
            second.Set(3, 4, 2);
            second.Set(3, 5, 6);
            second.Set(3, 6, 5);
            second.Set(3, 7, 3);
            second.Set(4, 0, 3);
            second.Set(4, 1, 6);
            second.Set(4, 2, 0);
            second.Set(4, 3, 3);
            second.Set(4, 4, 3);
            second.Set(4, 5, 2);
            second.Set(4, 6, 3);
            second.Set(4, 7, 5);
            second.Set(5, 0, 2);
            second.Set(5, 1, 4);
            second.Set(5, 2, 1);
            second.Set(5, 3, 5);
            second.Set(5, 4, 4);
            second.Set(5, 5, 3);
            second.Set(5, 6, 4);
            second.Set(5, 7, 5);
            second.Set(6, 0, 1);
            second.Set(6, 1, 2);
            second.Set(6, 2, 0);
            second.Set(6, 3, 4);
            second.Set(6, 4, 5);
            second.Set(6, 5, 6);
            second.Set(6, 6, 3);
            second.Set(6, 7, 2);
            second.Set(7, 0, 2);
            second.Set(7, 1, 5);
            second.Set(7, 2, 0);
            second.Set(7, 3, 6);
            second.Set(7, 4, 6);
            second.Set(7, 5, 4);
            second.Set(7, 6, 0);
            second.Set(7, 7, 1);

            third = new Matrix<short>(8, 8, -1);
            third.Set(0, 0, 0);
            third.Set(0, 1, 4);
            third.Set(0, 2, 5);
            third.Set(0, 3, 0);
            third.Set(0, 4, 4);
            third.Set(0, 5, 5);
            third.Set(0, 6, 0);
            third.Set(0, 7, 4);
            third.Set(1, 0, 1);
            third.Set(1, 1, 1);
            third.Set(1, 2, 5);
            third.Set(1, 3, 2);
            third.Set(1, 4, 0);
            third.Set(1, 5, 1);
            third.Set(1, 6, 2);
            third.Set(1, 7, 5);
            third.Set(2, 0, 6);
            third.Set(2, 1, 6);
            third.Set(2, 2, 4);
            third.Set(2, 3, 5);
            third.Set(2, 4, 0);
            third.Set(2, 5, 1);
            third.Set(2, 6, 2);
            third.Set(2, 7, 4);
            third.Set(3, 0, 5);
            third.Set(3, 1, 5);
            third.Set(3, 2, 0);
            third.Set(3, 3, 0);
            third.Set(3, 4, 6);
            third.Set(3, 5, 0);
            third.Set(3, 6, 0);
            third.Set(3, 7, 5);
            third.Set(4, 0, 4);
            third.Set(4, 1, 4);
            third.Set(4, 2, 6);
            third.Set(4, 3, 6);
            third.Set(4, 4, 0);
            third.Set(4, 5, 6);
            third.Set(4, 6, 6);
            third.Set(4, 7, 4);
            third.Set(5, 0, 3);
            third.Set(5, 1, 3);
            third.Set(5, 2, 2);
            third.Set(5, 3, 5);
            third.Set(5, 4, 6);
            third.Set(5, 5, 1);
            third.Set(5, 6, 2);
            third.Set(5, 7, 5);
            third.Set(6, 0, 2);
            third.Set(6, 1, 4);
            third.Set(6, 2, 6);
            third.Set(6, 3, 5);
            third.Set(6, 4, 6);
            third.Set(6, 5, 1);
            third.Set(6, 6, 3);
            third.Set(6, 7, 4);
            third.Set(7, 0, 1);
            third.Set(7, 1, 2);
            third.Set(7, 2, 2);
            third.Set(7, 3, 1);
            third.Set(7, 4, 3);
            third.Set(7, 5, 3);
            third.Set(7, 6, 4);
            third.Set(7, 7, 5);

            // Rows 0 to 2 and 6 to 7 alternate between two values. Rows 3 to 5 break that pattern,
            // and most of the cells other tests overwrite or swap are in those rows.
            fourth = new Matrix<short>(8, 8, -1);
            fourth.Set(0, 0, 0);
            fourth.Set(0, 1, 5);
            fourth.Set(0, 2, 0);
            fourth.Set(0, 3, 5);
            fourth.Set(0, 4, 0);
            fourth.Set(0, 5, 5);
            fourth.Set(0, 6, 0);
            fourth.Set(0, 7, 5);
            fourth.Set(1, 0, 1);
            fourth.Set(1, 1, 6);
            fourth.Set(1, 2, 1);
            fourth.Set(1, 3, 6);
            fourth.Set(1, 4, 1);
            fourth.Set(1, 5, 6);
            fourth.Set(1, 6, 1);
            fourth.Set(1, 7, 6);
            fourth.Set(2, 0, 2);
            fourth.Set(2, 1, 5);
            fourth.Set(2, 2, 2);
            fourth.Set(2, 3, 5);
            fourth.Set(2, 4, 2);
            fourth.Set(2, 5, 5);
            fourth.Set(2, 6, 2);
            fourth.Set(2, 7, 5);
            fourth.Set(3, 0, 0);
            fourth.Set(3, 1, 6);
            fourth.Set(3, 2, 0);
            fourth.Set(3, 3, 6);
            fourth.Set(3, 4, 3);
            fourth.Set(3, 5, 6);
            fourth.Set(3, 6, 0);
            fourth.Set(3, 7, 6);
            fourth.Set(4, 0, 4);
            fourth.Set(4, 1, 1);
            fourth.Set(4, 2, 4);
            fourth.Set(4, 3, 3);
            fourth.Set(4, 4, 1);
            fourth.Set(4, 5, 3);
            fourth.Set(4, 6, 5);
            fourth.Set(4, 7, 0);
            fourth.Set(5, 0, 5);
            fourth.Set(5, 1, 2);
            fourth.Set(5, 2, 5);
            fourth.Set(5, 3, 2);
            fourth.Set(5, 4, 4);
            fourth.Set(5, 5, 3);
            fourth.Set(5, 6, 2);
            fourth.Set(5, 7, 4);
            fourth.Set(6, 0, 6);
            fourth.Set(6, 1, 1);
            fourth.Set(6, 2, 6);
            fourth.Set(6, 3, 1);
            fourth.Set(6, 4, 6);
            fourth.Set(6, 5, 1);
            fourth.Set(6, 6, 6);
            fourth.Set(6, 7, 1);
            fourth.Set(7, 0, 5);
            fourth.Set(7, 1, 0);
            fourth.Set(7, 2, 5);
            fourth.Set(7, 3, 0);
            fourth.Set(7, 4, 5);
            fourth.Set(7, 5, 0);
            fourth.Set(7, 6, 5);
            fourth.Set(7, 7, 0);
        }
    }

}
