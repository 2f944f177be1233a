/*
 * Holds what a menu needs for one playable board. Its localized name and unlock hint are computed
 * once in the constructor from the board type and language. Availability, high score and capture
 * flags are not stored; they are fetched again on every property read from an injected callback
 * and a ScoreInfo. AcquiredCharsPercentage walks every character that can appear on the board and
 * checks each one in the Pokedex. Any language other than English falls back to Portuguese text. A
 * board type missing from the switches throws during construction.
 */
using System;

public class Level {
    private readonly BoardType _type;
    private readonly string _name;
    private readonly string _howToAcquire;
    /// <summary>
    /// This is evaluated on every read of Available, so the answer can change after construction
    /// without rebuilding the Level.
    /// </summary>
    private Func<bool> _available;
    /// <summary>
    /// Only AcquiredCharsPercentage reads this.
    /// </summary>
    private Pokedex _dex;
    /// <summary>
    /// HighScore, HasPoke and HasPremier query this with this level's _type.
    /// </summary>
    private ScoreInfo _score;

    /// <summary>
    /// Name and hint are fixed here, so a later change of language is not reflected until a new
    /// Level is built. An unmapped BoardType throws ArgumentOutOfRangeException from this
    /// constructor rather than on a later read.
    /// </summary>
    public Level(BoardType type, Pokedex dex, ScoreInfo score, Language language, Func<bool> available) {
        _type = type;
        _name = GetName(type, language);
        _howToAcquire = GetHowToDescription(type, language);
        _available = available;
        _dex = dex;
        _score = score;
    }

    /// <summary>
    /// Drops the references to the callback, dex and score when the object is finalized; the
    /// readonly fields are left as they are.
    /// </summary>
    ~Level() {
        _available = null;
        _dex = null;
        _score = null;
    }

    public BoardType Type {
        get {
            return _type;
        }
    }

    public string Name {
        get {
            return _name;
        }
    }

    /// <summary>
    /// This invokes the callback each time, so every read repeats whatever check the callback
    /// performs.
    /// </summary>
    public bool Available {
        get {
            return _available();
        }
    }

    public string HowToAcquire {
        get {
            return _howToAcquire;
        }
    }

    /// <summary>
    /// Delegates on each read, so the value reflects scores recorded after this Level was created.
    /// </summary>
    public int HighScore {
        get {
            return _score.GetHighScore(_type);
        }
    }

    /// <summary>
    /// Like HighScore, this asks ScoreInfo on every read instead of caching the answer.
    /// </summary>
    public bool HasPoke {
        get {
            return _score.HasPoke(_type);
        }
    }

    public bool HasPremier {
        get {
            return _score.HasPremier(_type);
        }
    }

    /// <summary>
    /// Counts acquired entries among all characters possible on this board and truncates toward
    /// zero. For example, 2 acquired out of 3 gives 66.66, which returns 66; all 3 give exactly
    /// 100.
    /// </summary>
    public int AcquiredCharsPercentage {
        get {
            // A float counter makes the division below fractional; with an int counter, any
            // partial count such as 2/3 would divide to 0.
            var acquired = 0f;
            var allChars = BoardTheme.AllPossibleChars(_type);
            foreach (PokeName pokeName in allChars) {
                // Each listed name is looked up in the Pokedex and counts once if its entry
                // reports Acquired; a name listed twice would count twice in both numerator and
                // denominator.
                if (_dex.Get(pokeName).Acquired) {
                    acquired++;
                }
            }
            // With an empty character list the division is 0f/0, which is NaN, and the result of
            // casting NaN to int is unspecified in C#.
            return (int)((acquired / allChars.Count) * 100f);
        }
    }

    /// <summary>
    /// Only English is matched explicitly; every other Language value gets the Portuguese hint, not
    /// only Portuguese itself.
    /// </summary>
    private string GetHowToDescription(BoardType type, Language language) {
        if (Language.English == language) {
            return GetHowToEnglish(type);
        }
        else {
            return GetHowToPortuguese(type);
        }
    }

    /// <summary>
    /// Returns the Portuguese unlock hint for each board. Starters has an empty hint, and
    /// LegendTeams and SuperLegends share one closing phrase rather than a list of captures.
    /// </summary>
    private string GetHowToPortuguese(BoardType type) {
        switch (type) {
            case BoardType.InnerPower:
                return "Capture Slowking, Solrock e Medicham.";
            case BoardType.IceCavern:
                return "Capture Lapras e Aurorus.";
            case BoardType.Ocean:
                return "Capture Pelipper, Masquerain e Slowbro.";
            case BoardType.Riverside:
                return "Capture 2 famílias completas de iniciais de água.";
            case BoardType.Safari:
                return "Capture Raichu, Golduck, Ambipom, Pinsir e Tauros.";
            case BoardType.Cave:
                return "Capture Lucario, Lickilicky, Kabutops, Gigalith e Ferrothorn.";
            case BoardType.Ruins:
                return "Capture Mew, Celebi OU Jirachi.";
            case BoardType.WyvernHill:
                return "Capture Ampharos, Kingdra, Tyrantrum, Flygon e Garchomp.";
            case BoardType.City:
                return "Capture Pidgeot, Machamp e Qwilfish.";
            case BoardType.Forest:
                return "Capture 2 famílias completas de iniciais de grama.";
            case BoardType.Desert:
                return "Capture Swampert, Gastrodon, Whiscash, Seismitoad e Quagsire.";
            case BoardType.PowerPlant:
                return "Capture Porygon-Z.";
            case BoardType.SpookyMansion:
                return "Capture Marowak, Shedinja, Rotom e Aegislash.";
            case BoardType.MistyTerrain:
                return "Capture Gardevoir e Carbink.";
            case BoardType.RockHead:
                return "Capture Regirock, Registeel OU Regice.";
            case BoardType.MetalHeroes:
                return "Capture Steelix e Scizor.";
            case BoardType.EeveeDex:
                return "Capture Milotic, Manectric, Heatmor, Zorua, Hypno, Cryogonal, Sunflora e Slurpuff.";
            case BoardType.Volcano:
                return "Capture 2 famílias completas de iniciais de fogo.";
            case BoardType.BugContest:
                return "Capture Volcarona.";
            case BoardType.Dojo:
                return "Capture Poliwrath e Breloom.";
            case BoardType.AncientPower:
                return "Capture todos os Unowns.";
            // The empty string means a caller showing this hint displays no text for the Starters
            // board.
            case BoardType.Starters:
                return string.Empty;
            case BoardType.BraveBirds:
                return "Capture Hawlucha, Tropius e Vivillon.";
            case BoardType.LegendTeams:
                return "Boa sorte!";
            case BoardType.SuperLegends:
                return "Boa sorte!";
            // Any BoardType without a case, including an integer cast to the enum, throws here.
            // Adding a board therefore means adding a case to all four switches, or construction
            // fails.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Mirrors GetHowToPortuguese case for case. The two must cover the same boards, or building a
    /// Level would succeed in one language and throw in the other.
    /// </summary>
    private string GetHowToEnglish(BoardType type) {
        switch (type) {
            case BoardType.InnerPower:
                return "Capture Slowking, Solrock and Medicham.";
            case BoardType.IceCavern:
                return "Capture Lapras and Aurorus.";
            case BoardType.Ocean:
                return "Capture Pelipper, Masquerain and Slowbro.";
            case BoardType.Riverside:
                return "Capture 2 water Starters's complete families.";
            case BoardType.Safari:
                return "Capture Raichu, Golduck, Ambipom, Pinsir and Tauros.";
            case BoardType.Cave:
                return "Capture Lucario, Lickilicky, Kabutops, Gigalith and Ferrothorn.";
            case BoardType.Ruins:
                return "Capture Mew, Celebi OR Jirachi.";
            case BoardType.WyvernHill:
                return "Capture Ampharos, Kingdra, Tyrantrum, Flygon and Garchomp.";
            case BoardType.City:
                return "Capture Pidgeot, Machamp and Qwilfish.";
            case BoardType.Forest:
                return "Capture 2 grass Starters's complete families.";
            case BoardType.Desert:
                return "Capture Swampert, Gastrodon, Whiscash, Seismitoad and Quagsire.";
            case BoardType.PowerPlant:
                return "Capture Porygon-Z.";
            case BoardType.SpookyMansion:
                return "Capture Marowak, Shedinja, Rotom and Aegislash.";
            case BoardType.MistyTerrain:
                return "Capture Gardevoir and Carbink.";
            case BoardType.RockHead:
                return "Capture Regirock, Registeel OR Regice.";
            case BoardType.MetalHeroes:
                return "Capture Steelix and Scizor.";
            case BoardType.EeveeDex:
                return "Capture Milotic, Manectric, Heatmor, Zorua, Hypno, Cryogonal, Sunflora and Slurpuff.";
            case BoardType.Volcano:
                return "Capture 2 fire Starters's complete families.";
            case BoardType.BugContest:
                return "Capture Volcarona.";
            case BoardType.Dojo:
                return "Capture Poliwrath and Breloom.";
            case BoardType.AncientPower:
                return "Capture all the Unowns.";
            case BoardType.Starters:
                return string.Empty;
            case BoardType.BraveBirds:
                return "Capture Hawlucha, Tropius and Vivillon.";
            case BoardType.LegendTeams:
                return "Do your best!";
            case BoardType.SuperLegends:
                return "Do your best!";
            // Unlike the name switches, this exception is created without passing the type.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Static, unlike the hint helpers, because it reads no instance state; it uses the same rule
    /// of English or else Portuguese.
    /// </summary>
    private static string GetName(BoardType type, Language language) {
        if (Language.English == language) {
            return GetEnglishName(type);
        }
        else {
            return GetPortugueseName(type);
        }
    }

    /// <summary>
    /// Portuguese display name for each board; several contain accented characters.
    /// </summary>
    private static string GetPortugueseName(BoardType type) {
        switch (type) {
            case BoardType.InnerPower:
                return "Poder Interno";
            case BoardType.IceCavern:
                return "Caverna de Gelo";
            case BoardType.Ocean:
                return "Oceano";
            case BoardType.Riverside:
                return "Margem de Rio";
            case BoardType.Safari:
                return "Safari";
            case BoardType.Cave:
                return "Caverna";
            case BoardType.Ruins:
                return "Ruinas";
            case BoardType.WyvernHill:
                return "Colina dos Dragões";
            case BoardType.City:
                return "Cidade";
            case BoardType.Forest:
                return "Floresta";
            case BoardType.Desert:
                return "Deserto";
            case BoardType.PowerPlant:
                return "Central Elétrica";
            case BoardType.SpookyMansion:
                return "Mansão Assombrada";
            case BoardType.MistyTerrain:
                return "Campo em Brumas";
            case BoardType.RockHead:
                return "Cabeça Dura";
            case BoardType.MetalHeroes:
                return "Heróis de Metal";
            case BoardType.EeveeDex:
                return "Eevee Dex";
            case BoardType.Volcano:
                return "Vulcão";
            case BoardType.BugContest:
                return "Disputa de Insetos";
            case BoardType.Dojo:
                return "Dojo";
            case BoardType.AncientPower:
                return "Poder Antigo";
            case BoardType.Starters:
                return "Iniciais";
            case BoardType.BraveBirds:
                return "Fúria dos Pássaros";
            case BoardType.LegendTeams:
                return "Times Lendários";
            case BoardType.SuperLegends:
                return "Super Lendários";
            default:
                // The single-string ArgumentOutOfRangeException constructor treats the type's name
                // as the parameter name.
                throw new ArgumentOutOfRangeException(type.ToString());
        }
    }

    /// <summary>
    /// English display names, covering the same 25 boards as the other three switches.
    /// </summary>
    private static string GetEnglishName(BoardType type) {
        switch (type) {
            case BoardType.InnerPower:
                return "Inner Power";
            case BoardType.IceCavern:
                return "Ice Cavern";
            case BoardType.Ocean:
                return "Ocean";
            case BoardType.Riverside:
                return "Riverside";
            case BoardType.Safari:
                return "Safari";
            case BoardType.Cave:
                return "Cave";
            case BoardType.Ruins:
                return "Ruins";
            case BoardType.WyvernHill:
                return "Wyvern Hill";
            case BoardType.City:
                return "City";
            case BoardType.Forest:
                return "Forest";
            case BoardType.Desert:
                return "Desert";
            case BoardType.PowerPlant:
                return "Power Plant";
            case BoardType.SpookyMansion:
                return "Spooky Mansion";
            case BoardType.MistyTerrain:
                return "Misty Terrain";
            case BoardType.RockHead:
                return "Rock Head";
            case BoardType.MetalHeroes:
                return "Metal Heroes";
            case BoardType.EeveeDex:
                return "Eevee Dex";
            case BoardType.Volcano:
                return "Volcano";
            case BoardType.BugContest:
                return "Bug Contest";
            case BoardType.Dojo:
                return "Dojo";
            case BoardType.AncientPower:
                return "Ancient Power";
            case BoardType.Starters:
                return "Starters";
            case BoardType.BraveBirds:
                return "Brave Birds";
            case BoardType.LegendTeams:
                return "Legend Teams";
            case BoardType.SuperLegends:
                return "Super Legends";
            default:
                throw new ArgumentOutOfRangeException(type.ToString());
        }
    }
}
