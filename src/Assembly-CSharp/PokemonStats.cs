/// <summary>
/// Tracks progress toward acquiring one named character. A raw break counter grows through
/// AddBrokenQuantity and is compared with a per-name threshold from the QuantityToAcquire switch,
/// setting a flag that never goes back to false. TimesBroken and RemainingPoints read the same
/// threshold to report capped progress. FormatedName turns the enum name into display text, taking
/// a fixed spelling from DetectSpecialName when one exists and otherwise splitting the identifier
/// before each capital. The name is fixed at construction, and a name missing from the threshold
/// switch makes every threshold-based member throw ArgumentException, while construction, Acquired
/// and the display name still work.
/// </summary>
[System.Serializable]
public class PokemonStats {

	/// <summary>
	/// Fixed at construction; it selects both the display spelling and the threshold, so one
	/// instance always reports against the same threshold.
	/// </summary>
	private readonly PokeName _name;
	/// <summary>
	/// Set only by AddBrokenQuantity and never cleared, so later reads keep reporting acquired
	/// whatever happens to the counter afterwards.
	/// </summary>
	private bool _acquired;
	/// <summary>
	/// Raw total of every quantity ever added, not capped; readers that need a bounded value go
	/// through TimesBroken instead.
	/// </summary>
	private int _timesBroken;

	/// <summary>
	/// Starts unacquired with nothing counted. The name is not checked against the threshold table
	/// here, so a name without a threshold only fails on the first threshold read or
	/// AddBrokenQuantity call.
	/// </summary>
	public PokemonStats (PokeName name)
	{
		_name = name;
		_acquired = false;
		_timesBroken = 0;
	}

	public PokeName Name { get { return _name; } }

	/// <summary>
	/// Builds the label on every read; no field stores it, so the result depends only on _name.
	/// </summary>
	public string FormatedName {
		get {
			// Fixed spellings are checked first because splitting on capitals would give the wrong
			// text for them; for example MrMime would become "Mr Mime" without the period, and
			// Hooh would stay "Hooh".
			var name = DetectSpecialName();
			if (name != string.Empty) {
				return name;
			}
            name = string.Empty;
			// Walks the enum identifier and inserts a space before each capital after the first
			// character: UnownA gives "Unown A" and MegaCharizardX gives "Mega Charizard X".
			// Digits are not capitals, so Porygon2 stays "Porygon2".
			foreach (char c in Name.ToString()) {
				// The length check keeps the leading capital from getting a space in front of it,
				// so Bulbasaur comes out as "Bulbasaur" rather than " Bulbasaur".
				if (char.IsUpper(c) && name.Length > 0) {
					name = name + " " + c;
				} else {
					// Lowercase letters, digits and the first capital are appended unchanged.
					name = name + c;
				}
			}
			return name;
		}
	}

	/// <summary>
	/// Reads the stored flag instead of comparing TimesBroken with PointsToAcquire, so unlike the
	/// threshold-based members it does not throw for a name the switch does not list.
	/// </summary>
	public bool Acquired { get { return _acquired; } }

	/// <summary>
	/// Caps the raw counter at the threshold so progress never shows past full. For Voltorb, with a
	/// threshold of 20, a counter of 27 reads as 20, while a counter of 12 reads as 12.
	/// </summary>
	public int TimesBroken
	{
		get { return _timesBroken >= PointsToAcquire ? PointsToAcquire : _timesBroken; }
	}

	/// <summary>
	/// Looked up from the switch on every read, so it throws ArgumentException for a name the
	/// switch does not list.
	/// </summary>
	public int PointsToAcquire { get { return QuantityToAcquire (_name); } }
	/// <summary>
	/// Built on TimesBroken and PointsToAcquire, so each read goes through the threshold switch
	/// more than once, and it throws for an unlisted name just as they do.
	/// </summary>
	public int RemainingPoints {
		get {
			// Because TimesBroken is capped, the difference counts down to 0 and stays there.
			// Bulbasaur, with a threshold of 40, gives 25 after 15 breaks and 40 - 40 = 0 after 55
			// breaks.
			var res = PointsToAcquire - TimesBroken;
			return res < 0 ? 0 : res;
		}
	} 

	/// <summary>
	/// Adds to the raw counter and sets the acquired flag the first time the counter reaches the
	/// threshold. The counter keeps growing on later calls, even after acquisition.
	/// </summary>
	public void AddBrokenQuantity (int quantity)
	{
		// The addition happens before the acquired check, so every call is counted, including
		// calls made after the flag is already set.
		_timesBroken += quantity;

        // The threshold lookup comes before the early return. For a name the switch does not list,
        // the call throws after the counter has already been increased.
        var points = QuantityToAcquire(_name);
        // Once acquired, the flag is left as it is; nothing in this class sets it back to false.
        if (_acquired)
        {
            return;
        }
		// Uses <=, so landing exactly on the threshold acquires. For an Unown letter with
		// threshold 10, adding 4 three times gives 4, 8, then 12, and the third call sets the
		// flag; adding 10 at once sets it on the first call.
		if (points <= _timesBroken) {
            _acquired = true;
		}
	}

	/// <summary>
	/// Returns a hand-written label for names whose identifier cannot be split into the right text,
	/// and string.Empty for every other name, which FormatedName treats as having no special
	/// spelling.
	/// </summary>
	private string DetectSpecialName ()
	{
		switch (_name) {
			case PokeName.UnownQuestion:
				return "Unown ?";
			case PokeName.UnownExclamation:
				return "Unown !";
			case PokeName.MrMime:
				return "Mr. Mime";
			case PokeName.MimeJr:
				return "Mime Jr.";
			case PokeName.PorygonZ:
				return "Porygon-Z";
			case PokeName.Flabebe:
				return "Flabébé";
			case PokeName.Hooh:
				return "Ho-Oh";
			case PokeName.NidoranF:
				return "Nidoran ♀";
			case PokeName.NidoranM:
				return "Nidoran ♂";
			default:
				// FormatedName compares against this empty value, so a special label added above
				// must never be empty or it would be ignored in favour of the split identifier.
				return string.Empty;
		}
	}

	/// <summary>
	/// Maps each listed name to the number of breaks needed to acquire it; case labels that fall
	/// through share the value returned after them. C# rejects a repeated case label at compile
	/// time, so each name sits in exactly one group. A name added to PokeName needs a case here, or
	/// this method throws at runtime.
	/// </summary>
	private static int QuantityToAcquire (PokeName name)
	{
		switch (name) {
			// Every Unown form, including the question and exclamation variants, shares 10, the
			// lowest threshold in the table.
			case PokeName.UnownA:
			case PokeName.UnownB:
			case PokeName.UnownC:
			case PokeName.UnownD:
			case PokeName.UnownE:
			case PokeName.UnownF:
			case PokeName.UnownG:
			case PokeName.UnownH:
			case PokeName.UnownI:
			case PokeName.UnownJ:
			case PokeName.UnownK:
			case PokeName.UnownL:
			case PokeName.UnownM:
			case PokeName.UnownN:
			case PokeName.UnownO:
			case PokeName.UnownP:
			case PokeName.UnownQ:
			case PokeName.UnownR:
			case PokeName.UnownS:
			case PokeName.UnownT:
			case PokeName.UnownU:
			case PokeName.UnownV:
			case PokeName.UnownW:
			case PokeName.UnownX:
			case PokeName.UnownY:
			case PokeName.UnownZ:
			case PokeName.UnownQuestion:
			case PokeName.UnownExclamation:
				return 10;

			// A group with its own threshold of 20, between the Unown value and the next group's
			// 40.
			case PokeName.Voltorb:
			case PokeName.Electrode:
				return 20;

			// Names in this group need 40 breaks. With TimesBroken capped at 40, RemainingPoints
			// for any of them ranges from 40 down to 0.
			case PokeName.Bulbasaur:
			case PokeName.Charmander:
			case PokeName.Squirtle:
			case PokeName.Poliwag:
			case PokeName.Slowpoke:
			case PokeName.Chikorita:
			case PokeName.Cyndaquil:
			case PokeName.Totodile:
			case PokeName.Wooper:
			case PokeName.Treecko:
			case PokeName.Torchic:
			case PokeName.Mudkip:
			case PokeName.Shroomish:
			case PokeName.Barboach:
			case PokeName.Turtwig:
			case PokeName.Chimchar:
			case PokeName.Piplup:
			case PokeName.Shellos:
			case PokeName.Snivy:
			case PokeName.Tepig:
			case PokeName.Oshawott:
			case PokeName.Tympole:
			case PokeName.Larvesta:
			case PokeName.Chespin:
			case PokeName.Fennekin:
			case PokeName.Froakie:
				return 40;

			// The 80 group. It includes NidoranF, NidoranM, MimeJr and Flabebe, which also have
			// fixed display spellings in DetectSpecialName, so these names appear in both
			// switches.
			case PokeName.Ivysaur:
			case PokeName.Charmeleon:
			case PokeName.Wartortle:
			case PokeName.Caterpie:
			case PokeName.Weedle:
			case PokeName.Spearow:
			case PokeName.Ekans:
			case PokeName.Pichu:
			case PokeName.NidoranF:
			case PokeName.NidoranM:
			case PokeName.Cleffa:
			case PokeName.Igglybuff:
			case PokeName.Zubat:
			case PokeName.Oddish:
			case PokeName.Paras:
			case PokeName.Venonat:
			case PokeName.Poliwhirl:
			case PokeName.Abra:
			case PokeName.Bellsprout:
			case PokeName.Doduo:
			case PokeName.Drowzee:
			case PokeName.Exeggcute:
			case PokeName.Koffing:
			case PokeName.Happiny:
			case PokeName.Tangela:
			case PokeName.MimeJr:
			case PokeName.Smoochum:
			case PokeName.Elekid:
			case PokeName.Magby:
			case PokeName.Porygon:
			case PokeName.Bayleef:
			case PokeName.Quilava:
			case PokeName.Croconaw:
			case PokeName.Sentret:
			case PokeName.Hoothoot:
			case PokeName.Ledyba:
			case PokeName.Spinarak:
			case PokeName.Chinchou:
			case PokeName.Togepi:
			case PokeName.Natu:
			case PokeName.Mareep:
			case PokeName.Azurill:
			case PokeName.Hoppip:
			case PokeName.Sunkern:
			case PokeName.Yanma:
			case PokeName.Murkrow:
			case PokeName.Wynaut:
			case PokeName.Pineco:
			case PokeName.Gligar:
			case PokeName.Teddiursa:
			case PokeName.Grovyle:
			case PokeName.Combusken:
			case PokeName.Marshtomp:
			case PokeName.Poochyena:
			case PokeName.Wurmple:
			case PokeName.Lotad:
			case PokeName.Seedot:
			case PokeName.Taillow:
			case PokeName.Wingull:
			case PokeName.Ralts:
			case PokeName.Surskit:
			case PokeName.Slakoth:
			case PokeName.Nincada:
			case PokeName.Whismur:
			case PokeName.Electrike:
			case PokeName.Budew:
			case PokeName.Spoink:
			case PokeName.Chingling:
			case PokeName.Grotle:
			case PokeName.Monferno:
			case PokeName.Prinplup:
			case PokeName.Kricketot:
			case PokeName.Shinx:
			case PokeName.Burmy:
			case PokeName.Combee:
			case PokeName.Cherubi:
			case PokeName.Buneary:
			case PokeName.Stunky:
			case PokeName.Skorupi:
			case PokeName.Phione:
			case PokeName.Servine:
			case PokeName.Pignite:
			case PokeName.Dewott:
			case PokeName.Patrat:
			case PokeName.Lillipup:
			case PokeName.Purrloin:
			case PokeName.Pansage:
			case PokeName.Munna:
			case PokeName.Blitzle:
			case PokeName.Woobat:
			case PokeName.Drilbur:
			case PokeName.Palpitoad:
			case PokeName.Sewaddle:
			case PokeName.Venipede:
			case PokeName.Petilil:
			case PokeName.Dwebble:
			case PokeName.Zorua:
			case PokeName.Minccino:
			case PokeName.Gothita:
			case PokeName.Solosis:
			case PokeName.Ducklett:
			case PokeName.Deerling:
			case PokeName.Karrablast:
			case PokeName.Foongus:
			case PokeName.Joltik:
			case PokeName.Tynamo:
			case PokeName.Elgyem:
			case PokeName.Shelmet:
			case PokeName.Rufflet:
			case PokeName.Vullaby:
			case PokeName.Quilladin:
			case PokeName.Braixen:
			case PokeName.Frogadier:
			case PokeName.Bunnelby:
			case PokeName.Scatterbug:
			case PokeName.Flabebe:
			case PokeName.Skiddo:
			case PokeName.Espurr:
			case PokeName.Inkay:
			case PokeName.Helioptile:
				return 80;

			// Names here need 100 breaks; for example, Venusaur with 30 breaks counted reports
			// TimesBroken 30 and RemainingPoints 70.
			case PokeName.Venusaur:
			case PokeName.Charizard:
			case PokeName.Blastoise:
			case PokeName.Pidgey:
			case PokeName.Rattata:
			case PokeName.Sandshrew:
			case PokeName.Nidorina:
			case PokeName.Nidorino:
			case PokeName.Clefairy:
			case PokeName.Vulpix:
			case PokeName.Jigglypuff:
			case PokeName.Golbat:
			case PokeName.Gloom:
			case PokeName.Diglett:
			case PokeName.Meowth:
			case PokeName.Psyduck:
			case PokeName.Growlithe:
			case PokeName.Poliwrath:
			case PokeName.Politoed:
			case PokeName.Machop:
			case PokeName.Weepinbell:
			case PokeName.Tentacool:
			case PokeName.Geodude:
			case PokeName.Ponyta:
			case PokeName.Slowbro:
			case PokeName.Slowking:
			case PokeName.Magnemite:
			case PokeName.Seel:
			case PokeName.Grimer:
			case PokeName.Shellder:
			case PokeName.Gastly:
			case PokeName.Krabby:
			case PokeName.Cubone:
			case PokeName.Tyrogue:
			case PokeName.Lickitung:
			case PokeName.Rhyhorn:
			case PokeName.Chansey:
			case PokeName.Horsea:
			case PokeName.Goldeen:
			case PokeName.Staryu:
			case PokeName.Magmar:
			case PokeName.Magikarp:
			case PokeName.Porygon2:
			case PokeName.Munchlax:
			case PokeName.Meganium:
			case PokeName.Typhlosion:
			case PokeName.Feraligatr:
			case PokeName.Togetic:
			case PokeName.Marill:
			case PokeName.Skiploom:
			case PokeName.Aipom:
			case PokeName.Quagsire:
			case PokeName.Snubbull:
			case PokeName.Sneasel:
			case PokeName.Slugma:
			case PokeName.Swinub:
			case PokeName.Remoraid:
			case PokeName.Mantyke:
			case PokeName.Houndour:
			case PokeName.Larvitar:
			case PokeName.Sceptile:
			case PokeName.Blaziken:
			case PokeName.Swampert:
			case PokeName.Zigzagoon:
			case PokeName.Lombre:
			case PokeName.Nuzleaf:
			case PokeName.Breloom:
			case PokeName.Vigoroth:
			case PokeName.Loudred:
			case PokeName.Skitty:
			case PokeName.Aron:
			case PokeName.Roselia:
			case PokeName.Gulpin:
			case PokeName.Carvanha:
			case PokeName.Wailmer:
			case PokeName.Numel:
			case PokeName.Trapinch:
			case PokeName.Cacnea:
			case PokeName.Whiscash:
			case PokeName.Corphish:
			case PokeName.Baltoy:
			case PokeName.Feebas:
			case PokeName.Duskull:
			case PokeName.Snorunt:
			case PokeName.Spheal:
			case PokeName.Clamperl:
			case PokeName.Luvdisc:
			case PokeName.Beldum:
			case PokeName.Torterra:
			case PokeName.Infernape:
			case PokeName.Empoleon:
			case PokeName.Starly:
			case PokeName.Bidoof:
			case PokeName.Buizel:
			case PokeName.Gastrodon:
			case PokeName.Glameow:
			case PokeName.Gible:
			case PokeName.Hippopotas:
			case PokeName.Finneon:
			case PokeName.Snover:
			case PokeName.Serperior:
			case PokeName.Emboar:
			case PokeName.Samurott:
			case PokeName.Herdier:
			case PokeName.Pansear:
			case PokeName.Panpour:
			case PokeName.Pidove:
			case PokeName.Roggenrola:
			case PokeName.Timburr:
			case PokeName.Seismitoad:
			case PokeName.Cottonee:
			case PokeName.Sandile:
			case PokeName.Darumaka:
			case PokeName.Trubbish:
			case PokeName.Vanillite:
			case PokeName.Klink:
			case PokeName.Litwick:
			case PokeName.Cubchoo:
			case PokeName.Volcarona:
			case PokeName.Chesnaught:
			case PokeName.Delphox:
			case PokeName.Greninja:
			case PokeName.Fletchling:
			case PokeName.Litleo:
			case PokeName.Floette:
			case PokeName.Pancham:
			case PokeName.Honedge:
			case PokeName.Spritzee:
			case PokeName.Swirlix:
			case PokeName.Clauncher:
			case PokeName.Bergmite:
				return 100;

			// A group with a threshold of 130, between the 100 and 150 groups.
			case PokeName.Eevee:
			case PokeName.Vaporeon:
			case PokeName.Jolteon:
			case PokeName.Flareon:
			case PokeName.Espeon:
			case PokeName.Umbreon:
			case PokeName.Leafeon:
			case PokeName.Glaceon:
			case PokeName.Sylveon:
				return 130;

			// Names here need 150 breaks. A counter total of 149 leaves the flag unset, and one
			// more break reaches 150 and sets it.
			case PokeName.Metapod:
			case PokeName.Kakuna:
			case PokeName.Pidgeotto:
			case PokeName.Arbok:
			case PokeName.Pikachu:
			case PokeName.Crobat:
			case PokeName.Vileplume:
			case PokeName.Bellossom:
			case PokeName.Mankey:
			case PokeName.Kadabra:
			case PokeName.Machoke:
			case PokeName.Victreebel:
			case PokeName.Graveler:
			case PokeName.Magneton:
			case PokeName.Farfetchd:
			case PokeName.Haunter:
			case PokeName.Onix:
			case PokeName.Exeggutor:
			case PokeName.Weezing:
			case PokeName.Rhydon:
			case PokeName.Tangrowth:
			case PokeName.Seadra:
			case PokeName.Scyther:
			case PokeName.Electabuzz:
			case PokeName.Ditto:
			case PokeName.Omanyte:
			case PokeName.Kabuto:
			case PokeName.Dratini:
			case PokeName.Furret:
			case PokeName.Flaaffy:
			case PokeName.Bonsly:
			case PokeName.Jumpluff:
			case PokeName.Sunflora:
			case PokeName.Misdreavus:
			case PokeName.Wobbuffet:
			case PokeName.Dunsparce:
			case PokeName.Gliscor:
			case PokeName.Ursaring:
			case PokeName.Piloswine:
			case PokeName.Phanpy:
			case PokeName.Pupitar:
			case PokeName.Mightyena:
			case PokeName.Silcoon:
			case PokeName.Cascoon:
			case PokeName.Ludicolo:
			case PokeName.Shiftry:
			case PokeName.Kirlia:
			case PokeName.Slaking:
			case PokeName.Exploud:
			case PokeName.Makuhita:
			case PokeName.Nosepass:
			case PokeName.Lairon:
			case PokeName.Meditite:
			case PokeName.Roserade:
			case PokeName.Vibrava:
			case PokeName.Swablu:
			case PokeName.Zangoose:
			case PokeName.Seviper:
			case PokeName.Lileep:
			case PokeName.Anorith:
			case PokeName.Kecleon:
			case PokeName.Shuppet:
			case PokeName.Dusclops:
			case PokeName.Tropius:
			case PokeName.Sealeo:
			case PokeName.Bagon:
			case PokeName.Metang:
			case PokeName.Staravia:
			case PokeName.Luxio:
			case PokeName.Cranidos:
			case PokeName.Shieldon:
			case PokeName.Cherrim:
			case PokeName.Drifloon:
			case PokeName.Lopunny:
			case PokeName.Skuntank:
			case PokeName.Bronzor:
			case PokeName.Chatot:
			case PokeName.Gabite:
			case PokeName.Riolu:
			case PokeName.Drapion:
			case PokeName.Croagunk:
			case PokeName.Carnivine:
			case PokeName.Watchog:
			case PokeName.Liepard:
			case PokeName.Simisage:
			case PokeName.Tranquill:
			case PokeName.Boldore:
			case PokeName.Swoobat:
			case PokeName.Excadrill:
			case PokeName.Gurdurr:
			case PokeName.Swadloon:
			case PokeName.Whirlipede:
			case PokeName.Lilligant:
			case PokeName.Krokorok:
			case PokeName.Scraggy:
			case PokeName.Yamask:
			case PokeName.Tirtouga:
			case PokeName.Archen:
			case PokeName.Cinccino:
			case PokeName.Gothorita:
			case PokeName.Duosion:
			case PokeName.Vanillish:
			case PokeName.Sawsbuck:
			case PokeName.Amoonguss:
			case PokeName.Frillish:
			case PokeName.Ferroseed:
			case PokeName.Klang:
			case PokeName.Eelektrik:
			case PokeName.Lampent:
			case PokeName.Axew:
			case PokeName.Mienfoo:
			case PokeName.Golett:
			case PokeName.Pawniard:
			case PokeName.Deino:
			case PokeName.Diggersby:
			case PokeName.Fletchinder:
			case PokeName.Spewpa:
			case PokeName.Gogoat:
			case PokeName.Doublade:
			case PokeName.Binacle:
			case PokeName.Skrelp:
			case PokeName.Tyrunt:
			case PokeName.Amaura:
			case PokeName.Goomy:
			case PokeName.Phantump:
			case PokeName.Pumpkaboo:
			case PokeName.Noibat:
				return 150;

			// The 200 group. MrMime and PorygonZ here also have fixed display spellings in
			// DetectSpecialName.
			case PokeName.Butterfree:
			case PokeName.Beedrill:
			case PokeName.Pidgeot:
			case PokeName.Raticate:
			case PokeName.Raichu:
			case PokeName.Sandslash:
			case PokeName.Nidoqueen:
			case PokeName.Nidoking:
			case PokeName.Clefable:
			case PokeName.Ninetales:
			case PokeName.Wigglytuff:
			case PokeName.Parasect:
			case PokeName.Venomoth:
			case PokeName.Dugtrio:
			case PokeName.Persian:
			case PokeName.Golduck:
			case PokeName.Arcanine:
			case PokeName.Alakazam:
			case PokeName.Tentacruel:
			case PokeName.Rapidash:
			case PokeName.Dewgong:
			case PokeName.Muk:
			case PokeName.Cloyster:
			case PokeName.Gengar:
			case PokeName.Hypno:
			case PokeName.Kingler:
			case PokeName.Marowak:
			case PokeName.Lickilicky:
			case PokeName.Blissey:
			case PokeName.Kangaskhan:
			case PokeName.Kingdra:
			case PokeName.Seaking:
			case PokeName.Starmie:
			case PokeName.MrMime:
			case PokeName.Scizor:
			case PokeName.Jynx:
			case PokeName.Electivire:
			case PokeName.Magmortar:
			case PokeName.Pinsir:
			case PokeName.Tauros:
			case PokeName.Gyarados:
			case PokeName.Lapras:
			case PokeName.PorygonZ:
			case PokeName.Snorlax:
			case PokeName.Dragonair:
			case PokeName.Ledian:
			case PokeName.Ariados:
			case PokeName.Lanturn:
			case PokeName.Togekiss:
			case PokeName.Xatu:
			case PokeName.Ampharos:
			case PokeName.Azumarill:
			case PokeName.Ambipom:
			case PokeName.Yanmega:
			case PokeName.Mismagius:
			case PokeName.Girafarig:
			case PokeName.Forretress:
			case PokeName.Granbull:
			case PokeName.Qwilfish:
			case PokeName.Shuckle:
			case PokeName.Weavile:
			case PokeName.Magcargo:
			case PokeName.Mamoswine:
			case PokeName.Corsola:
			case PokeName.Octillery:
			case PokeName.Delibird:
			case PokeName.Mantine:
			case PokeName.Houndoom:
			case PokeName.Stantler:
			case PokeName.Smeargle:
			case PokeName.Miltank:
			case PokeName.Linoone:
			case PokeName.Beautifly:
			case PokeName.Dustox:
			case PokeName.Gardevoir:
			case PokeName.Gallade:
			case PokeName.Masquerain:
			case PokeName.Ninjask:
			case PokeName.Shedinja:
			case PokeName.Delcatty:
			case PokeName.Sableye:
			case PokeName.Mawile:
			case PokeName.Manectric:
			case PokeName.Plusle:
			case PokeName.Minun:
			case PokeName.Volbeat:
			case PokeName.Illumise:
			case PokeName.Swalot:
			case PokeName.Sharpedo:
			case PokeName.Wailord:
			case PokeName.Camerupt:
			case PokeName.Torkoal:
			case PokeName.Grumpig:
			case PokeName.Spinda:
			case PokeName.Flygon:
			case PokeName.Cacturne:
			case PokeName.Crawdaunt:
			case PokeName.Claydol:
			case PokeName.Milotic:
			case PokeName.Castform:
			case PokeName.Banette:
			case PokeName.Dusknoir:
			case PokeName.Chimecho:
			case PokeName.Absol:
			case PokeName.Glalie:
			case PokeName.Froslass:
			case PokeName.Walrein:
			case PokeName.Huntail:
			case PokeName.Gorebyss:
			case PokeName.Shelgon:
			case PokeName.Staraptor:
			case PokeName.Bibarel:
			case PokeName.Kricketune:
			case PokeName.Luxray:
			case PokeName.Wormadam:
			case PokeName.Mothim:
			case PokeName.Vespiquen:
			case PokeName.Pachirisu:
			case PokeName.Floatzel:
			case PokeName.Drifblim:
			case PokeName.Purugly:
			case PokeName.Spiritomb:
			case PokeName.Garchomp:
			case PokeName.Hippowdon:
			case PokeName.Lumineon:
			case PokeName.Abomasnow:
			case PokeName.Rotom:
			case PokeName.Stoutland:
			case PokeName.Simisear:
			case PokeName.Simipour:
			case PokeName.Musharna:
			case PokeName.Unfezant:
			case PokeName.Zebstrika:
			case PokeName.Audino:
			case PokeName.Leavanny:
			case PokeName.Scolipede:
			case PokeName.Whimsicott:
			case PokeName.Basculin:
			case PokeName.Krookodile:
			case PokeName.Darmanitan:
			case PokeName.Maractus:
			case PokeName.Crustle:
			case PokeName.Sigilyph:
			case PokeName.Cofagrigus:
			case PokeName.Garbodor:
			case PokeName.Zoroark:
			case PokeName.Gothitelle:
			case PokeName.Reuniclus:
			case PokeName.Vanilluxe:
			case PokeName.Emolga:
			case PokeName.Escavalier:
			case PokeName.Jellicent:
			case PokeName.Alomomola:
			case PokeName.Galvantula:
			case PokeName.Eelektross:
			case PokeName.Beheeyem:
			case PokeName.Chandelure:
			case PokeName.Fraxure:
			case PokeName.Beartic:
			case PokeName.Cryogonal:
			case PokeName.Accelgor:
			case PokeName.Stunfisk:
			case PokeName.Golurk:
			case PokeName.Bouffalant:
			case PokeName.Heatmor:
			case PokeName.Zweilous:
			case PokeName.Talonflame:
			case PokeName.Vivillon:
			case PokeName.Pyroar:
			case PokeName.Florges:
			case PokeName.Furfrou:
			case PokeName.Meowstic:
			case PokeName.Aromatisse:
			case PokeName.Slurpuff:
			case PokeName.Malamar:
			case PokeName.Clawitzer:
			case PokeName.Heliolisk:
			case PokeName.Dedenne:
			case PokeName.Sliggoo:
			case PokeName.Trevenant:
			case PokeName.Gourgeist:
			case PokeName.Avalugg:
				return 200;

			// Names here need 250 breaks; a counter of 300 reports TimesBroken 250 and
			// RemainingPoints 0.
			case PokeName.Fearow:
			case PokeName.Primeape:
			case PokeName.Machamp:
			case PokeName.Golem:
			case PokeName.Magnezone:
			case PokeName.Dodrio:
			case PokeName.Steelix:
			case PokeName.Hitmonlee:
			case PokeName.Hitmonchan:
			case PokeName.Hitmontop:
			case PokeName.Rhyperior:
			case PokeName.Omastar:
			case PokeName.Kabutops:
			case PokeName.Aerodactyl:
			case PokeName.Dragonite:
			case PokeName.Noctowl:
			case PokeName.Sudowoodo:
			case PokeName.Honchkrow:
			case PokeName.Heracross:
			case PokeName.Skarmory:
			case PokeName.Donphan:
			case PokeName.Tyranitar:
			case PokeName.Swellow:
			case PokeName.Pelipper:
			case PokeName.Hariyama:
			case PokeName.Probopass:
			case PokeName.Aggron:
			case PokeName.Medicham:
			case PokeName.Altaria:
			case PokeName.Lunatone:
			case PokeName.Solrock:
			case PokeName.Cradily:
			case PokeName.Armaldo:
			case PokeName.Relicanth:
			case PokeName.Salamence:
			case PokeName.Metagross:
			case PokeName.Rampardos:
			case PokeName.Bastiodon:
			case PokeName.Bronzong:
			case PokeName.Lucario:
			case PokeName.Toxicroak:
			case PokeName.Gigalith:
			case PokeName.Conkeldurr:
			case PokeName.Throh:
			case PokeName.Sawk:
			case PokeName.Scrafty:
			case PokeName.Carracosta:
			case PokeName.Archeops:
			case PokeName.Swanna:
			case PokeName.Ferrothorn:
			case PokeName.Klinklang:
			case PokeName.Haxorus:
			case PokeName.Mienshao:
			case PokeName.Druddigon:
			case PokeName.Bisharp:
			case PokeName.Braviary:
			case PokeName.Mandibuzz:
			case PokeName.Durant:
			case PokeName.Hydreigon:
			case PokeName.Pangoro:
			case PokeName.Aegislash:
			case PokeName.Barbaracle:
			case PokeName.Dragalge:
			case PokeName.Tyrantrum:
			case PokeName.Aurorus:
			case PokeName.Hawlucha:
			case PokeName.Carbink:
			case PokeName.Goodra:
			case PokeName.Klefki:
			case PokeName.Noivern:
				return 250;

			// The 500 group; Hooh here gets its "Ho-Oh" label from DetectSpecialName.
			case PokeName.Articuno:
			case PokeName.Zapdos:
			case PokeName.Moltres:
			case PokeName.Mewtwo:
			case PokeName.Raikou:
			case PokeName.Entei:
			case PokeName.Suicune:
			case PokeName.Lugia:
			case PokeName.Hooh:
			case PokeName.Latias:
			case PokeName.Latios:
			case PokeName.Kyogre:
			case PokeName.Groudon:
			case PokeName.Rayquaza:
			case PokeName.Deoxys:
			case PokeName.Uxie:
			case PokeName.Mesprit:
			case PokeName.Azelf:
			case PokeName.Dialga:
			case PokeName.Palkia:
			case PokeName.Heatran:
			case PokeName.Regigigas:
			case PokeName.Giratina:
			case PokeName.Cresselia:
			case PokeName.Manaphy:
			case PokeName.Darkrai:
			case PokeName.Shaymin:
			case PokeName.Victini:
			case PokeName.Cobalion:
			case PokeName.Terrakion:
			case PokeName.Virizion:
			case PokeName.Tornadus:
			case PokeName.Thundurus:
			case PokeName.Reshiram:
			case PokeName.Zekrom:
			case PokeName.Landorus:
			case PokeName.Kyurem:
			case PokeName.Keldeo:
			case PokeName.Meloetta:
			case PokeName.Genesect:
			case PokeName.Xerneas:
			case PokeName.Yveltal:
			case PokeName.Zygarde:
			case PokeName.Diancie:
				return 500;

			// Every Mega entry needs 550 breaks, the second highest value in the table, just above
			// the 500 group.
			case PokeName.MegaVenusaur:
			case PokeName.MegaCharizardX:
			case PokeName.MegaCharizardY:
			case PokeName.MegaBlastoise:
			case PokeName.MegaBeedrill:
			case PokeName.MegaPidgeot:
			case PokeName.MegaAlakazam:
			case PokeName.MegaSlowbro:
			case PokeName.MegaGengar:
			case PokeName.MegaSteelix:
			case PokeName.MegaKangaskhan:
			case PokeName.MegaScizor:
			case PokeName.MegaPinsir:
			case PokeName.MegaGyarados:
			case PokeName.MegaAerodactyl:
			case PokeName.MegaMewtwoX:
			case PokeName.MegaMewtwoY:
			case PokeName.MegaAmpharos:
			case PokeName.MegaHeracross:
			case PokeName.MegaHoundoom:
			case PokeName.MegaTyranitar:
			case PokeName.MegaSceptile:
			case PokeName.MegaBlaziken:
			case PokeName.MegaSwampert:
			case PokeName.MegaGardevoir:
			case PokeName.MegaGallade:
			case PokeName.MegaSableye:
			case PokeName.MegaMawile:
			case PokeName.MegaAggron:
			case PokeName.MegaMedicham:
			case PokeName.MegaManectric:
			case PokeName.MegaSharpedo:
			case PokeName.MegaCamerupt:
			case PokeName.MegaAltaria:
			case PokeName.MegaBanette:
			case PokeName.MegaAbsol:
			case PokeName.MegaGlalie:
			case PokeName.MegaSalamence:
			case PokeName.MegaMetagross:
			case PokeName.MegaLatias:
			case PokeName.MegaLatios:
			case PokeName.MegaRayquaza:
			case PokeName.MegaLopunny:
			case PokeName.MegaGarchomp:
			case PokeName.MegaLucario:
			case PokeName.MegaAbomasnow:
			case PokeName.MegaAudino:
			case PokeName.MegaDiancie:
				return 550;

			// This group is placed after the Mega entries yet returns 50, far below the 500 and
			// 550 groups above it. A group's position in the switch has no effect on its value.
			case PokeName.Mew:
			case PokeName.Celebi:
			case PokeName.Regirock:
			case PokeName.Regice:
			case PokeName.Registeel:
			case PokeName.Jirachi:
				return 50;

			// A single-name group with the highest threshold in the table, 999.
			case PokeName.Arceus:
				return 999;
				
			// Any name not listed above ends here. The exception message includes the name, and
			// every threshold-based member passes the exception on to its caller.
			default:
				throw new System.ArgumentException ("Unknown quantity of breaks to acquire character: " + name);
		}
	}

}
