/*
 * Checks single rules directly on the game's classes, without Boot or frames. Scores come from
 * PostMatchStats and ScoreInfo, and the clock comes from Timer read against Time.time, which the
 * timer test sets itself. Image positions and Pokédex regions come from GUIAnimation and
 * FacesGrid.
 */
#region
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using UnityEngine;

#endregion

namespace Test {

    /// <summary>
    /// The rules that the jobs of the game rest on.
    /// </summary>
    public class RulesTest {
        [Test]
        public void ScoreTriplesHalfWithAllPremierBalls() {
            var chars = new Dictionary<PokeName, int> {{PokeName.Bulbasaur, 10}};
            // Only the fifth count changes between the three calls. With ten Bulbasaur breaks, 32
            // gives 500, 64 gives three times that, and 0 gives 0.
            Assert.AreEqual(1500, PostMatchStats.CompilePostMatchStats(chars, new List<int> {10, 0, 0, 0, 64, 0}).Score);
            Assert.AreEqual(500, PostMatchStats.CompilePostMatchStats(chars, new List<int> {10, 0, 0, 0, 32, 0}).Score);
            Assert.AreEqual(0, PostMatchStats.CompilePostMatchStats(chars, new List<int> {10, 0, 0, 0, 0, 0}).Score);
        }

        [Test]
        public void HighScoresOnlyRise() {
            var score = new ScoreInfo(UserData.DefaultInstance);

            // The two flags say whether the premier count rose and whether the score rose. 100 and
            // 10 are both new; 200 beats 100 while 5 is under 10; 64 beats 10 while 150 is under
            // 200.
            CollectionAssert.AreEqual(new[] {true, true}, score.UpdateWithNewMatch(BoardType.Forest, 100, 10));
            CollectionAssert.AreEqual(new[] {false, true}, score.UpdateWithNewMatch(BoardType.Forest, 200, 5));
            CollectionAssert.AreEqual(new[] {true, false}, score.UpdateWithNewMatch(BoardType.Forest, 150, 64));
            Assert.AreEqual(200, score.GetHighScore(BoardType.Forest));
            Assert.AreEqual(64, score.GetPremierHighScore(BoardType.Forest));
            Assert.AreEqual(0, score.GetHighScore(BoardType.Starters));
            Assert.AreEqual(200, score.ExportScores()[(int)BoardType.Forest]);

            // A match at ScoreInfo.GoalScore makes HasPoke true even with no premier balls, where
            // a score of 200 did not.
            Assert.IsTrue(score.HasPremier(BoardType.Forest));
            Assert.IsFalse(score.HasPoke(BoardType.Forest));
            score.UpdateWithNewMatch(BoardType.Forest, ScoreInfo.GoalScore, 0);
            Assert.IsTrue(score.HasPoke(BoardType.Forest));
        }

        [Test]
        public void TimerPausesAndGivesBackSeconds() {
            // Paused before Start, the ten seconds do not count. After Start, only the 30 running
            // seconds count, which leaves 150.
            Time.time = 1000;
            var timer = new Timer(180);
            timer.Pause(true);
            Time.time += 10;
            Assert.AreEqual(180, timer.RemainingSeconds);

            timer.Start();
            Time.time += 30;
            timer.Pause(true);
            Time.time += 50;
            Assert.AreEqual(150, timer.RemainingSeconds, 0.01);
            Assert.IsTrue(timer.Paused);

            // AddSeconds gives time back but stops at the 180 the timer began with, both paused
            // and running.
            timer.AddSeconds(20);
            Assert.AreEqual(170, timer.RemainingSeconds, 0.01);
            timer.AddSeconds(20);
            Assert.AreEqual(180, timer.RemainingSeconds, 0.01);

            var running = new Timer(180);
            running.Start();
            Time.time += 30;
            running.AddSeconds(20);
            Assert.AreEqual(170, running.RemainingSeconds, 0.01);
            running.AddSeconds(20);
            Assert.AreEqual(180, running.RemainingSeconds, 0.01);

            // Unpaused, 200 seconds against the 180 left end at 0, not below, and the timer is
            // finished.
            timer.Pause(false);
            Time.time += 200;
            Assert.AreEqual(0, timer.RemainingSeconds);
            Assert.IsTrue(timer.Finished);
        }

        [Test]
        public void AdaptedPositionKeepsCornerAndCentresCenter() {
            var texture = new Texture2D(128, 64);
            var position = new Vector2(100, 100);

            // Corner keeps the point. Center moves it back by half the scaled size: 128 × 0.5 / 2
            // = 32 and 64 × 0.5 / 2 = 16, giving (68, 84).
            Assert.AreEqual(position, GUIAnimation.GetAdaptedPos(texture, position, ImageOrigin.Corner, 0.5f));
            Assert.AreEqual(new Vector2(68, 84), GUIAnimation.GetAdaptedPos(texture, position, ImageOrigin.Center, 0.5f));
        }

        [Test]
        public void PokedexRegionsSplitTheSpeciesInOrder() {
            // Each region starts with its first species in order. The regions together hold 794
            // species, and Pokeball is in none of them.
            var regions = FacesGrid.PokeByRegion;
            Assert.AreEqual(PokeName.Bulbasaur, regions.Get(DexRegion.Kanto)[0]);
            Assert.AreEqual(PokeName.Chikorita, regions.Get(DexRegion.Johto)[0]);
            Assert.AreEqual(PokeName.Treecko, regions.Get(DexRegion.Hoenn)[0]);
            Assert.AreEqual(PokeName.Turtwig, regions.Get(DexRegion.Sinnoh)[0]);
            Assert.AreEqual(PokeName.Victini, regions.Get(DexRegion.Unova)[0]);
            Assert.AreEqual(PokeName.Chespin, regions.Get(DexRegion.Kalos)[0]);
            Assert.AreEqual(PokeName.UnownA, regions.Get(DexRegion.Unown)[0]);
            Assert.AreEqual(794, EnumUtil.GetValues<DexRegion>().Sum(region => regions.Get(region).Count));
            Assert.IsFalse(EnumUtil.GetValues<DexRegion>().Any(region => regions.Get(region).Contains(PokeName.Pokeball)));
        }
    }

}
