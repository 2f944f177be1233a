/*
 * Keeps per-species stats for the player, built from saved UserData and updated from match
 * results, next to a static table of species families. Construction first runs two consistency
 * checks: AssertFamilies checks the static Families table and AssertAllUsedChars checks the board
 * themes. It then walks every PokeName value in enum order and pairs each with the data.stats
 * entry at the same index, throwing if the names disagree. After that an instance answers lookups
 * through Get and HasCharacter, folds a match's broken quantities into the stats with
 * AddBoardStats, and returns the stats as an array through ExportStats. Families is filled once by
 * LoadFamilies, no later than its first read, and every instance and static caller reads that same
 * table.
 */
using System.Collections.Generic;
using System;
using Util;

/// <summary>
/// Once constructed, an instance holds exactly one stats entry for each defined PokeName value, and
/// every lookup method relies on that being complete.
/// </summary>
public class Pokedex
{


    /// <summary>
    /// Filled only in the constructor. No other method here adds or removes keys, so the key set
    /// stays fixed at one per enum value.
    /// </summary>
    private IDictionary<PokeName, PokemonStats> _stats;

    /// <summary>
    /// Expects data.stats to hold one entry per PokeName, in the order Enum.GetValues yields them,
    /// which is sorted by underlying value. Both checks run before any saved stats are read, so a
    /// broken families table or board roster stops construction even when the saved data is fine. A
    /// shorter array throws an index exception partway through the walk. Extra trailing entries are
    /// never read.
    /// </summary>
    public Pokedex(UserData data)
    {
        // Families is a static field filled no later than its first read, so this call already
        // sees the full table from LoadFamilies.
        AssertFamilies();
        AssertAllUsedChars();

        // The dictionary is created fresh for each construction, so two Pokedex instances built
        // from different UserData never share a dictionary.
        _stats = new Dictionary<PokeName, PokemonStats>();
        // The lambda below captures this counter and advances it once per species, so it doubles
        // as the index into data.stats. For example, the third enum value visited reads
        // data.stats[2].
        var count = 0;
        IterateSpecies(name =>
        {
            var stats = data.stats[count];
            // Catches saved data that is out of step with the enum. If a species were inserted
            // into the middle of PokeName, every later index would pair with the wrong stats. The
            // assert throws on the first mismatch instead of storing misaligned entries.
            NUnit.Framework.Assert.AreEqual(name, stats.Name);
            // Dictionary.Add throws on a key that is already present, so a PokeName value visited
            // twice would stop construction here rather than overwrite the earlier entry.
            _stats.Add(name, stats);
            count++;
        });
    }

    /// <summary>
    /// Builds a new array sized to the dictionary's count and fills it in the dictionary's key
    /// enumeration order. If the result is later passed back as data.stats, the constructor's name
    /// check requires the entries to come out in enum order, or that constructor throws.
    /// </summary>
    public PokemonStats[] ExportStats()
    {
        var exported = new PokemonStats[_stats.Count];
        // The counter rises once per key and the array length comes from the same dictionary, so
        // it ends equal to exported.Length with no empty or overrun slot.
        int i = 0;
        foreach (var name in _stats.Keys)
        {
            exported[i++] = _stats[name];
        }
        return exported;
    }

    /// <summary>
    /// The Dictionary indexer throws KeyNotFoundException for a missing key. Because the
    /// constructor adds every defined PokeName, that only happens for an integer cast to PokeName
    /// that matches no member.
    /// </summary>
    public PokemonStats Get(PokeName name)
    {
        return _stats[name];
    }

    /// <summary>
    /// It is static, so it runs without any saved data. The constructor relies on it to fix the
    /// order in which stats are matched, and any caller gets the same Enum.GetValues order.
    /// </summary>
    public static void IterateSpecies(Action<PokeName> action)
    {
        // GetValues returns an untyped Array, so the foreach below casts each element back to
        // PokeName.
        var names = Enum.GetValues(typeof(PokeName));
        foreach (PokeName name in names)
        {
            action(name);
        }
    }

    /// <summary>
    /// Returns the static Families table read through an instance, not anything derived from this
    /// instance's stats. The result is the same whichever Pokedex is asked.
    /// </summary>
    public ArrayListMultimap<PokeName, PokeName> GetFamilies()
    {
        return Families;
    }

    /// <summary>
    /// Reports the stored Acquired flag for one species. AddBoardStats can turn it true during a
    /// match, and a name missing from the dictionary throws the same way as in Get.
    /// </summary>
    public bool HasCharacter(PokeName pokemon)
    {
        return _stats[pokemon].Acquired;
    }

    /// <param name="stats"> The post match stats of a match.</param>
    /// <returns> The characters that became acquired through this match.</returns>
    public IList<PokeName> AddBoardStats(PostMatchStats stats)
    {
        // Collects only the names whose Acquired flag goes from false to true during this call, so
        // a species already acquired before the match is never reported again.
        IList<PokeName> newlyAcquiredChars = new List<PokeName>();
        var occurredChar = stats.OccurredChars;
        // Only the characters the match reports are visited; species absent from the match keep
        // their stats unchanged. An empty OccurredChars returns an empty list.
        foreach (var name in occurredChar)
        {
            // Throws KeyNotFoundException if the match reports a name that is not in the
            // dictionary.
            var pokemonStat = _stats[name];
            // The flag is read before AddBrokenQuantity because that call can change Acquired.
            // Comparing it with the value afterwards is what detects the transition.
            bool hadBefore = pokemonStat.Acquired;
            pokemonStat.AddBrokenQuantity(stats.GetQuantity(name));
            // For example, false before and true after adds the name; true before and after skips
            // it; false before and after also skips it.
            if (pokemonStat.Acquired && !hadBefore)
            {
                newlyAcquiredChars.Add(name);
            }
        }
        // Names appear in the order OccurredChars yields them, which is the order they became
        // acquired within this call.
        return newlyAcquiredChars;
    }

    /// <summary>
    /// Assigned from LoadFamilies during type initialization, so AssertFamilies, GetFamilies and
    /// static callers all read the same filled table.
    /// </summary>
    public static ArrayListMultimap<PokeName, PokeName> Families = LoadFamilies();

    /// <summary>
    /// Each Put call passes the family key and then the full member list, which repeats the key as
    /// its first element, and AssertFamilies depends on that repetition. Members keep the order
    /// written here. The list is flat: it records who belongs to a family, not which member follows
    /// which.
    /// </summary>
    private static ArrayListMultimap<PokeName, PokeName> LoadFamilies()
    {
        // For example, the Bulbasaur call gives key Bulbasaur and list [Bulbasaur, Ivysaur,
        // Venusaur, MegaVenusaur].
        var map = new ArrayListMultimap<PokeName, PokeName>();
        // Mega forms are ordinary members of the list; here MegaVenusaur sits at index 3, after
        // the three base species.
        map.Put(PokeName.Bulbasaur, PokeName.Bulbasaur, PokeName.Ivysaur, PokeName.Venusaur, PokeName.MegaVenusaur);
        // A family can hold several end members side by side: MegaCharizardX and MegaCharizardY
        // sit at indexes 3 and 4, and nothing marks them as alternatives to each other.
        map.Put(PokeName.Charmander, PokeName.Charmander, PokeName.Charmeleon, PokeName.Charizard, PokeName.MegaCharizardX, PokeName.MegaCharizardY);
        map.Put(PokeName.Squirtle, PokeName.Squirtle, PokeName.Wartortle, PokeName.Blastoise, PokeName.MegaBlastoise);
        // Not every list ends in a mega form; this one stops at Butterfree, with three members.
        map.Put(PokeName.Caterpie, PokeName.Caterpie, PokeName.Metapod, PokeName.Butterfree);
        map.Put(PokeName.Weedle, PokeName.Weedle, PokeName.Kakuna, PokeName.Beedrill, PokeName.MegaBeedrill);
        map.Put(PokeName.Pidgey, PokeName.Pidgey, PokeName.Pidgeotto, PokeName.Pidgeot, PokeName.MegaPidgeot);
        map.Put(PokeName.Rattata, PokeName.Rattata, PokeName.Raticate);
        map.Put(PokeName.Spearow, PokeName.Spearow, PokeName.Fearow);
        map.Put(PokeName.Ekans, PokeName.Ekans, PokeName.Arbok);
        // The key is whichever member is written first, here Pichu, so Pikachu is not a key and
        // can only be found inside Pichu's list.
        map.Put(PokeName.Pichu, PokeName.Pichu, PokeName.Pikachu, PokeName.Raichu);
        map.Put(PokeName.Sandshrew, PokeName.Sandshrew, PokeName.Sandslash);
        map.Put(PokeName.NidoranF, PokeName.NidoranF, PokeName.Nidorina, PokeName.Nidoqueen);
        map.Put(PokeName.NidoranM, PokeName.NidoranM, PokeName.Nidorino, PokeName.Nidoking);
        map.Put(PokeName.Cleffa, PokeName.Cleffa, PokeName.Clefairy, PokeName.Clefable);
        map.Put(PokeName.Vulpix, PokeName.Vulpix, PokeName.Ninetales);
        map.Put(PokeName.Igglybuff, PokeName.Igglybuff, PokeName.Jigglypuff, PokeName.Wigglytuff);
        map.Put(PokeName.Zubat, PokeName.Zubat, PokeName.Golbat, PokeName.Crobat);
        // Vileplume and Bellossom both follow Gloom in one flat four-member list, so no branch
        // information is kept.
        map.Put(PokeName.Oddish, PokeName.Oddish, PokeName.Gloom, PokeName.Vileplume, PokeName.Bellossom);
        map.Put(PokeName.Paras, PokeName.Paras, PokeName.Parasect);
        map.Put(PokeName.Venonat, PokeName.Venonat, PokeName.Venomoth);
        map.Put(PokeName.Diglett, PokeName.Diglett, PokeName.Dugtrio);
        map.Put(PokeName.Meowth, PokeName.Meowth, PokeName.Persian);
        map.Put(PokeName.Psyduck, PokeName.Psyduck, PokeName.Golduck);
        map.Put(PokeName.Mankey, PokeName.Mankey, PokeName.Primeape);
        map.Put(PokeName.Growlithe, PokeName.Growlithe, PokeName.Arcanine);
        map.Put(PokeName.Poliwag, PokeName.Poliwag, PokeName.Poliwhirl, PokeName.Poliwrath, PokeName.Politoed);
        map.Put(PokeName.Abra, PokeName.Abra, PokeName.Kadabra, PokeName.Alakazam, PokeName.MegaAlakazam);
        map.Put(PokeName.Machop, PokeName.Machop, PokeName.Machoke, PokeName.Machamp);
        map.Put(PokeName.Bellsprout, PokeName.Bellsprout, PokeName.Weepinbell, PokeName.Victreebel);
        map.Put(PokeName.Tentacool, PokeName.Tentacool, PokeName.Tentacruel);
        map.Put(PokeName.Geodude, PokeName.Geodude, PokeName.Graveler, PokeName.Golem);
        map.Put(PokeName.Ponyta, PokeName.Ponyta, PokeName.Rapidash);
        // Members keep the written order, so MegaSlowbro sits at index 2, between Slowbro and
        // Slowking.
        map.Put(PokeName.Slowpoke, PokeName.Slowpoke, PokeName.Slowbro, PokeName.MegaSlowbro, PokeName.Slowking);
        map.Put(PokeName.Magnemite, PokeName.Magnemite, PokeName.Magneton, PokeName.Magnezone);
        // A single-member family still repeats its key, giving a list of length one whose index 0
        // satisfies AssertFamilies.
        map.Put(PokeName.Farfetchd, PokeName.Farfetchd);
        map.Put(PokeName.Doduo, PokeName.Doduo, PokeName.Dodrio);
        map.Put(PokeName.Seel, PokeName.Seel, PokeName.Dewgong);
        map.Put(PokeName.Grimer, PokeName.Grimer, PokeName.Muk);
        map.Put(PokeName.Shellder, PokeName.Shellder, PokeName.Cloyster);
        map.Put(PokeName.Gastly, PokeName.Gastly, PokeName.Haunter, PokeName.Gengar, PokeName.MegaGengar);
        map.Put(PokeName.Onix, PokeName.Onix, PokeName.Steelix, PokeName.MegaSteelix);
        map.Put(PokeName.Drowzee, PokeName.Drowzee, PokeName.Hypno);
        map.Put(PokeName.Krabby, PokeName.Krabby, PokeName.Kingler);
        map.Put(PokeName.Exeggcute, PokeName.Exeggcute, PokeName.Exeggutor);
        map.Put(PokeName.Cubone, PokeName.Cubone, PokeName.Marowak);
        map.Put(PokeName.Tyrogue, PokeName.Tyrogue, PokeName.Hitmonlee, PokeName.Hitmonchan, PokeName.Hitmontop);
        map.Put(PokeName.Lickitung, PokeName.Lickitung, PokeName.Lickilicky);
        map.Put(PokeName.Koffing, PokeName.Koffing, PokeName.Weezing);
        map.Put(PokeName.Rhyhorn, PokeName.Rhyhorn, PokeName.Rhydon, PokeName.Rhyperior);
        map.Put(PokeName.Happiny, PokeName.Happiny, PokeName.Chansey, PokeName.Blissey);
        map.Put(PokeName.Tangela, PokeName.Tangela, PokeName.Tangrowth);
        map.Put(PokeName.Kangaskhan, PokeName.Kangaskhan, PokeName.MegaKangaskhan);
        map.Put(PokeName.Horsea, PokeName.Horsea, PokeName.Seadra, PokeName.Kingdra);
        map.Put(PokeName.Goldeen, PokeName.Goldeen, PokeName.Seaking);
        map.Put(PokeName.Staryu, PokeName.Staryu, PokeName.Starmie);
        map.Put(PokeName.MimeJr, PokeName.MimeJr, PokeName.MrMime);
        map.Put(PokeName.Scyther, PokeName.Scyther, PokeName.Scizor, PokeName.MegaScizor);
        map.Put(PokeName.Smoochum, PokeName.Smoochum, PokeName.Jynx);
        map.Put(PokeName.Elekid, PokeName.Elekid, PokeName.Electabuzz, PokeName.Electivire);
        map.Put(PokeName.Magby, PokeName.Magby, PokeName.Magmar, PokeName.Magmortar);
        map.Put(PokeName.Pinsir, PokeName.Pinsir, PokeName.MegaPinsir);
        map.Put(PokeName.Tauros, PokeName.Tauros);
        map.Put(PokeName.Magikarp, PokeName.Magikarp, PokeName.Gyarados, PokeName.MegaGyarados);
        map.Put(PokeName.Lapras, PokeName.Lapras);
        map.Put(PokeName.Ditto, PokeName.Ditto);
        // Eevee is its own one-member family, and each of the next eight species is a separate
        // key, so none of them appear in Eevee's list.
        map.Put(PokeName.Eevee, PokeName.Eevee);
        map.Put(PokeName.Vaporeon, PokeName.Vaporeon);
        map.Put(PokeName.Jolteon, PokeName.Jolteon);
        map.Put(PokeName.Flareon, PokeName.Flareon);
        map.Put(PokeName.Umbreon, PokeName.Umbreon);
        map.Put(PokeName.Espeon, PokeName.Espeon);
        map.Put(PokeName.Glaceon, PokeName.Glaceon);
        map.Put(PokeName.Leafeon, PokeName.Leafeon);
        map.Put(PokeName.Sylveon, PokeName.Sylveon);
        map.Put(PokeName.Porygon, PokeName.Porygon, PokeName.Porygon2, PokeName.PorygonZ);
        map.Put(PokeName.Omanyte, PokeName.Omanyte, PokeName.Omastar);
        map.Put(PokeName.Kabuto, PokeName.Kabuto, PokeName.Kabutops);
        map.Put(PokeName.Aerodactyl, PokeName.Aerodactyl, PokeName.MegaAerodactyl);
        map.Put(PokeName.Munchlax, PokeName.Munchlax, PokeName.Snorlax);
        map.Put(PokeName.Articuno, PokeName.Articuno);
        map.Put(PokeName.Zapdos, PokeName.Zapdos);
        map.Put(PokeName.Moltres, PokeName.Moltres);
        map.Put(PokeName.Dratini, PokeName.Dratini, PokeName.Dragonair, PokeName.Dragonite);
        // Both mega entries follow the base member directly, at indexes 1 and 2.
        map.Put(PokeName.Mewtwo, PokeName.Mewtwo, PokeName.MegaMewtwoX, PokeName.MegaMewtwoY);
        map.Put(PokeName.Mew, PokeName.Mew);
        map.Put(PokeName.Chikorita, PokeName.Chikorita, PokeName.Bayleef, PokeName.Meganium);
        map.Put(PokeName.Cyndaquil, PokeName.Cyndaquil, PokeName.Quilava, PokeName.Typhlosion);
        map.Put(PokeName.Totodile, PokeName.Totodile, PokeName.Croconaw, PokeName.Feraligatr);
        map.Put(PokeName.Sentret, PokeName.Sentret, PokeName.Furret);
        map.Put(PokeName.Hoothoot, PokeName.Hoothoot, PokeName.Noctowl);
        map.Put(PokeName.Ledyba, PokeName.Ledyba, PokeName.Ledian);
        map.Put(PokeName.Spinarak, PokeName.Spinarak, PokeName.Ariados);
        map.Put(PokeName.Chinchou, PokeName.Chinchou, PokeName.Lanturn);
        map.Put(PokeName.Togepi, PokeName.Togepi, PokeName.Togetic, PokeName.Togekiss);
        map.Put(PokeName.Natu, PokeName.Natu, PokeName.Xatu);
        map.Put(PokeName.Mareep, PokeName.Mareep, PokeName.Flaaffy, PokeName.Ampharos, PokeName.MegaAmpharos);
        map.Put(PokeName.Azurill, PokeName.Azurill, PokeName.Marill, PokeName.Azumarill);
        map.Put(PokeName.Bonsly, PokeName.Bonsly, PokeName.Sudowoodo);
        map.Put(PokeName.Hoppip, PokeName.Hoppip, PokeName.Skiploom, PokeName.Jumpluff);
        map.Put(PokeName.Aipom, PokeName.Aipom, PokeName.Ambipom);
        map.Put(PokeName.Sunkern, PokeName.Sunkern, PokeName.Sunflora);
        map.Put(PokeName.Yanma, PokeName.Yanma, PokeName.Yanmega);
        map.Put(PokeName.Wooper, PokeName.Wooper, PokeName.Quagsire);
        map.Put(PokeName.Murkrow, PokeName.Murkrow, PokeName.Honchkrow);
        map.Put(PokeName.Misdreavus, PokeName.Misdreavus, PokeName.Mismagius);
        map.Put(PokeName.Wynaut, PokeName.Wynaut, PokeName.Wobbuffet);
        map.Put(PokeName.Girafarig, PokeName.Girafarig);
        map.Put(PokeName.Pineco, PokeName.Pineco, PokeName.Forretress);
        map.Put(PokeName.Dunsparce, PokeName.Dunsparce);
        map.Put(PokeName.Gligar, PokeName.Gligar, PokeName.Gliscor);
        map.Put(PokeName.Snubbull, PokeName.Snubbull, PokeName.Granbull);
        map.Put(PokeName.Qwilfish, PokeName.Qwilfish);
        map.Put(PokeName.Shuckle, PokeName.Shuckle);
        map.Put(PokeName.Heracross, PokeName.Heracross, PokeName.MegaHeracross);
        map.Put(PokeName.Sneasel, PokeName.Sneasel, PokeName.Weavile);
        map.Put(PokeName.Teddiursa, PokeName.Teddiursa, PokeName.Ursaring);
        map.Put(PokeName.Slugma, PokeName.Slugma, PokeName.Magcargo);
        map.Put(PokeName.Swinub, PokeName.Swinub, PokeName.Piloswine, PokeName.Mamoswine);
        map.Put(PokeName.Corsola, PokeName.Corsola);
        map.Put(PokeName.Remoraid, PokeName.Remoraid, PokeName.Octillery);
        map.Put(PokeName.Delibird, PokeName.Delibird);
        map.Put(PokeName.Mantyke, PokeName.Mantyke, PokeName.Mantine);
        map.Put(PokeName.Skarmory, PokeName.Skarmory);
        map.Put(PokeName.Houndour, PokeName.Houndour, PokeName.Houndoom, PokeName.MegaHoundoom);
        map.Put(PokeName.Phanpy, PokeName.Phanpy, PokeName.Donphan);
        map.Put(PokeName.Stantler, PokeName.Stantler);
        map.Put(PokeName.Smeargle, PokeName.Smeargle);
        map.Put(PokeName.Miltank, PokeName.Miltank);
        map.Put(PokeName.Raikou, PokeName.Raikou);
        map.Put(PokeName.Entei, PokeName.Entei);
        map.Put(PokeName.Suicune, PokeName.Suicune);
        map.Put(PokeName.Larvitar, PokeName.Larvitar, PokeName.Pupitar, PokeName.Tyranitar, PokeName.MegaTyranitar);
        map.Put(PokeName.Lugia, PokeName.Lugia);
        map.Put(PokeName.Hooh, PokeName.Hooh);
        map.Put(PokeName.Celebi, PokeName.Celebi);
        map.Put(PokeName.Treecko, PokeName.Treecko, PokeName.Grovyle, PokeName.Sceptile, PokeName.MegaSceptile);
        map.Put(PokeName.Torchic, PokeName.Torchic, PokeName.Combusken, PokeName.Blaziken, PokeName.MegaBlaziken);
        map.Put(PokeName.Mudkip, PokeName.Mudkip, PokeName.Marshtomp, PokeName.Swampert, PokeName.MegaSwampert);
        map.Put(PokeName.Poochyena, PokeName.Poochyena, PokeName.Mightyena);
        map.Put(PokeName.Zigzagoon, PokeName.Zigzagoon, PokeName.Linoone);
        // Five members in a flat list; Silcoon and Cascoon at indexes 1 and 2 both come before
        // Beautifly and Dustox.
        map.Put(PokeName.Wurmple, PokeName.Wurmple, PokeName.Silcoon, PokeName.Cascoon, PokeName.Beautifly, PokeName.Dustox);
        map.Put(PokeName.Lotad, PokeName.Lotad, PokeName.Lombre, PokeName.Ludicolo);
        map.Put(PokeName.Seedot, PokeName.Seedot, PokeName.Nuzleaf, PokeName.Shiftry);
        map.Put(PokeName.Taillow, PokeName.Taillow, PokeName.Swellow);
        map.Put(PokeName.Wingull, PokeName.Wingull, PokeName.Pelipper);
        // This list has six members: MegaGardevoir at index 3 follows Gardevoir, and Gallade and
        // MegaGallade take indexes 4 and 5. Position alone does not say which mega form belongs to
        // which member.
        map.Put(PokeName.Ralts, PokeName.Ralts, PokeName.Kirlia, PokeName.Gardevoir, PokeName.MegaGardevoir, PokeName.Gallade, PokeName.MegaGallade);
        map.Put(PokeName.Surskit, PokeName.Surskit, PokeName.Masquerain);
        map.Put(PokeName.Shroomish, PokeName.Shroomish, PokeName.Breloom);
        map.Put(PokeName.Slakoth, PokeName.Slakoth, PokeName.Vigoroth, PokeName.Slaking);
        map.Put(PokeName.Nincada, PokeName.Nincada, PokeName.Ninjask, PokeName.Shedinja);
        map.Put(PokeName.Whismur, PokeName.Whismur, PokeName.Loudred, PokeName.Exploud);
        map.Put(PokeName.Makuhita, PokeName.Makuhita, PokeName.Hariyama);
        map.Put(PokeName.Nosepass, PokeName.Nosepass, PokeName.Probopass);
        map.Put(PokeName.Skitty, PokeName.Skitty, PokeName.Delcatty);
        map.Put(PokeName.Sableye, PokeName.Sableye, PokeName.MegaSableye);
        map.Put(PokeName.Mawile, PokeName.Mawile, PokeName.MegaMawile);
        map.Put(PokeName.Aron, PokeName.Aron, PokeName.Lairon, PokeName.Aggron, PokeName.MegaAggron);
        map.Put(PokeName.Meditite, PokeName.Meditite, PokeName.Medicham, PokeName.MegaMedicham);
        map.Put(PokeName.Electrike, PokeName.Electrike, PokeName.Manectric, PokeName.MegaManectric);
        map.Put(PokeName.Plusle, PokeName.Plusle);
        map.Put(PokeName.Minun, PokeName.Minun);
        map.Put(PokeName.Volbeat, PokeName.Volbeat);
        map.Put(PokeName.Illumise, PokeName.Illumise);
        map.Put(PokeName.Budew, PokeName.Budew, PokeName.Roselia, PokeName.Roserade);
        map.Put(PokeName.Gulpin, PokeName.Gulpin, PokeName.Swalot);
        map.Put(PokeName.Carvanha, PokeName.Carvanha, PokeName.Sharpedo, PokeName.MegaSharpedo);
        map.Put(PokeName.Wailmer, PokeName.Wailmer, PokeName.Wailord);
        map.Put(PokeName.Numel, PokeName.Numel, PokeName.Camerupt, PokeName.MegaCamerupt);
        map.Put(PokeName.Torkoal, PokeName.Torkoal);
        map.Put(PokeName.Spoink, PokeName.Spoink, PokeName.Grumpig);
        map.Put(PokeName.Spinda, PokeName.Spinda);
        map.Put(PokeName.Trapinch, PokeName.Trapinch, PokeName.Vibrava, PokeName.Flygon);
        map.Put(PokeName.Cacnea, PokeName.Cacnea, PokeName.Cacturne);
        map.Put(PokeName.Swablu, PokeName.Swablu, PokeName.Altaria, PokeName.MegaAltaria);
        map.Put(PokeName.Zangoose, PokeName.Zangoose);
        map.Put(PokeName.Seviper, PokeName.Seviper);
        map.Put(PokeName.Lunatone, PokeName.Lunatone);
        map.Put(PokeName.Solrock, PokeName.Solrock);
        map.Put(PokeName.Barboach, PokeName.Barboach, PokeName.Whiscash);
        map.Put(PokeName.Corphish, PokeName.Corphish, PokeName.Crawdaunt);
        map.Put(PokeName.Baltoy, PokeName.Baltoy, PokeName.Claydol);
        map.Put(PokeName.Lileep, PokeName.Lileep, PokeName.Cradily);
        map.Put(PokeName.Anorith, PokeName.Anorith, PokeName.Armaldo);
        map.Put(PokeName.Feebas, PokeName.Feebas, PokeName.Milotic);
        map.Put(PokeName.Castform, PokeName.Castform);
        map.Put(PokeName.Kecleon, PokeName.Kecleon);
        map.Put(PokeName.Shuppet, PokeName.Shuppet, PokeName.Banette, PokeName.MegaBanette);
        map.Put(PokeName.Duskull, PokeName.Duskull, PokeName.Dusclops, PokeName.Dusknoir);
        map.Put(PokeName.Tropius, PokeName.Tropius);
        map.Put(PokeName.Chingling, PokeName.Chingling, PokeName.Chimecho);
        map.Put(PokeName.Absol, PokeName.Absol, PokeName.MegaAbsol);
        // MegaGlalie at index 2 comes before Froslass at index 3, again by written order only.
        map.Put(PokeName.Snorunt, PokeName.Snorunt, PokeName.Glalie, PokeName.MegaGlalie, PokeName.Froslass);
        map.Put(PokeName.Spheal, PokeName.Spheal, PokeName.Sealeo, PokeName.Walrein);
        map.Put(PokeName.Clamperl, PokeName.Clamperl, PokeName.Huntail, PokeName.Gorebyss);
        map.Put(PokeName.Relicanth, PokeName.Relicanth);
        map.Put(PokeName.Luvdisc, PokeName.Luvdisc);
        map.Put(PokeName.Bagon, PokeName.Bagon, PokeName.Shelgon, PokeName.Salamence, PokeName.MegaSalamence);
        map.Put(PokeName.Beldum, PokeName.Beldum, PokeName.Metang, PokeName.Metagross, PokeName.MegaMetagross);
        map.Put(PokeName.Latias, PokeName.Latias, PokeName.MegaLatias);
        map.Put(PokeName.Latios, PokeName.Latios, PokeName.MegaLatios);
        map.Put(PokeName.Kyogre, PokeName.Kyogre);
        map.Put(PokeName.Groudon, PokeName.Groudon);
        map.Put(PokeName.Rayquaza, PokeName.Rayquaza, PokeName.MegaRayquaza);
        map.Put(PokeName.Jirachi, PokeName.Jirachi);
        map.Put(PokeName.Deoxys, PokeName.Deoxys);
        map.Put(PokeName.Turtwig, PokeName.Turtwig, PokeName.Grotle, PokeName.Torterra);
        map.Put(PokeName.Chimchar, PokeName.Chimchar, PokeName.Monferno, PokeName.Infernape);
        map.Put(PokeName.Piplup, PokeName.Piplup, PokeName.Prinplup, PokeName.Empoleon);
        map.Put(PokeName.Starly, PokeName.Starly, PokeName.Staravia, PokeName.Staraptor);
        map.Put(PokeName.Bidoof, PokeName.Bidoof, PokeName.Bibarel);
        map.Put(PokeName.Kricketot, PokeName.Kricketot, PokeName.Kricketune);
        map.Put(PokeName.Shinx, PokeName.Shinx, PokeName.Luxio, PokeName.Luxray);
        map.Put(PokeName.Cranidos, PokeName.Cranidos, PokeName.Rampardos);
        map.Put(PokeName.Shieldon, PokeName.Shieldon, PokeName.Bastiodon);
        map.Put(PokeName.Burmy, PokeName.Burmy, PokeName.Wormadam, PokeName.Mothim);
        map.Put(PokeName.Combee, PokeName.Combee, PokeName.Vespiquen);
        map.Put(PokeName.Pachirisu, PokeName.Pachirisu);
        map.Put(PokeName.Buizel, PokeName.Buizel, PokeName.Floatzel);
        map.Put(PokeName.Cherubi, PokeName.Cherubi, PokeName.Cherrim);
        map.Put(PokeName.Shellos, PokeName.Shellos, PokeName.Gastrodon);
        map.Put(PokeName.Drifloon, PokeName.Drifloon, PokeName.Drifblim);
        map.Put(PokeName.Buneary, PokeName.Buneary, PokeName.Lopunny, PokeName.MegaLopunny);
        map.Put(PokeName.Glameow, PokeName.Glameow, PokeName.Purugly);
        map.Put(PokeName.Stunky, PokeName.Stunky, PokeName.Skuntank);
        map.Put(PokeName.Bronzor, PokeName.Bronzor, PokeName.Bronzong);
        map.Put(PokeName.Chatot, PokeName.Chatot);
        map.Put(PokeName.Spiritomb, PokeName.Spiritomb);
        map.Put(PokeName.Gible, PokeName.Gible, PokeName.Gabite, PokeName.Garchomp, PokeName.MegaGarchomp);
        map.Put(PokeName.Riolu, PokeName.Riolu, PokeName.Lucario, PokeName.MegaLucario);
        map.Put(PokeName.Hippopotas, PokeName.Hippopotas, PokeName.Hippowdon);
        map.Put(PokeName.Skorupi, PokeName.Skorupi, PokeName.Drapion);
        map.Put(PokeName.Croagunk, PokeName.Croagunk, PokeName.Toxicroak);
        map.Put(PokeName.Carnivine, PokeName.Carnivine);
        map.Put(PokeName.Finneon, PokeName.Finneon, PokeName.Lumineon);
        map.Put(PokeName.Snover, PokeName.Snover, PokeName.Abomasnow, PokeName.MegaAbomasnow);
        map.Put(PokeName.Rotom, PokeName.Rotom);
        map.Put(PokeName.Uxie, PokeName.Uxie);
        map.Put(PokeName.Mesprit, PokeName.Mesprit);
        map.Put(PokeName.Azelf, PokeName.Azelf);
        map.Put(PokeName.Dialga, PokeName.Dialga);
        map.Put(PokeName.Palkia, PokeName.Palkia);
        map.Put(PokeName.Heatran, PokeName.Heatran);
        map.Put(PokeName.Regigigas, PokeName.Regigigas);
        map.Put(PokeName.Giratina, PokeName.Giratina);
        map.Put(PokeName.Cresselia, PokeName.Cresselia);
        // Phione is the key here and Manaphy is the second member of its list.
        map.Put(PokeName.Phione, PokeName.Phione, PokeName.Manaphy);
        map.Put(PokeName.Darkrai, PokeName.Darkrai);
        map.Put(PokeName.Shaymin, PokeName.Shaymin);
        map.Put(PokeName.Arceus, PokeName.Arceus);
        map.Put(PokeName.Victini, PokeName.Victini);
        map.Put(PokeName.Snivy, PokeName.Snivy, PokeName.Servine, PokeName.Serperior);
        map.Put(PokeName.Tepig, PokeName.Tepig, PokeName.Pignite, PokeName.Emboar);
        map.Put(PokeName.Oshawott, PokeName.Oshawott, PokeName.Dewott, PokeName.Samurott);
        map.Put(PokeName.Patrat, PokeName.Patrat, PokeName.Watchog);
        map.Put(PokeName.Lillipup, PokeName.Lillipup, PokeName.Herdier, PokeName.Stoutland);
        map.Put(PokeName.Purrloin, PokeName.Purrloin, PokeName.Liepard);
        map.Put(PokeName.Pansage, PokeName.Pansage, PokeName.Simisage);
        map.Put(PokeName.Pansear, PokeName.Pansear, PokeName.Simisear);
        map.Put(PokeName.Panpour, PokeName.Panpour, PokeName.Simipour);
        map.Put(PokeName.Munna, PokeName.Munna, PokeName.Musharna);
        map.Put(PokeName.Pidove, PokeName.Pidove, PokeName.Tranquill, PokeName.Unfezant);
        map.Put(PokeName.Blitzle, PokeName.Blitzle, PokeName.Zebstrika);
        map.Put(PokeName.Roggenrola, PokeName.Roggenrola, PokeName.Boldore, PokeName.Gigalith);
        map.Put(PokeName.Woobat, PokeName.Woobat, PokeName.Swoobat);
        map.Put(PokeName.Drilbur, PokeName.Drilbur, PokeName.Excadrill);
        map.Put(PokeName.Audino, PokeName.Audino, PokeName.MegaAudino);
        map.Put(PokeName.Timburr, PokeName.Timburr, PokeName.Gurdurr, PokeName.Conkeldurr);
        map.Put(PokeName.Tympole, PokeName.Tympole, PokeName.Palpitoad, PokeName.Seismitoad);
        map.Put(PokeName.Throh, PokeName.Throh);
        map.Put(PokeName.Sawk, PokeName.Sawk);
        map.Put(PokeName.Sewaddle, PokeName.Sewaddle, PokeName.Swadloon, PokeName.Leavanny);
        map.Put(PokeName.Venipede, PokeName.Venipede, PokeName.Whirlipede, PokeName.Scolipede);
        map.Put(PokeName.Cottonee, PokeName.Cottonee, PokeName.Whimsicott);
        map.Put(PokeName.Petilil, PokeName.Petilil, PokeName.Lilligant);
        map.Put(PokeName.Basculin, PokeName.Basculin);
        map.Put(PokeName.Sandile, PokeName.Sandile, PokeName.Krokorok, PokeName.Krookodile);
        map.Put(PokeName.Darumaka, PokeName.Darumaka, PokeName.Darmanitan);
        map.Put(PokeName.Maractus, PokeName.Maractus);
        map.Put(PokeName.Dwebble, PokeName.Dwebble, PokeName.Crustle);
        map.Put(PokeName.Scraggy, PokeName.Scraggy, PokeName.Scrafty);
        map.Put(PokeName.Sigilyph, PokeName.Sigilyph);
        map.Put(PokeName.Yamask, PokeName.Yamask, PokeName.Cofagrigus);
        map.Put(PokeName.Tirtouga, PokeName.Tirtouga, PokeName.Carracosta);
        map.Put(PokeName.Archen, PokeName.Archen, PokeName.Archeops);
        map.Put(PokeName.Trubbish, PokeName.Trubbish, PokeName.Garbodor);
        map.Put(PokeName.Zorua, PokeName.Zorua, PokeName.Zoroark);
        map.Put(PokeName.Minccino, PokeName.Minccino, PokeName.Cinccino);
        map.Put(PokeName.Gothita, PokeName.Gothita, PokeName.Gothorita, PokeName.Gothitelle);
        map.Put(PokeName.Solosis, PokeName.Solosis, PokeName.Duosion, PokeName.Reuniclus);
        map.Put(PokeName.Ducklett, PokeName.Ducklett, PokeName.Swanna);
        map.Put(PokeName.Vanillite, PokeName.Vanillite, PokeName.Vanillish, PokeName.Vanilluxe);
        map.Put(PokeName.Deerling, PokeName.Deerling, PokeName.Sawsbuck);
        map.Put(PokeName.Emolga, PokeName.Emolga);
        map.Put(PokeName.Karrablast, PokeName.Karrablast, PokeName.Escavalier);
        map.Put(PokeName.Foongus, PokeName.Foongus, PokeName.Amoonguss);
        map.Put(PokeName.Frillish, PokeName.Frillish, PokeName.Jellicent);
        map.Put(PokeName.Alomomola, PokeName.Alomomola);
        map.Put(PokeName.Joltik, PokeName.Joltik, PokeName.Galvantula);
        map.Put(PokeName.Ferroseed, PokeName.Ferroseed, PokeName.Ferrothorn);
        map.Put(PokeName.Klink, PokeName.Klink, PokeName.Klang, PokeName.Klinklang);
        map.Put(PokeName.Tynamo, PokeName.Tynamo, PokeName.Eelektrik, PokeName.Eelektross);
        map.Put(PokeName.Elgyem, PokeName.Elgyem, PokeName.Beheeyem);
        map.Put(PokeName.Litwick, PokeName.Litwick, PokeName.Lampent, PokeName.Chandelure);
        map.Put(PokeName.Axew, PokeName.Axew, PokeName.Fraxure, PokeName.Haxorus);
        map.Put(PokeName.Cubchoo, PokeName.Cubchoo, PokeName.Beartic);
        map.Put(PokeName.Cryogonal, PokeName.Cryogonal);
        map.Put(PokeName.Shelmet, PokeName.Shelmet, PokeName.Accelgor);
        map.Put(PokeName.Stunfisk, PokeName.Stunfisk);
        map.Put(PokeName.Mienfoo, PokeName.Mienfoo, PokeName.Mienshao);
        map.Put(PokeName.Druddigon, PokeName.Druddigon);
        map.Put(PokeName.Golett, PokeName.Golett, PokeName.Golurk);
        map.Put(PokeName.Pawniard, PokeName.Pawniard, PokeName.Bisharp);
        map.Put(PokeName.Bouffalant, PokeName.Bouffalant);
        map.Put(PokeName.Rufflet, PokeName.Rufflet, PokeName.Braviary);
        map.Put(PokeName.Vullaby, PokeName.Vullaby, PokeName.Mandibuzz);
        map.Put(PokeName.Heatmor, PokeName.Heatmor);
        map.Put(PokeName.Durant, PokeName.Durant);
        map.Put(PokeName.Deino, PokeName.Deino, PokeName.Zweilous, PokeName.Hydreigon);
        map.Put(PokeName.Larvesta, PokeName.Larvesta, PokeName.Volcarona);
        map.Put(PokeName.Cobalion, PokeName.Cobalion);
        map.Put(PokeName.Terrakion, PokeName.Terrakion);
        map.Put(PokeName.Virizion, PokeName.Virizion);
        map.Put(PokeName.Tornadus, PokeName.Tornadus);
        map.Put(PokeName.Thundurus, PokeName.Thundurus);
        map.Put(PokeName.Reshiram, PokeName.Reshiram);
        map.Put(PokeName.Zekrom, PokeName.Zekrom);
        map.Put(PokeName.Landorus, PokeName.Landorus);
        map.Put(PokeName.Kyurem, PokeName.Kyurem);
        map.Put(PokeName.Keldeo, PokeName.Keldeo);
        map.Put(PokeName.Meloetta, PokeName.Meloetta);
        map.Put(PokeName.Genesect, PokeName.Genesect);
        map.Put(PokeName.Chespin, PokeName.Chespin, PokeName.Quilladin, PokeName.Chesnaught);
        map.Put(PokeName.Fennekin, PokeName.Fennekin, PokeName.Braixen, PokeName.Delphox);
        map.Put(PokeName.Froakie, PokeName.Froakie, PokeName.Frogadier, PokeName.Greninja);
        map.Put(PokeName.Bunnelby, PokeName.Bunnelby, PokeName.Diggersby);
        map.Put(PokeName.Fletchling, PokeName.Fletchling, PokeName.Fletchinder, PokeName.Talonflame);
        map.Put(PokeName.Scatterbug, PokeName.Scatterbug, PokeName.Spewpa, PokeName.Vivillon);
        map.Put(PokeName.Litleo, PokeName.Litleo, PokeName.Pyroar);
        map.Put(PokeName.Flabebe, PokeName.Flabebe, PokeName.Floette, PokeName.Florges);
        map.Put(PokeName.Skiddo, PokeName.Skiddo, PokeName.Gogoat);
        map.Put(PokeName.Pancham, PokeName.Pancham, PokeName.Pangoro);
        map.Put(PokeName.Furfrou, PokeName.Furfrou);
        map.Put(PokeName.Espurr, PokeName.Espurr, PokeName.Meowstic);
        map.Put(PokeName.Honedge, PokeName.Honedge, PokeName.Doublade, PokeName.Aegislash);
        map.Put(PokeName.Spritzee, PokeName.Spritzee, PokeName.Aromatisse);
        map.Put(PokeName.Swirlix, PokeName.Swirlix, PokeName.Slurpuff);
        map.Put(PokeName.Inkay, PokeName.Inkay, PokeName.Malamar);
        map.Put(PokeName.Binacle, PokeName.Binacle, PokeName.Barbaracle);
        map.Put(PokeName.Skrelp, PokeName.Skrelp, PokeName.Dragalge);
        map.Put(PokeName.Clauncher, PokeName.Clauncher, PokeName.Clawitzer);
        map.Put(PokeName.Helioptile, PokeName.Helioptile, PokeName.Heliolisk);
        map.Put(PokeName.Tyrunt, PokeName.Tyrunt, PokeName.Tyrantrum);
        map.Put(PokeName.Amaura, PokeName.Amaura, PokeName.Aurorus);
        map.Put(PokeName.Hawlucha, PokeName.Hawlucha);
        map.Put(PokeName.Dedenne, PokeName.Dedenne);
        map.Put(PokeName.Carbink, PokeName.Carbink);
        map.Put(PokeName.Goomy, PokeName.Goomy, PokeName.Sliggoo, PokeName.Goodra);
        map.Put(PokeName.Klefki, PokeName.Klefki);
        map.Put(PokeName.Phantump, PokeName.Phantump, PokeName.Trevenant);
        map.Put(PokeName.Pumpkaboo, PokeName.Pumpkaboo, PokeName.Gourgeist);
        map.Put(PokeName.Bergmite, PokeName.Bergmite, PokeName.Avalugg);
        map.Put(PokeName.Noibat, PokeName.Noibat, PokeName.Noivern);
        map.Put(PokeName.Xerneas, PokeName.Xerneas);
        map.Put(PokeName.Yveltal, PokeName.Yveltal);
        map.Put(PokeName.Zygarde, PokeName.Zygarde);
        map.Put(PokeName.Diancie, PokeName.Diancie, PokeName.MegaDiancie);
        // Each Unown letter is its own one-member key rather than part of a shared family. That
        // gives 28 separate entries, running through UnownQuestion and UnownExclamation.
        map.Put(PokeName.UnownA, PokeName.UnownA);
        map.Put(PokeName.UnownB, PokeName.UnownB);
        map.Put(PokeName.UnownC, PokeName.UnownC);
        map.Put(PokeName.UnownD, PokeName.UnownD);
        map.Put(PokeName.UnownE, PokeName.UnownE);
        map.Put(PokeName.UnownF, PokeName.UnownF);
        map.Put(PokeName.UnownG, PokeName.UnownG);
        map.Put(PokeName.UnownH, PokeName.UnownH);
        map.Put(PokeName.UnownI, PokeName.UnownI);
        map.Put(PokeName.UnownJ, PokeName.UnownJ);
        map.Put(PokeName.UnownK, PokeName.UnownK);
        map.Put(PokeName.UnownL, PokeName.UnownL);
        map.Put(PokeName.UnownM, PokeName.UnownM);
        map.Put(PokeName.UnownN, PokeName.UnownN);
        map.Put(PokeName.UnownO, PokeName.UnownO);
        map.Put(PokeName.UnownP, PokeName.UnownP);
        map.Put(PokeName.UnownQ, PokeName.UnownQ);
        map.Put(PokeName.UnownR, PokeName.UnownR);
        map.Put(PokeName.UnownS, PokeName.UnownS);
        map.Put(PokeName.UnownT, PokeName.UnownT);
        map.Put(PokeName.UnownU, PokeName.UnownU);
        map.Put(PokeName.UnownV, PokeName.UnownV);
        map.Put(PokeName.UnownW, PokeName.UnownW);
        map.Put(PokeName.UnownX, PokeName.UnownX);
        map.Put(PokeName.UnownY, PokeName.UnownY);
        map.Put(PokeName.UnownZ, PokeName.UnownZ);
        map.Put(PokeName.UnownQuestion, PokeName.UnownQuestion);
        map.Put(PokeName.UnownExclamation, PokeName.UnownExclamation);

        // This table becomes the value of Families. LoadFamilies is called only from that field
        // initializer, so the table is built once per type initialization.
        return map;
    }

    /// <summary>
    /// Checks the rule that LoadFamilies sets up: for every key, index 0 of its list is the key
    /// itself. Pichu's list starts with Pichu, so it passes; map.Put(PokeName.Rattata,
    /// PokeName.Raticate) would put Raticate at index 0 and throw. It does not check that a species
    /// appears in only one family or that every PokeName is covered.
    /// </summary>
    private void AssertFamilies()
    {
        foreach (var main in Families.Keys)
        {
            NUnit.Framework.Assert.AreEqual(main, Families.Get(main)[0]);
        }
    }

    /// <summary>
    /// Collects every character the listed board themes can use into one set, so a species used by
    /// several boards counts once, then requires exactly 786 distinct names. A new species on any
    /// counted board, or one dropped from every board, changes the count and makes every
    /// construction throw until the number is updated.
    /// </summary>
    private void AssertAllUsedChars()
    {
        var uniqueTest = new HashSet<PokeName>();
        // Only the 25 board types named in these calls are counted. A board type left out of this
        // list adds nothing to the set, and its characters could differ without the count
        // changing.
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.Starters));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.IceCavern));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.Riverside));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.InnerPower));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.Ocean));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.Safari));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.Cave));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.Ruins));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.WyvernHill));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.City));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.Forest));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.Desert));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.PowerPlant));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.SpookyMansion));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.MistyTerrain));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.RockHead));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.MetalHeroes));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.EeveeDex));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.Volcano));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.BugContest));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.Dojo));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.AncientPower));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.BraveBirds));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.LegendTeams));
        uniqueTest.AddMany(BoardTheme.AllPossibleChars(BoardType.SuperLegends));
        // NUnit's Assert.AreEqual throws an AssertionException on a mismatch, and that exception
        // propagates out of the Pokedex constructor, so no instance is created.
        NUnit.Framework.Assert.AreEqual(786, uniqueTest.Count);
    }
}
