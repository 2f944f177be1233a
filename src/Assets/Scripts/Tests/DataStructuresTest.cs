/*
 * Checks HashSetMultimap. Get on an absent key gives an empty set, and Put takes several values at
 * once.
 */
#region
using NUnit.Framework;

#endregion

namespace Test {

    public sealed class DataStructuresTest {
        [Test]
        public void Multimap() {
            var multimap = new HashSetMultimap<PokeName, Board.Point>();

            Assert.IsTrue(multimap.IsEmpty());
            Assert.AreEqual(new System.Collections.Generic.HashSet<Board.Point>(), multimap.Get(PokeName.Arbok));

            multimap.Put(PokeName.Arbok, new Board.Point(0, 0));
            // Count counts keys, not values. It stays 1 after three points go under one key.
            Assert.AreEqual(1, multimap.Count);

            multimap.Put(PokeName.Arbok, new Board.Point(1, 0), new Board.Point(2, 0));
            Assert.AreEqual(3, multimap.Get(PokeName.Arbok).Count);

            multimap.Put(PokeName.Beedrill, new Board.Point(0, 1));
            Assert.AreEqual(2, multimap.Count);
            Assert.AreEqual(1, multimap.Get(PokeName.Beedrill).Count);
        }
    }

}
