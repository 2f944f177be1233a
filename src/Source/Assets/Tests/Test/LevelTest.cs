/*
 * Unit tests that check when each board level becomes Available and how its acquired-character
 * percentage climbs from 0 to 100. Before every test, Init builds a Pokedex, a ScoreInfo and a
 * LevelManager over one UserData. Each test then acquires characters through AcquireChar, which
 * first asserts that every manager level holding that character is already Available. Because of
 * that guard, each test acquires characters in unlock-chain order: prerequisites first, then the
 * level's own trigger characters, then AssertLevelCompletion fills the level's pool. Super Legends
 * is the exception and is opened by fake scores from HackAllHighScores.
 */
using System.Collections.Generic;
using static Board;
using NUnit.Framework;
using UnityEngine;
using Util;

namespace Test
{
    public class LevelTest
    {
        /// <summary>
        /// Rebuilt by Init before every test; AcquireChar marks characters as acquired through it,
        /// and the tests read Acquired from it.
        /// </summary>
        private Pokedex dex;
        /// <summary>
        /// Passed to the manager in Init, so the match results written by HackAllHighScores reach
        /// the manager's levels.
        /// </summary>
        private ScoreInfo score;
        /// <summary>
        /// Supplies the levels under test and the Available checks that AcquireChar runs before
        /// acquiring anything.
        /// </summary>
        private LevelManager manager;

        [Test]
        public void NewLevel()
        {
            // Builds a Volcano level directly, with an availability predicate that needs all six
            // listed characters acquired, so here the unlock rule comes from this lambda and not
            // from LevelManager.
            Level levelVolcano = new Level(BoardType.Volcano, dex, score, Language.English, () => dex.Get(PokeName.Charizard).Acquired &&
                                  dex.Get(PokeName.Typhlosion).Acquired && dex.Get(PokeName.Blaziken).Acquired &&
                                  dex.Get(PokeName.Infernape).Acquired && dex.Get(PokeName.Emboar).Acquired &&
                                  dex.Get(PokeName.Delphox).Acquired);

            // Nothing is acquired yet, so the predicate is false and the percentage starts at 0.
            Assert.IsFalse(levelVolcano.Available);
            Assert.AreEqual(0, levelVolcano.AcquiredCharsPercentage);
            Assert.AreEqual("Volcano", levelVolcano.Name);


            // The AcquireChar guard consults the manager's levels, not levelVolcano, so these
            // calls also depend on the manager's unlock state for each character.
            AcquireChar(PokeName.Charizard, PokeName.Typhlosion, PokeName.Blaziken, PokeName.Infernape,
                        PokeName.Emboar);

            // Five of the six are not enough, because the predicate joins all six with &&.
            Assert.IsFalse(levelVolcano.Available);

            AcquireChar(PokeName.Delphox);

            Assert.IsTrue(levelVolcano.Available);

            // The expected 11 below is tied to this exact sequence of acquisitions; changing the
            // characters acquired above, or the Volcano pool, changes that value.
            AcquireChar(PokeName.Vulpix, PokeName.Ninetales, PokeName.Magby);

            Assert.AreEqual(11, levelVolcano.AcquiredCharsPercentage);

            // Acquiring the whole pool must reach exactly 100. Members acquired earlier are
            // skipped inside AcquireChar.
            foreach (PokeName p in BoardTheme.AllPossibleChars(BoardType.Volcano))
            {
                AcquireChar(p);
            }

            Assert.AreEqual(100, levelVolcano.AcquiredCharsPercentage);
        }

        [Test]
        public void AcquireCharBeforeAcquireLevel()
        {
            // The predicate always returns true, so this level's Available should be true whatever
            // the pokedex holds.
            Level levelStarter = new Level(BoardType.Starters, dex, score, Language.English, () => true);

            // Every manager level that contains Charmander must already be Available, or
            // AcquireChar fails the test before the check below runs.
            AcquireChar(PokeName.Charmander);
            // This is an inverted check. The test passes only when Assert.IsFalse throws, that is,
            // when levelStarter.Available is true. If Available is false, control falls through to
            // Assert.Fail.
            try
            {
                Assert.IsFalse(levelStarter.Available);
            }
            catch (AssertionException)
            {
                return;
            }
            Assert.Fail();
        }

        [Test]
        public void LevelStarter()
        {
            // Every other manager level tested here starts closed, but Starters is Available from
            // the start, so it needs no prerequisite acquisitions.
            Level levelStarter = manager.Get(BoardType.Starters);

            Assert.IsTrue(levelStarter.Available);
            Assert.AreEqual("Starters", levelStarter.Name);

            AssertLevelCompletion(levelStarter);
        }

        [Test]
        public void LevelForest()
        {
            Level levelForest = manager.Get(BoardType.Forest);

            Assert.IsFalse(levelForest.Available);
            Assert.AreEqual("Forest", levelForest.Name);

            // Chesnaught alone leaves Forest closed, and adding Sceptile opens it. Sceptile alone
            // is never tested.
            AcquireChar(PokeName.Chesnaught);

            Assert.IsFalse(levelForest.Available);

            AcquireChar(PokeName.Sceptile);

            Assert.IsTrue(levelForest.Available);

            AssertLevelCompletion(levelForest);
        }


        [Test]
        public void LevelVolcano()
        {
            Level levelVolcano = manager.Get(BoardType.Volcano);

            Assert.IsFalse(levelVolcano.Available);
            Assert.AreEqual("Volcano", levelVolcano.Name);

            // Charizard alone leaves Volcano closed, and Typhlosion opens it. Other tests reuse
            // this pair to open Volcano.
            AcquireChar(PokeName.Charizard);

            Assert.IsFalse(levelVolcano.Available);

            AcquireChar(PokeName.Typhlosion);

            Assert.IsTrue(levelVolcano.Available);

            AssertLevelCompletion(levelVolcano);
        }

        [Test]
        public void LevelRiverside()
        {
            Level levelRiverside = manager.Get(BoardType.Riverside);

            Assert.IsFalse(levelRiverside.Available);
            Assert.AreEqual("Riverside", levelRiverside.Name);

            // Blastoise alone is not enough, and Greninja completes the pair. Later tests acquire
            // this pair early to open Riverside.
            AcquireChar(PokeName.Blastoise);

            Assert.IsFalse(levelRiverside.Available);

            AcquireChar(PokeName.Greninja);

            Assert.IsTrue(levelRiverside.Available);

            AssertLevelCompletion(levelRiverside);
        }

        [Test]
        public void LevelRockHead()
        {
            Level levelRockHead = manager.Get(BoardType.RockHead);

            Assert.IsFalse(levelRockHead.Available);
            Assert.AreEqual("Rock Head", levelRockHead.Name);

            // One character is enough to open Rock Head.
            AcquireChar(PokeName.Regice);

            Assert.IsTrue(levelRockHead.Available);

            AssertLevelCompletion(levelRockHead);
        }

        [Test]
        public void LevelRuins()
        {
            Level levelRuins = manager.Get(BoardType.Ruins);

            Assert.IsFalse(levelRuins.Available);
            Assert.AreEqual("Ruins", levelRuins.Name);

            // Ruins opens after Celebi alone.
            AcquireChar(PokeName.Celebi);

            Assert.IsTrue(levelRuins.Available);

            AssertLevelCompletion(levelRuins);
        }


        [Test]
        public void LevelDesert()
        {
            Level levelDesert = manager.Get(BoardType.Desert);
            Assert.IsFalse(levelDesert.Available);

            // This is the Riverside pair from LevelRiverside, acquired before the Desert
            // characters so that the order follows the unlock chain.
            AcquireChar(PokeName.Blastoise, PokeName.Greninja);

            Assert.AreEqual("Desert", levelDesert.Name);

            AcquireChar(PokeName.Gastrodon, PokeName.Swampert, PokeName.Whiscash, PokeName.Seismitoad);

            // Four of these five characters leave Desert closed, and Quagsire completes the set.
            Assert.IsFalse(levelDesert.Available);

            AcquireChar(PokeName.Quagsire);

            Assert.IsTrue(levelDesert.Available);

            AssertLevelCompletion(levelDesert);
        }

        [Test]
        public void LevelBugContest()
        {
            Level levelBugContest = manager.Get(BoardType.BugContest);

            Assert.IsFalse(levelBugContest.Available);

            // This is the Volcano pair from LevelVolcano; after it, Volcarona alone opens Bug
            // Contest.
            AcquireChar(PokeName.Charizard, PokeName.Typhlosion);

            Assert.AreEqual("Bug Contest", levelBugContest.Name);

            AcquireChar(PokeName.Volcarona);

            Assert.IsTrue(levelBugContest.Available);

            AssertLevelCompletion(levelBugContest);
        }

        [Test]
        public void LevelDojo()
        {
            Level levelDojo = manager.Get(BoardType.Dojo);

            Assert.IsFalse(levelDojo.Available);

            // This is a chain of prerequisites. Each AcquireChar needs every level holding its
            // characters to be open already, so moving a line earlier can fail with "Level not
            // acquired".
            AcquireChar(PokeName.Blastoise, PokeName.Greninja);

            AcquireChar(PokeName.Venusaur, PokeName.Torterra);

            Assert.AreEqual("Dojo", levelDojo.Name);

            // This pair is what turns Dojo Available once the earlier steps are done.
            AcquireChar(PokeName.Poliwrath, PokeName.Breloom);

            Assert.IsTrue(levelDojo.Available);

            AssertLevelCompletion(levelDojo);
        }

        [Test]
        public void LevelBraveBirds()
        {
            Level level = manager.Get(BoardType.BraveBirds);

            Assert.IsFalse(level.Available);

            // Each line acquires a group that earlier tests show opening a level. The lines run in
            // the order the guard in AcquireChar allows.
            AcquireChar(PokeName.Meganium, PokeName.Serperior);

            AcquireChar(PokeName.Blastoise, PokeName.Greninja);

            AcquireChar(PokeName.Infernape, PokeName.Emboar);

            AcquireChar(PokeName.Volcarona);

            AcquireChar(PokeName.Poliwrath, PokeName.Breloom);

            Assert.AreEqual("Brave Birds", level.Name);

            // These three characters together open Brave Birds.
            AcquireChar(PokeName.Hawlucha, PokeName.Tropius, PokeName.Vivillon);

            Assert.IsTrue(level.Available);

            AssertLevelCompletion(level);
        }

        [Test]
        public void LevelCity()
        {
            Level level = manager.Get(BoardType.City);

            Assert.IsFalse(level.Available);

            AcquireChar(PokeName.Meganium, PokeName.Serperior);

            AcquireChar(PokeName.Blastoise, PokeName.Greninja);

            AcquireChar(PokeName.Infernape, PokeName.Emboar);

            AcquireChar(PokeName.Volcarona);

            AcquireChar(PokeName.Poliwrath, PokeName.Breloom);

            AcquireChar(PokeName.Hawlucha, PokeName.Tropius, PokeName.Vivillon);

            Assert.AreEqual("City", level.Name);

            // After the full Brave Birds chain, these three open City.
            AcquireChar(PokeName.Pidgeot, PokeName.Machamp, PokeName.Qwilfish);

            Assert.IsTrue(level.Available);

            AssertLevelCompletion(level);
        }

        [Test]
        public void LevelPowerPlant()
        {
            Level level = manager.Get(BoardType.PowerPlant);

            Assert.IsFalse(level.Available);

            AcquireChar(PokeName.Meganium, PokeName.Serperior);

            AcquireChar(PokeName.Blastoise, PokeName.Greninja);

            AcquireChar(PokeName.Infernape, PokeName.Emboar);

            AcquireChar(PokeName.Volcarona);

            AcquireChar(PokeName.Poliwrath, PokeName.Breloom);

            AcquireChar(PokeName.Hawlucha, PokeName.Tropius, PokeName.Vivillon);

            AcquireChar(PokeName.Pidgeot, PokeName.Machamp, PokeName.Qwilfish);

            Assert.AreEqual("Power Plant", level.Name);

            // PorygonZ alone, on top of the City chain, opens Power Plant.
            AcquireChar(PokeName.PorygonZ);

            Assert.IsTrue(level.Available);

            AssertLevelCompletion(level);
        }

        [Test]
        public void LevelOcean()
        {
            Level level = manager.Get(BoardType.Ocean);

            Assert.IsFalse(level.Available);

            AcquireChar(PokeName.Meganium, PokeName.Serperior);

            AcquireChar(PokeName.Blastoise, PokeName.Greninja);

            AcquireChar(PokeName.Infernape, PokeName.Emboar);

            AcquireChar(PokeName.Volcarona);

            AcquireChar(PokeName.Poliwrath, PokeName.Breloom);

            AcquireChar(PokeName.Hawlucha, PokeName.Tropius, PokeName.Vivillon);

            Assert.AreEqual("Ocean", level.Name);

            // Ocean opens after the Brave Birds chain plus these three characters; it does not
            // need the City trio.
            AcquireChar(PokeName.Pelipper, PokeName.Masquerain, PokeName.Slowbro);

            Assert.IsTrue(level.Available);

            AssertLevelCompletion(level);
        }

        [Test]
        public void LevelAncientPower()
        {
            Level level = manager.Get(BoardType.AncientPower);

            Assert.IsFalse(level.Available);

            AcquireChar(PokeName.Mew);

            Assert.AreEqual("Ancient Power", level.Name);

            // Ancient Power opens after Mew and the full Ruins pool are acquired. The test never
            // asserts either step on its own.
            ReleaseAncentPowerLevel();

            Assert.IsTrue(level.Available);

            AssertLevelCompletion(level);
        }

        [Test]
        public void LevelIceCavern()
        {
            Level level = manager.Get(BoardType.IceCavern);

            Assert.IsFalse(level.Available);

            AcquireChar(PokeName.Meganium, PokeName.Serperior);

            AcquireChar(PokeName.Infernape, PokeName.Emboar);

            AcquireChar(PokeName.Blastoise, PokeName.Greninja);

            // Jirachi is part of this chain only, acquired before the Ruins pool and the Ice
            // Cavern triggers.
            AcquireChar(PokeName.Jirachi);

            AcquireChar(PokeName.Volcarona);

            AcquireChar(PokeName.Poliwrath, PokeName.Breloom);

            AcquireChar(PokeName.Hawlucha, PokeName.Tropius, PokeName.Vivillon);

            AcquireChar(PokeName.Pelipper, PokeName.Masquerain, PokeName.Slowbro);

            ReleaseAncentPowerLevel();

            Assert.AreEqual("Ice Cavern", level.Name);

            // Lapras and Aurorus are the final pair that opens Ice Cavern.
            AcquireChar(PokeName.Lapras, PokeName.Aurorus);

            Assert.IsTrue(level.Available);

            AssertLevelCompletion(level);
        }

        [Test]
        public void LevelSafari()
        {
            Level level = manager.Get(BoardType.Safari);

            Assert.IsFalse(level.Available);

            AcquireChar(PokeName.Infernape, PokeName.Emboar);

            AcquireChar(PokeName.Volcarona);

            AcquireChar(PokeName.Meganium, PokeName.Serperior);

            AcquireChar(PokeName.Blastoise, PokeName.Greninja);

            AcquireChar(PokeName.Poliwrath, PokeName.Breloom);

            AcquireChar(PokeName.Hawlucha, PokeName.Tropius, PokeName.Vivillon);

            AcquireChar(PokeName.Pidgeot, PokeName.Machamp, PokeName.Qwilfish);

            AcquireChar(PokeName.PorygonZ);

            Assert.AreEqual("Safari", level.Name);

            // These five characters open Safari once the Power Plant chain is done.
            AcquireChar(PokeName.Raichu, PokeName.Golduck, PokeName.Ambipom, PokeName.Pinsir, PokeName.Tauros);

            Assert.IsTrue(level.Available);

            AssertLevelCompletion(level);
        }

        [Test]
        public void LevelMetalHeroes()
        {
            Level level = manager.Get(BoardType.MetalHeroes);

            Assert.IsFalse(level.Available);

            AcquireChar(PokeName.Infernape, PokeName.Emboar);

            AcquireChar(PokeName.Volcarona);

            // Registeel is acquired after the Volcano-line prerequisites, and then Steelix and
            // Scizor open Metal Heroes.
            AcquireChar(PokeName.Registeel);

            Assert.AreEqual("Metal Heroes", level.Name);

            AcquireChar(PokeName.Steelix, PokeName.Scizor);

            Assert.IsTrue(level.Available);

            AssertLevelCompletion(level);
        }

        [Test]
        public void LevelInnerPower()
        {
            Level level = manager.Get(BoardType.InnerPower);

            Assert.IsFalse(level.Available);

            AcquireChar(PokeName.Meganium, PokeName.Serperior);

            AcquireChar(PokeName.Blastoise, PokeName.Greninja);

            AcquireChar(PokeName.Poliwrath, PokeName.Breloom);

            // Regirock follows the grass, water and Dojo pairs. The trio after it opens Inner
            // Power.
            AcquireChar(PokeName.Regirock);

            Assert.AreEqual("Inner Power", level.Name);

            AcquireChar(PokeName.Slowking, PokeName.Solrock, PokeName.Medicham);

            Assert.IsTrue(level.Available);

            AssertLevelCompletion(level);
        }

        [Test]
        public void LevelMistyTerrain()
        {
            Level level = manager.Get(BoardType.MistyTerrain);

            Assert.IsFalse(level.Available);

            AcquireChar(PokeName.Meganium, PokeName.Serperior);

            AcquireChar(PokeName.Blastoise, PokeName.Greninja);

            AcquireChar(PokeName.Poliwrath, PokeName.Breloom);

            // Regice takes the place that Regirock has in LevelInnerPower, followed by the Inner
            // Power trio.
            AcquireChar(PokeName.Regice);

            AcquireChar(PokeName.Slowking, PokeName.Solrock, PokeName.Medicham);

            Assert.AreEqual("Misty Terrain", level.Name);

            // Gardevoir and Carbink together open Misty Terrain.
            AcquireChar(PokeName.Gardevoir, PokeName.Carbink);

            Assert.IsTrue(level.Available);

            AssertLevelCompletion(level);
        }

        [Test]
        public void LevelEeveeDex()
        {
            Level level = manager.Get(BoardType.EeveeDex);

            Assert.IsFalse(level.Available);

            AcquireChar(PokeName.Infernape, PokeName.Emboar);

            AcquireChar(PokeName.Meganium, PokeName.Serperior);

            AcquireChar(PokeName.Blastoise, PokeName.Greninja);

            AcquireChar(PokeName.Registeel);

            AcquireChar(PokeName.Mew);

            AcquireChar(PokeName.Volcarona);

            AcquireChar(PokeName.Poliwrath, PokeName.Breloom);

            AcquireChar(PokeName.Hawlucha, PokeName.Tropius, PokeName.Vivillon);

            AcquireChar(PokeName.Pidgeot, PokeName.Machamp, PokeName.Qwilfish);

            AcquireChar(PokeName.PorygonZ);

            AcquireChar(PokeName.Pelipper, PokeName.Masquerain, PokeName.Slowbro);

            // The Ruins pool is acquired here, in the middle of the chain, because the Ice Cavern
            // pair right after it follows the same order as in LevelIceCavern.
            ReleaseAncentPowerLevel();

            AcquireChar(PokeName.Lapras, PokeName.Aurorus);

            AcquireChar(PokeName.Slowking, PokeName.Solrock, PokeName.Medicham);

            AcquireChar(PokeName.Gardevoir, PokeName.Carbink);


            Assert.AreEqual("Eevee Dex", level.Name);

            // This is the longest chain in the file. These eight characters together open Eevee
            // Dex.
            AcquireChar(PokeName.Milotic, PokeName.Manectric, PokeName.Heatmor, PokeName.Zorua, PokeName.Hypno,
                        PokeName.Cryogonal, PokeName.Sunflora, PokeName.Slurpuff);

            Assert.IsTrue(level.Available);

            AssertLevelCompletion(level);
        }

        [Test]
        public void LevelCave()
        {
            Level level = manager.Get(BoardType.Cave);

            Assert.IsFalse(level.Available);

            AcquireChar(PokeName.Infernape, PokeName.Emboar);

            AcquireChar(PokeName.Meganium, PokeName.Serperior);

            AcquireChar(PokeName.Blastoise, PokeName.Greninja);

            AcquireChar(PokeName.Registeel);

            AcquireChar(PokeName.Mew);

            AcquireChar(PokeName.Volcarona);

            AcquireChar(PokeName.Poliwrath, PokeName.Breloom);

            AcquireChar(PokeName.Hawlucha, PokeName.Tropius, PokeName.Vivillon);

            AcquireChar(PokeName.Pidgeot, PokeName.Machamp, PokeName.Qwilfish);

            // The Ruins pool is acquired after the City trio and before the Metal Heroes pair.
            ReleaseAncentPowerLevel();

            AcquireChar(PokeName.Steelix, PokeName.Scizor);

            Assert.AreEqual("Cave", level.Name);

            // These five characters open Cave.
            AcquireChar(PokeName.Lucario, PokeName.Lickilicky, PokeName.Kabutops, PokeName.Gigalith,
                        PokeName.Ferrothorn);

            Assert.IsTrue(level.Available);

            AssertLevelCompletion(level);
        }

        [Test]
        public void LevelSpookyMansion()
        {
            Level level = manager.Get(BoardType.SpookyMansion);

            Assert.IsFalse(level.Available);

            AcquireChar(PokeName.Infernape, PokeName.Emboar);

            AcquireChar(PokeName.Meganium, PokeName.Serperior);

            AcquireChar(PokeName.Blastoise, PokeName.Greninja);

            AcquireChar(PokeName.Registeel);

            AcquireChar(PokeName.Volcarona);

            AcquireChar(PokeName.Poliwrath, PokeName.Breloom);

            AcquireChar(PokeName.Hawlucha, PokeName.Tropius, PokeName.Vivillon);

            AcquireChar(PokeName.Pidgeot, PokeName.Machamp, PokeName.Qwilfish);

            AcquireChar(PokeName.Steelix, PokeName.Scizor);

            AcquireChar(PokeName.PorygonZ);

            // The full Desert set is acquired before the Spooky Mansion triggers.
            AcquireChar(PokeName.Gastrodon, PokeName.Swampert, PokeName.Whiscash, PokeName.Seismitoad, PokeName.Quagsire);

            Assert.AreEqual("Spooky Mansion", level.Name);

            // These four characters open Spooky Mansion.
            AcquireChar(PokeName.Marowak, PokeName.Rotom, PokeName.Shedinja, PokeName.Aegislash);

            Assert.IsTrue(level.Available);

            AssertLevelCompletion(level);
        }

        [Test]
        public void LevelWyvernHill()
        {
            Level level = manager.Get(BoardType.WyvernHill);

            Assert.IsFalse(level.Available);

            AcquireChar(PokeName.Infernape, PokeName.Emboar);

            AcquireChar(PokeName.Meganium, PokeName.Serperior);

            AcquireChar(PokeName.Blastoise, PokeName.Greninja);

            AcquireChar(PokeName.Mew);

            AcquireChar(PokeName.Volcarona);

            AcquireChar(PokeName.Poliwrath, PokeName.Breloom);

            AcquireChar(PokeName.Hawlucha, PokeName.Tropius, PokeName.Vivillon);

            AcquireChar(PokeName.Pidgeot, PokeName.Machamp, PokeName.Qwilfish);

            ReleaseAncentPowerLevel();

            AcquireChar(PokeName.PorygonZ);

            AcquireChar(PokeName.Pelipper, PokeName.Masquerain, PokeName.Slowbro);

            AcquireChar(PokeName.Gastrodon, PokeName.Swampert, PokeName.Whiscash, PokeName.Seismitoad, PokeName.Quagsire);

            Assert.AreEqual("Wyvern Hill", level.Name);

            // These five characters open Wyvern Hill after the Ruins pool, Power Plant, Ocean and
            // Desert steps.
            AcquireChar(PokeName.Ampharos, PokeName.Kingdra, PokeName.Tyrantrum, PokeName.Flygon, PokeName.Garchomp);

            Assert.IsTrue(level.Available);

            AssertLevelCompletion(level);
        }

        [Test]
        public void LevelLegendTeams()
        {
            Level level = manager.Get(BoardType.LegendTeams);

            Assert.IsFalse(level.Available);

            AcquireChar(PokeName.Regice);

            AcquireChar(PokeName.Mew);

            Assert.AreEqual("Legend Teams", level.Name);

            // After Regice and Mew, every non-legendary character is acquired, and then Legend
            // Teams must be open.
            ReleaseLegendaryTeamsLevel();

            Assert.IsTrue(level.Available);

            AssertLevelCompletion(level);
        }

        [Test]
        public void LevelSuperLegends()
        {
            Level level = manager.Get(BoardType.SuperLegends);

            Assert.IsFalse(level.Available);

            // No character is acquired before this point. Super Legends opens from scores alone,
            // once every other board except Ruins has a recorded match.
            HackAllHighScores();

            Assert.AreEqual("Super Legends", level.Name);

            Assert.IsTrue(level.Available);

            // AssertLevelCompletion passes each Super Legends character through AcquireChar, so
            // every level holding those characters must already be Available here.
            AssertLevelCompletion(level);
        }
        [SetUp]
        public void Init()
        {
            // The fixed seed makes any JewelRandom use during setup or a test repeat the same way
            // on every run.
            JewelRandom.ChangeSeed(123);
            // AssertLevelCompletion expects every level to start at 0%, so the tests rely on this
            // UserData holding no acquired characters.
            UserData userData = UserData.DefaultInstance;
            dex = new Pokedex(userData);
            score = new ScoreInfo(userData);
            // The manager shares the pokedex and scores that the tests change, so its levels see
            // every AcquireChar and UpdateWithNewMatch call.
            manager = new LevelManager(dex, score, Language.English);
        }

        private void HackAllHighScores()
        {
            foreach (BoardType boardType in EnumUtil.GetValues<BoardType>())
            {
                // Super Legends and Ruins get no match at all. The Super Legends test shows the
                // level still opens without them.
                if (boardType == BoardType.SuperLegends || boardType == BoardType.Ruins)
                {
                    continue;
                }
                // The same values are used for every board, so all scored boards end up with
                // identical results.
                score.UpdateWithNewMatch(boardType, 100000, 64);
            }
        }

        /// <summary>
        /// Releases all characters but the legendaries so that LevelLegend is Available.
        /// </summary>
        private void ReleaseLegendaryTeamsLevel()
        {
            // Each character still passes through the Available guard, even one that is already
            // acquired, so every level holding a non-legendary character must be open before this
            // runs.
            IList<PokeName> nonLegends = LevelManager.GetEveryNonLegendaryChar();
            foreach (PokeName p in nonLegends)
            {
                AcquireChar(p);
            }
        }

        private void ReleaseSuperLegendsLevel()
        {
            IList<PokeName> allChars = BoardTheme.AllPossibleChars(BoardType.LegendTeams);
            foreach (PokeName p in allChars)
            {
                AcquireChar(p);
            }
        }

        private void ReleaseAncentPowerLevel()
        {
            // Every Ruins character goes through the guard in AcquireChar, so each level holding
            // one of them must be Available when this is called.
            IList<PokeName> allChars = BoardTheme.AllPossibleChars(BoardType.Ruins);
            foreach (PokeName p in allChars)
            {
                AcquireChar(p);
            }
        }


        private void AssertLevelCompletion(Level level)
        {
            // Precondition: the caller's setup must not acquire any character from this level's
            // own pool.
            Assert.AreEqual(0, level.AcquiredCharsPercentage);

            IList<PokeName> allChars = BoardTheme.AllPossibleChars(level.Type);
            // Integer division takes the first half of the pool. For example, a pool of 7 gives
            // indices 0 to 2. A pool of one character gives no iterations, so the Greater check
            // would fail.
            for (int i = 0; i < allChars.Count / 2; i++)
            {
                AcquireChar(allChars[i]);
            }

            Assert.Greater(level.AcquiredCharsPercentage, 0);

            // The first half comes through again here. AcquireChar skips those characters after
            // its guard, so the total ends at 100.
            foreach (PokeName p in allChars)
            {
                AcquireChar(p);
            }

            Assert.AreEqual(100, level.AcquiredCharsPercentage);
        }

        /// <summary>
        /// Accuires the specified char, no matter how, if all the levels associated with go Available.
        /// </summary>
        private void AcquireChar(params PokeName[] names)
        {
            // Names are handled in argument order, and each one is fully acquired before the next
            // is checked. An empty call does nothing.
            foreach (PokeName name in names)
            {
                // Scans every board type. Any pool that contains the name must belong to an
                // Available manager level, or the test fails and names that board and character.
                // The check runs before the already-acquired skip, so it applies to every name
                // passed.
                BoardTheme.IterateTypes(type =>
                {
                    IList<PokeName> chars = BoardTheme.AllPossibleChars(type);
                    foreach (PokeName n in chars)
                    {
                        if (n == name && ! manager.Get(type).Available)
                        {
                            Assert.Fail("Level not acquired: " + type + ", " + name);
                        }
                    }
                });
                if (dex.Get(name).Acquired) //Caring about the case that one char is in two different levels, like Ninetales or Torterra.
                {
                    continue;
                }

                // Adds the character's PointsToAcquire as broken quantity, and the next line
                // asserts that this is enough to set Acquired.
                dex.Get(name).AddBrokenQuantity(dex.Get(name).PointsToAcquire);
                Assert.IsTrue(dex.Get(name).Acquired);
            }
        }

    }
}
