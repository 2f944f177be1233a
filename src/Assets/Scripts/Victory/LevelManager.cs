/*
 * Builds one Level for each listed board type and pairs it with a parameterless predicate that
 * decides whether the board is unlocked. Every Level receives the same dex, score and language
 * instances passed to the constructor. The predicates are lambdas that capture dex and score, so
 * they read acquisition and score flags at the moment they are invoked, not when they are built.
 * Get looks up a prepared Level by board type. GetEveryNonLegendaryChar is a static helper that
 * the LegendTeams predicate also uses.
 */
using System.Collections.Generic;
using Util;

public class LevelManager {
    /// <summary>
    /// Filled only in the constructor, with one entry per board. Dictionary.Add throws
    /// ArgumentException on a repeated key, so each BoardType may be registered only once.
    /// </summary>
    private readonly IDictionary<BoardType, Level> _levels;

    public LevelManager(Pokedex dex, ScoreInfo score, Language language) {
        _levels = new Dictionary<BoardType, Level>();
        // Starters has no condition; its predicate returns true unconditionally.
        _levels.Add(BoardType.Starters, new Level(BoardType.Starters, dex, score, language, () => true));
        // Forest, Volcano and Riverside each count how many of six named characters are acquired
        // and unlock at two or more. For example, Venusaur and Torterra acquired gives acquired =
        // 2 and returns true, while Venusaur alone gives 1 and returns false.
        _levels.Add(BoardType.Forest, new Level(BoardType.Forest, dex, score, language, () => {
            var acquired = 0;
            if (dex.Get(PokeName.Venusaur).Acquired) { acquired++; }
            if (dex.Get(PokeName.Meganium).Acquired) { acquired++; }
            if (dex.Get(PokeName.Sceptile).Acquired) { acquired++; }
            if (dex.Get(PokeName.Torterra).Acquired) { acquired++; }
            if (dex.Get(PokeName.Serperior).Acquired) { acquired++; }
            if (dex.Get(PokeName.Chesnaught).Acquired) { acquired++; }
            return acquired >= 2;
        }));
        _levels.Add(BoardType.Volcano, new Level(BoardType.Volcano, dex, score, language, () => {
            var acquired = 0;
            if (dex.Get(PokeName.Charizard).Acquired) { acquired++; }
            if (dex.Get(PokeName.Typhlosion).Acquired) { acquired++; }
            if (dex.Get(PokeName.Blaziken).Acquired) { acquired++; }
            if (dex.Get(PokeName.Infernape).Acquired) { acquired++; }
            if (dex.Get(PokeName.Emboar).Acquired) { acquired++; }
            if (dex.Get(PokeName.Delphox).Acquired) { acquired++; }
            return acquired >= 2;
        }));
        _levels.Add(BoardType.Riverside, new Level(BoardType.Riverside, dex, score, language, () => {
            var acquired = 0;
            if (dex.Get(PokeName.Blastoise).Acquired) { acquired++; }
            if (dex.Get(PokeName.Feraligatr).Acquired) { acquired++; }
            if (dex.Get(PokeName.Swampert).Acquired) { acquired++; }
            if (dex.Get(PokeName.Empoleon).Acquired) { acquired++; }
            if (dex.Get(PokeName.Samurott).Acquired) { acquired++; }
            if (dex.Get(PokeName.Greninja).Acquired) { acquired++; }
            return acquired >= 2;
        }));
        // Any one of the three suffices. The || operator stops at the first acquired name, so
        // later names are not looked up.
        _levels.Add(BoardType.RockHead, new Level(BoardType.RockHead, dex, score, language, () => dex.Get(PokeName.Regirock).Acquired || dex.Get(PokeName.Registeel).Acquired || dex.Get(PokeName.Regice).Acquired));
        _levels.Add(BoardType.Ruins, new Level(BoardType.Ruins, dex, score, language, () => dex.Get(PokeName.Mew).Acquired || dex.Get(PokeName.Celebi).Acquired || dex.Get(PokeName.Jirachi).Acquired));
        // All five must be acquired. The && operator returns false at the first missing name, so
        // the order of the names only affects how many lookups run.
        _levels.Add(BoardType.Desert, new Level(BoardType.Desert, dex, score, language, () => dex.Get(PokeName.Gastrodon).Acquired
                && dex.Get(PokeName.Swampert).Acquired
                && dex.Get(PokeName.Whiscash).Acquired
                && dex.Get(PokeName.Seismitoad).Acquired
                && dex.Get(PokeName.Quagsire).Acquired));
        // Unlocks on a single character.
        _levels.Add(BoardType.BugContest, new Level(BoardType.BugContest, dex, score, language, () => dex.Get(PokeName.Volcarona).Acquired));
        // Dojo, BraveBirds, City and Ocean follow the all-must-be-acquired rule, with two or three
        // names each.
        _levels.Add(BoardType.Dojo, new Level(BoardType.Dojo, dex, score, language, () => dex.Get(PokeName.Poliwrath).Acquired && dex.Get(PokeName.Breloom).Acquired));
        _levels.Add(BoardType.BraveBirds, new Level(BoardType.BraveBirds, dex, score, language, () => dex.Get(PokeName.Hawlucha).Acquired && dex.Get(PokeName.Tropius).Acquired && dex.Get(PokeName.Vivillon).Acquired));
        _levels.Add(BoardType.City, new Level(BoardType.City, dex, score, language, () => dex.Get(PokeName.Pidgeot).Acquired && dex.Get(PokeName.Machamp).Acquired && dex.Get(PokeName.Qwilfish).Acquired));
        _levels.Add(BoardType.PowerPlant, new Level(BoardType.PowerPlant, dex, score, language, () => dex.Get(PokeName.PorygonZ).Acquired));
        _levels.Add(BoardType.Ocean, new Level(BoardType.Ocean, dex, score, language, () => dex.Get(PokeName.Pelipper).Acquired && dex.Get(PokeName.Masquerain).Acquired && dex.Get(PokeName.Slowbro).Acquired));
        // AncientPower requires every character that BoardTheme lists for the Ruins board, not for
        // AncientPower itself. If that list is empty, the loop never runs and the predicate
        // returns true.
        _levels.Add(BoardType.AncientPower, new Level(BoardType.AncientPower, dex, score, language, () => {
            var allUnowns = BoardTheme.AllPossibleChars(BoardType.Ruins);
            foreach (PokeName unown in allUnowns) {
                // Returns false on the first character not acquired, so the remaining names are
                // skipped.
                if (!dex.Get(unown).Acquired) {
                    return false;
                }
            }
            return true;
        }));
        _levels.Add(BoardType.IceCavern, new Level(BoardType.IceCavern, dex, score, language, () => dex.Get(PokeName.Lapras).Acquired && dex.Get(PokeName.Aurorus).Acquired));
        _levels.Add(BoardType.Safari, new Level(BoardType.Safari, dex, score, language, () => dex.Get(PokeName.Raichu).Acquired
                && dex.Get(PokeName.Golduck).Acquired
                && dex.Get(PokeName.Ambipom).Acquired
                && dex.Get(PokeName.Pinsir).Acquired
                && dex.Get(PokeName.Tauros).Acquired));
        _levels.Add(BoardType.MetalHeroes, new Level(BoardType.MetalHeroes, dex, score, language, () => dex.Get(PokeName.Steelix).Acquired && dex.Get(PokeName.Scizor).Acquired));
        _levels.Add(BoardType.InnerPower, new Level(BoardType.InnerPower, dex, score, language, () => dex.Get(PokeName.Slowking).Acquired && dex.Get(PokeName.Solrock).Acquired && dex.Get(PokeName.Medicham).Acquired));
        _levels.Add(BoardType.MistyTerrain, new Level(BoardType.MistyTerrain, dex, score, language, () => dex.Get(PokeName.Gardevoir).Acquired && dex.Get(PokeName.Carbink).Acquired));
        // EeveeDex requires all eight listed characters. Cave, SpookyMansion and WyvernHill below
        // follow the same all-of rule with four or five names.
        _levels.Add(BoardType.EeveeDex, new Level(BoardType.EeveeDex, dex, score, language, () => dex.Get(PokeName.Milotic).Acquired
                && dex.Get(PokeName.Manectric).Acquired
                && dex.Get(PokeName.Heatmor).Acquired
                && dex.Get(PokeName.Zorua).Acquired
                && dex.Get(PokeName.Hypno).Acquired
                && dex.Get(PokeName.Cryogonal).Acquired
                && dex.Get(PokeName.Sunflora).Acquired
                && dex.Get(PokeName.Slurpuff).Acquired));
        _levels.Add(BoardType.Cave, new Level(BoardType.Cave, dex, score, language, () => dex.Get(PokeName.Lucario).Acquired
                && dex.Get(PokeName.Lickilicky).Acquired
                && dex.Get(PokeName.Kabutops).Acquired
                && dex.Get(PokeName.Gigalith).Acquired
                && dex.Get(PokeName.Ferrothorn).Acquired));
        _levels.Add(BoardType.SpookyMansion, new Level(BoardType.SpookyMansion, dex, score, language, () => dex.Get(PokeName.Marowak).Acquired
                && dex.Get(PokeName.Shedinja).Acquired
                && dex.Get(PokeName.Rotom).Acquired
                && dex.Get(PokeName.Aegislash).Acquired));
        _levels.Add(BoardType.WyvernHill, new Level(BoardType.WyvernHill, dex, score, language, () => dex.Get(PokeName.Ampharos).Acquired
                && dex.Get(PokeName.Kingdra).Acquired
                && dex.Get(PokeName.Tyrantrum).Acquired
                && dex.Get(PokeName.Flygon).Acquired
                && dex.Get(PokeName.Garchomp).Acquired));
        // LegendTeams requires every character from the boards named in GetEveryNonLegendaryChar.
        // The list is rebuilt on each evaluation. A name that appears in several boards' lists is
        // simply checked again.
        _levels.Add(BoardType.LegendTeams, new Level(BoardType.LegendTeams, dex, score, language, () => {
            var allChars = GetEveryNonLegendaryChar();
            foreach (PokeName pokeName in allChars) {
                if (!dex.Get(pokeName).Acquired) {
                    return false;
                }
            }
            return true;
        }));
        _levels.Add(BoardType.SuperLegends, new Level(BoardType.SuperLegends, dex, score, language, () => {
            // Checks score rather than the dex: every BoardType value except SuperLegends and
            // Ruins needs both HasPremier and HasPoke. The enum values are copied into a List so
            // Remove can be used. SuperLegends is removed so the board does not depend on itself.
            // Because the list comes from the enum, any BoardType value added later is required
            // automatically unless it is removed here.
            var levels = new List<BoardType>(EnumUtil.GetValues<BoardType>());
            levels.Remove(BoardType.SuperLegends);
            levels.Remove(BoardType.Ruins);
            foreach (BoardType key in levels) {
                var premier = score.HasPremier(key);
                var poke = score.HasPoke(key);
                // A board missing either flag fails the whole check. For example, HasPremier true
                // but HasPoke false on any one board returns false.
                if (!premier || !poke) {
                    return false;
                }
            }
            return true;
        }));
    }

    /// <summary>
    /// Finalizer that runs on the garbage collector's finalizer thread at an unspecified time after
    /// the manager becomes unreachable.
    /// </summary>
    ~LevelManager() {
        _levels.Clear();
    }

    /// <summary>
    /// Uses the dictionary indexer, so a BoardType that the constructor did not register throws
    /// KeyNotFoundException instead of returning null.
    /// </summary>
    public Level Get(BoardType type) {
        return _levels[type];
    }

    /// <summary>
    /// Returns a new list on each call, so callers may modify it without affecting others. Names
    /// are appended in the order of the calls below, and nothing here removes duplicates. The list
    /// covers Ruins and AncientPower but not the LegendTeams or SuperLegends boards.
    /// </summary>
    public static IList<PokeName> GetEveryNonLegendaryChar() {
        IList<PokeName> everyChar = new List<PokeName>();
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.Starters));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.Forest));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.Volcano));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.Riverside));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.RockHead));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.Ruins));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.Desert));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.BugContest));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.Dojo));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.BraveBirds));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.City));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.PowerPlant));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.Ocean));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.AncientPower));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.IceCavern));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.Safari));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.MetalHeroes));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.InnerPower));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.MistyTerrain));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.EeveeDex));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.Cave));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.SpookyMansion));
        everyChar.AddMany(BoardTheme.AllPossibleChars(BoardType.WyvernHill));
        return everyChar;
    }
}
