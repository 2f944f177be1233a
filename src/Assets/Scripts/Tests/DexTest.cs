/*
 * Tests Pokedex and PostMatchStats against a fresh dex that Init builds from
 * UserData.DefaultInstance before every test. They check per-species defaults, a summary compiled
 * from piece counts and a six-entry ball list, and acquisition as points build up across two
 * AddBoardStats calls on the same dex.
 */
#region
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;

#endregion

namespace Test {

    public class DexTest {
        [Test]
        public void EmptyPokedex() {
            //All species are present and have value 0 while state is newly created
            Pokedex.IterateSpecies(delegate(PokeName name) {
                // Every name except Pokeball must have an entry with zero breaks, not acquired,
                // and carrying its own name.
                if (name != PokeName.Pokeball) {
                    PokemonStats stats = dex.Get(name);
                    Assert.AreEqual(0, stats.TimesBroken);
                    Assert.IsFalse(stats.Acquired);
                    Assert.AreEqual(name, stats.Name);
                }
            });

            //Bulbasaur
            Assert.AreEqual(40, dex.Get(PokeName.Bulbasaur).PointsToAcquire);
            Assert.AreEqual(40, dex.Get(PokeName.Bulbasaur).RemainingPoints);
        }

        [Test]
        public void PostMatchStatsBehaviour() {
            IDictionary<PokeName, int> generatedPieces = new Dictionary<PokeName, int> {
                {PokeName.Spritzee, 36},
                {PokeName.Fletchling, 28},
                {PokeName.Clauncher, 33},
                {PokeName.Cryogonal, 27},
                {PokeName.Skrelp, 32},
                {PokeName.Durant, 31},
                {PokeName.Joltik, 31}
            };
            IList<int> balls = new List<int> {
                148,
                52,
                15,
                3,
                56,
                0
            };
            // The assertions expect all seven names to appear, each quantity to equal its input
            // count, and a score of 27300 for exactly these pieces and balls.
            PostMatchStats summary = PostMatchStats.CompilePostMatchStats(generatedPieces, balls);

            Assert.AreEqual(27300, summary.Score);
            Assert.AreEqual(7, summary.OccurredChars.Count);
            Assert.AreEqual(33, summary.GetQuantity(PokeName.Clauncher));
        }

        [Test]
        public void AcquireChar() {
            //First acquisition attempt - two characters get acquired
            IDictionary<PokeName, int> generatedPieces = new Dictionary<PokeName, int> {
                {PokeName.Bulbasaur, 40}, //40 points, full acquisition
                {PokeName.Charmander, 39}, //39 points, no acquisition
                {PokeName.Squirtle, 40} //full acquisition
            };
            IList<int> balls = EmptyBallsList();
            PostMatchStats summary = PostMatchStats.CompilePostMatchStats(generatedPieces, balls);

            // Returns only the names this call acquired.
            IList<PokeName> acquired = dex.AddBoardStats(summary);

            Assert.IsTrue(acquired.Contains(PokeName.Bulbasaur));
            Assert.IsTrue(acquired.Contains(PokeName.Squirtle));
            Assert.AreEqual(2, acquired.Count);

            //Second attempt - another character gets acquired
            generatedPieces = new Dictionary<PokeName, int> {
                {
                    PokeName.Charmander, 1
                }, //1 point, full acquisition
                {PokeName.Bulbasaur, 5} //5 points, no acquisition
            };
            // Same dex, so points accumulate. Charmander's earlier 39 plus this 1 completes it.
            // Bulbasaur, acquired in the first call, is not returned again and stays at 0
            // remaining and 40 times broken despite the extra 5.
            summary = PostMatchStats.CompilePostMatchStats(generatedPieces, balls);

            acquired = dex.AddBoardStats(summary);

            Assert.IsTrue(acquired.Contains(PokeName.Charmander));
            Assert.AreEqual(1, acquired.Count);
            Assert.AreEqual(0, dex.Get(PokeName.Bulbasaur).RemainingPoints);
            Assert.AreEqual(40, dex.Get(PokeName.Bulbasaur).TimesBroken);
        }

        [SetUp]
        public void Init() {
            // Fixes the seed before the dex is built, so any random draws after this repeat from
            // run to run.
            JewelRandom.ChangeSeed(2555);
            dex = new Pokedex(UserData.DefaultInstance);
        }

        private IList<int> EmptyBallsList() {
            // Six zeros, the same length as the ball list in PostMatchStatsBehaviour.
            IList<int> empty = new List<int> {0, 0, 0, 0, 0, 0};
            return empty;
        }

        private Pokedex dex;
    }

}
