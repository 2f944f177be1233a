/*
 * Builds the theme for one board type: a background, a set of characters picked against the
 * player's Pokedex, and a face image for each picked character. The constructor runs three steps
 * in a fixed order. First, GetSelectBackground maps the type to a background. Next, GetSelectChars
 * takes the shuffled family roots from GetBoardTypeFamilies and picks one character per family
 * until Board.CharactersQuantity is reached. Last, GetSelectedCharImages loads a face for each
 * picked character through LoadImage. Branching families go through GetSpecialFamily before the
 * generic walk along a family's evolution order, and static helpers expose a type's full character
 * pool and loop over every BoardType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Util;

/// <summary>
/// The fields are set only in the constructor, and the list properties return read-only copies, so
/// callers cannot change the chosen characters or images.
/// </summary>
public class BoardTheme
{
  private readonly BackgroundType _bg;
  /// <summary>
  /// Holds one character per visited family, in shuffled family order; the assert in GetSelectChars
  /// makes it end with exactly Board.CharactersQuantity entries.
  /// </summary>
  private readonly IList<PokeName> _chars;
  /// <summary>
  /// Runs parallel to _chars: index i holds the face for _chars[i], because GetSelectedCharImages
  /// walks _chars in order.
  /// </summary>
  private readonly IList<GUIAnimation> _charImages;
  private readonly BoardType _type;

  public BoardTheme(BoardType type, Pokedex dex)
  {
    _type = type;
    _bg = GetSelectBackground(type);
    // The result is random, so the same type and Pokedex can give different characters on each
    // construction: family order is shuffled and several branches draw a random member.
    _chars = GetSelectChars(type, dex);
    // Must come after _chars is assigned, because GetSelectedCharImages reads the field instead of
    // taking a parameter; calling it earlier would walk a null list.
    _charImages = GetSelectedCharImages();
  }

  /// <summary>
  /// Every BoardType value, read each time IterateTypes runs.
  /// </summary>
  private static IEnumerable<BoardType> AllTypes = EnumUtil.GetValues<BoardType>();

  /// <summary>
  /// Empties both lists when the garbage collector finalizes the theme; lists already handed out by
  /// the properties are separate copies and keep their contents.
  /// </summary>
  ~BoardTheme()
  {
    _chars.Clear();
    _charImages.Clear();
  }

  public BoardType Type
  {
    get { return _type; }
  }

  public BackgroundType Background
  {
    get { return _bg; }
  }

  public IList<PokeName> Chars
  {
    // Copies into a new list on every read and wraps the copy read-only, so callers get a snapshot
    // and any write through it throws NotSupportedException.
    get { return _chars.ToList().AsReadOnly(); }
  }

  public IList<GUIAnimation> CharImages
  {
    // Copied the same way as Chars, and in the same order, so index i here is the face of
    // Chars[i].
    get { return _charImages.ToList().AsReadOnly(); }
  }

  /// <summary>
  /// Returns every member of every family on the board type, not one per family. It reads the
  /// static Pokedex.Families instead of a player's Pokedex, so ownership plays no part. Families
  /// come in the shuffled order from GetBoardTypeFamilies, so the order changes between calls,
  /// while members of one family stay together in their multimap order.
  /// </summary>
  public static IList<PokeName> AllPossibleChars(BoardType type)
  {
    IList<PokeName> chars = new List<PokeName>();
    IList<PokeName> families = GetBoardTypeFamilies(type);
    ArrayListMultimap<PokeName, PokeName> characters = Pokedex.Families;
    foreach (PokeName f in families)
    {
      chars.AddMany(characters.Get(f));
    }
    return chars;
  }

  /// <summary>
  /// Calls the action once per BoardType value; an exception from the action ends the loop at that
  /// type.
  /// </summary>
  public static void IterateTypes(Action<BoardType> action)
  {
    foreach (BoardType type in AllTypes)
    {
      action(type);
    }
  }

  /// <summary>
  /// Picks one character per family, visiting families in shuffled order until
  /// Board.CharactersQuantity characters are chosen. Branching families go to GetSpecialFamily, a
  /// one-member family yields that member, and any other family yields its first member the Pokedex
  /// lacks, or a random member when all are owned.
  /// </summary>
  private IList<PokeName> GetSelectChars(BoardType type, Pokedex dex)
  {
    IList<PokeName> chars = new List<PokeName>();
    IList<PokeName> families = GetBoardTypeFamilies(type);
    ArrayListMultimap<PokeName, PokeName> characters = dex.GetFamilies();

    // The board must have at least Board.CharactersQuantity families; every family visited below
    // adds exactly one character, so this check guarantees the list fills up.
    Assert.LessOrEqual(Board.CharactersQuantity, families.Count);

    foreach (PokeName familyRoot in families)
    {
      // Families are already shuffled, so stopping here picks a random subset. For example, with
      // the 19 Forest roots and a quantity of 6, only the first 6 roots in shuffled order are
      // visited.
      if (chars.Count == Board.CharactersQuantity)
      {
        break;
      }

      // The list stored under the root in this Pokedex's multimap; the code below treats index 0
      // as the root and later entries as evolution order.
      List<PokeName> family = characters.Get(familyRoot);
      // An empty family would make family[0] and family[family.Count - 1] fail further down; this
      // stops earlier with the root's name in the message.
      Assert.AreNotEqual(0, family.Count, "Species is not present as a family root: " + familyRoot);

      // Branching families are handled first. Null means the root has no special rule, or every
      // member listed in its rule is acquired, and the generic rules apply.
      PokeName? specEvol = GetSpecialFamily(family, dex);
      if (specEvol != null)
      {
        chars.Add(specEvol.Value);
      }
      else if (family.Count == 1)
      {
        // A one-member family always yields that member, owned or not.
        chars.Add(family[0]);
      }
      else
      {
        // Placeholder only: the family has at least one member, so the loop always overwrites it.
        PokeName prev = PokeName.Bulbasaur;
        // Walks the evolution order and stops on the first member not owned. Example: for family
        // [A, B, C] with only A owned, A sets prev and the loop continues; B is missing, so prev
        // becomes B, the loop breaks, and B is chosen.
        foreach (PokeName m in family)
        {
          if (!dex.HasCharacter(m))
          {
            // We just found the first evolution we don't own
            prev = m;
            break;
          }
          else
          {
            // Keep going until we find a missing..
            prev = m;
          }
        }

        // prev ends on the last member both when every member is owned and when only the last one
        // is missing; the HasCharacter check tells these apart, so an unowned final stage goes to
        // the else branch.
        if (prev == family[family.Count - 1] && dex.HasCharacter(prev))
        {
          // They own all of the evolutions.
          chars.Add(JewelRandom.RandomChar(family));
        }
        else
        {
          // The first member the player lacks, or the last member when only that one is missing.
          chars.Add(prev);
        }
      }
    }

    return chars;
  }

  /// <summary>
  /// Handles families whose members branch instead of forming one line. In each block, an
  /// unacquired root is returned first; otherwise the unacquired branch members are gathered into
  /// family2 and one is drawn at random, with a mega form offered only once its base form is
  /// acquired. Returns null for roots without a block, or once every member listed in the block is
  /// acquired. Ownership here is read through dex.Get(...).Acquired, while the generic walk uses
  /// dex.HasCharacter.
  /// </summary>
  private PokeName? GetSpecialFamily(List<PokeName> family, Pokedex dex)
  {
    // The family is identified by its first entry, so each multimap list must start with its root.
    PokeName root = family[0];

    // Tyrogue -> HitmonTop, HitmonLee, HitmonChan
    if (root == PokeName.Tyrogue)
    {
      // Tyrogue's rule (used by the Dojo board): the root first, then a random missing Hitmon
      // form.
      if (!dex.Get(PokeName.Tyrogue).Acquired)
        return PokeName.Tyrogue;
      if (dex.Get(PokeName.Tyrogue).Acquired)
      {
        if (!dex.Get(PokeName.Hitmonlee).Acquired ||
            !dex.Get(PokeName.Hitmonchan).Acquired ||
            !dex.Get(PokeName.Hitmontop).Acquired)
        {
          // Only unacquired forms are candidates. For example, with Hitmonlee owned and the other
          // two not, the draw is between Hitmonchan and Hitmontop.
          IList<PokeName> family2 = new List<PokeName>();

          if (!dex.Get(PokeName.Hitmonlee).Acquired)
            family2.Add(PokeName.Hitmonlee);
          if (!dex.Get(PokeName.Hitmonchan).Acquired)
            family2.Add(PokeName.Hitmonchan);
          if (!dex.Get(PokeName.Hitmontop).Acquired)
            family2.Add(PokeName.Hitmontop);

          // The upper bound is Count - 1, the last valid index, the same convention LoadImage uses
          // with 0 and 2 for three forms; the guard above ensures family2 has at least one entry.
          int rand = JewelRandom.Between(0, family2.Count - 1);

          return family2[rand];
        }
      }
    }

    // Nincada -> Ninjask, Shedinja
    if (root == PokeName.Nincada)
    {
      // Nincada's rule (BugContest board): the root first, then whichever of Ninjask and Shedinja
      // is still missing.
      if (!dex.Get(PokeName.Nincada).Acquired)
        return PokeName.Nincada;
      if (dex.Get(PokeName.Nincada).Acquired)
      {
        if (!dex.Get(PokeName.Ninjask).Acquired ||
            !dex.Get(PokeName.Shedinja).Acquired)
        {
          IList<PokeName> family2 = new List<PokeName>();

          if (!dex.Get(PokeName.Ninjask).Acquired)
            family2.Add(PokeName.Ninjask);
          if (!dex.Get(PokeName.Shedinja).Acquired)
            family2.Add(PokeName.Shedinja);

          int rand = JewelRandom.Between(0, family2.Count - 1);

          return family2[rand];
        }
      }
    }

    // Burmy -> Wormadam, Mothim
    if (root == PokeName.Burmy)
    {
      // Burmy's rule (BugContest board): the root first, then whichever of Wormadam and Mothim is
      // still missing.
      if (!dex.Get(PokeName.Burmy).Acquired)
        return PokeName.Burmy;
      if (dex.Get(PokeName.Burmy).Acquired)
      {
        if (!dex.Get(PokeName.Wormadam).Acquired ||
            !dex.Get(PokeName.Mothim).Acquired)
        {
          IList<PokeName> family2 = new List<PokeName>();

          if (!dex.Get(PokeName.Wormadam).Acquired)
            family2.Add(PokeName.Wormadam);
          if (!dex.Get(PokeName.Mothim).Acquired)
            family2.Add(PokeName.Mothim);

          int rand = JewelRandom.Between(0, family2.Count - 1);

          return family2[rand];
        }
      }
    }

    // Snorunt -> Glalie, Froslass, MegaGlalie
    if (root == PokeName.Snorunt)
    {
      // Snorunt's rule (IceCavern board).
      if (!dex.Get(PokeName.Snorunt).Acquired)
        return PokeName.Snorunt;
      if (dex.Get(PokeName.Snorunt).Acquired)
      {
        if (!dex.Get(PokeName.Glalie).Acquired ||
            !dex.Get(PokeName.Froslass).Acquired ||
            !dex.Get(PokeName.MegaGlalie).Acquired)
        {
          IList<PokeName> family2 = new List<PokeName>();

          if (!dex.Get(PokeName.Glalie).Acquired)
            family2.Add(PokeName.Glalie);
          // MegaGlalie enters the pool only after Glalie is acquired. With only Snorunt owned, the
          // pool is Glalie and Froslass; once Glalie is owned, it becomes MegaGlalie plus Froslass
          // if still missing.
          if (dex.Get(PokeName.Glalie).Acquired && !dex.Get(PokeName.MegaGlalie).Acquired)
            family2.Add(PokeName.MegaGlalie);
          if (!dex.Get(PokeName.Froslass).Acquired)
            family2.Add(PokeName.Froslass);

          int rand = JewelRandom.Between(0, family2.Count - 1);

          return family2[rand];
        }
      }
    }

    // Slowpoke -> Slowbro, Slowking, MegaSlowbro
    if (root == PokeName.Slowpoke)
    {
      // Slowpoke's rule (Riverside board).
      if (!dex.Get(PokeName.Slowpoke).Acquired)
        return PokeName.Slowpoke;
      if (dex.Get(PokeName.Slowpoke).Acquired)
      {
        if (!dex.Get(PokeName.Slowbro).Acquired ||
            !dex.Get(PokeName.Slowking).Acquired ||
            !dex.Get(PokeName.MegaSlowbro).Acquired)
        {
          IList<PokeName> family2 = new List<PokeName>();

          if (!dex.Get(PokeName.Slowbro).Acquired)
            family2.Add(PokeName.Slowbro);
          // Same staging as MegaGlalie: MegaSlowbro is offered only once Slowbro is owned.
          if (dex.Get(PokeName.Slowbro).Acquired && !dex.Get(PokeName.MegaSlowbro).Acquired)
            family2.Add(PokeName.MegaSlowbro);
          if (!dex.Get(PokeName.Slowking).Acquired)
            family2.Add(PokeName.Slowking);

          int rand = JewelRandom.Between(0, family2.Count - 1);

          return family2[rand];
        }
      }
    }

    // Mewtwo -> MegaMewtwoX, MegaMewtwoY
    if (root == PokeName.Mewtwo)
    {
      // Mewtwo's rule (SuperLegends board): once Mewtwo is owned, the pool is only its two mega
      // forms.
      if (!dex.Get(PokeName.Mewtwo).Acquired)
        return PokeName.Mewtwo;
      if (dex.Get(PokeName.Mewtwo).Acquired)
      {
        if (!dex.Get(PokeName.MegaMewtwoX).Acquired ||
            !dex.Get(PokeName.MegaMewtwoY).Acquired)
        {
          IList<PokeName> family2 = new List<PokeName>();

          if (!dex.Get(PokeName.MegaMewtwoX).Acquired)
            family2.Add(PokeName.MegaMewtwoX);
          if (!dex.Get(PokeName.MegaMewtwoY).Acquired)
            family2.Add(PokeName.MegaMewtwoY);

          int rand = JewelRandom.Between(0, family2.Count - 1);

          return family2[rand];
        }
      }
    }

    // Clamperl -> Huntail, Gorebyss
    if (root == PokeName.Clamperl)
    {
      // Clamperl's rule (Ocean board): the root first, then whichever of Huntail and Gorebyss is
      // still missing.
      if (!dex.Get(PokeName.Clamperl).Acquired)
        return PokeName.Clamperl;
      if (dex.Get(PokeName.Clamperl).Acquired)
      {
        if (!dex.Get(PokeName.Huntail).Acquired ||
            !dex.Get(PokeName.Gorebyss).Acquired)
        {
          IList<PokeName> family2 = new List<PokeName>();

          if (!dex.Get(PokeName.Huntail).Acquired)
            family2.Add(PokeName.Huntail);
          if (!dex.Get(PokeName.Gorebyss).Acquired)
            family2.Add(PokeName.Gorebyss);

          int rand = JewelRandom.Between(0, family2.Count - 1);

          return family2[rand];
        }
      }
    }

    // Charmander -> Charmeleon, Charizard, MegaCharizardX, MegaCharizardY
    if (root == PokeName.Charmander)
    {
      // Charmander's rule (Starters board): Charmander, Charmeleon and Charizard are returned one
      // at a time in that order, and only after all three are owned does it draw between the two
      // megas. Example: owning Charmander and Charmeleon returns Charizard.
      if (!dex.Get(PokeName.Charmander).Acquired)
        return PokeName.Charmander;
      if (dex.Get(PokeName.Charmander).Acquired && !dex.Get(PokeName.Charmeleon).Acquired)
        return PokeName.Charmeleon;
      if (dex.Get(PokeName.Charmander).Acquired && dex.Get(PokeName.Charmeleon).Acquired && !dex.Get(PokeName.Charizard).Acquired)
        return PokeName.Charizard;
      if (dex.Get(PokeName.Charmander).Acquired && dex.Get(PokeName.Charmeleon).Acquired && dex.Get(PokeName.Charizard).Acquired)
      {
        if (!dex.Get(PokeName.MegaCharizardX).Acquired ||
            !dex.Get(PokeName.MegaCharizardY).Acquired)
        {
          IList<PokeName> family2 = new List<PokeName>();

          if (!dex.Get(PokeName.MegaCharizardX).Acquired)
            family2.Add(PokeName.MegaCharizardX);
          if (!dex.Get(PokeName.MegaCharizardY).Acquired)
            family2.Add(PokeName.MegaCharizardY);

          int rand = JewelRandom.Between(0, family2.Count - 1);

          return family2[rand];
        }
      }
    }

    // Poliwag -> Poliwhirl, Poliwrath, Politoed
    if (root == PokeName.Poliwag)
    {
      // Poliwag's rule (Riverside board): linear up to Poliwhirl, then a random missing choice
      // between Poliwrath and Politoed.
      if (!dex.Get(PokeName.Poliwag).Acquired)
        return PokeName.Poliwag;
      if (dex.Get(PokeName.Poliwag).Acquired && !dex.Get(PokeName.Poliwhirl).Acquired)
        return PokeName.Poliwhirl;
      if (dex.Get(PokeName.Poliwag).Acquired && dex.Get(PokeName.Poliwhirl).Acquired)
      {
        if (!dex.Get(PokeName.Poliwrath).Acquired ||
            !dex.Get(PokeName.Politoed).Acquired)
        {
          IList<PokeName> family2 = new List<PokeName>();

          if (!dex.Get(PokeName.Poliwrath).Acquired)
            family2.Add(PokeName.Poliwrath);
          if (!dex.Get(PokeName.Politoed).Acquired)
            family2.Add(PokeName.Politoed);

          int rand = JewelRandom.Between(0, family2.Count - 1);

          return family2[rand];
        }
      }
    }

    // Oddish -> Gloom, Vileplume, Bellossom
    if (root == PokeName.Oddish)
    {
      // Oddish's rule (Forest board): linear up to Gloom, then a random missing choice between
      // Vileplume and Bellossom.
      if (!dex.Get(PokeName.Oddish).Acquired)
        return PokeName.Oddish;
      if (dex.Get(PokeName.Oddish).Acquired && !dex.Get(PokeName.Gloom).Acquired)
        return PokeName.Gloom;
      if (dex.Get(PokeName.Oddish).Acquired && dex.Get(PokeName.Gloom).Acquired)
      {
        if (!dex.Get(PokeName.Vileplume).Acquired ||
            !dex.Get(PokeName.Bellossom).Acquired)
        {
          IList<PokeName> family2 = new List<PokeName>();

          if (!dex.Get(PokeName.Vileplume).Acquired)
            family2.Add(PokeName.Vileplume);
          if (!dex.Get(PokeName.Bellossom).Acquired)
            family2.Add(PokeName.Bellossom);

          int rand = JewelRandom.Between(0, family2.Count - 1);

          return family2[rand];
        }
      }
    }

    // Wurmple -> Cascoon, Dustox, Silcoon, Beautifly
    if (root == PokeName.Wurmple)
    {
      if (!dex.Get(PokeName.Wurmple).Acquired)
        return PokeName.Wurmple;
      // && binds tighter than ||, and Wurmple is already acquired at this point. So this block is
      // entered whenever any of Cascoon, Silcoon, Beautifly or Dustox is unacquired.
      if (dex.Get(PokeName.Wurmple).Acquired && !dex.Get(PokeName.Cascoon).Acquired ||
          (!dex.Get(PokeName.Silcoon).Acquired || !dex.Get(PokeName.Beautifly).Acquired || !dex.Get(PokeName.Dustox).Acquired))
      {
        IList<PokeName> family2 = new List<PokeName>();

        // Each cocoon is offered until it is owned, and each adult form only after its own cocoon.
        // Example: with Wurmple and Silcoon owned, the pool is Cascoon and Beautifly.
        if (!dex.Get(PokeName.Cascoon).Acquired)
          family2.Add(PokeName.Cascoon);
        if (!dex.Get(PokeName.Silcoon).Acquired)
          family2.Add(PokeName.Silcoon);
        if (dex.Get(PokeName.Silcoon).Acquired && !dex.Get(PokeName.Beautifly).Acquired)
          family2.Add(PokeName.Beautifly);
        if (dex.Get(PokeName.Cascoon).Acquired && !dex.Get(PokeName.Dustox).Acquired)
          family2.Add(PokeName.Dustox);

        int rand = JewelRandom.Between(0, family2.Count - 1);

        return family2[rand];
      }
    }

    // Ralts -> Gallade, Gardevoir, MegaGallade, MegaGardevoir
    if (root == PokeName.Ralts)
    {
      // Ralts's rule (InnerPower board): Ralts, then Kirlia, then the branch and mega forms.
      if (!dex.Get(PokeName.Ralts).Acquired)
        return PokeName.Ralts;
      if (dex.Get(PokeName.Ralts).Acquired && !dex.Get(PokeName.Kirlia).Acquired)
        return PokeName.Kirlia;
      // As with Wurmple, && binds first. Ralts and Kirlia are both owned by this point, so the
      // block is entered if any of Gallade, MegaGallade, Gardevoir or MegaGardevoir is unacquired.
      if (dex.Get(PokeName.Ralts).Acquired && dex.Get(PokeName.Kirlia).Acquired &&
          !dex.Get(PokeName.Gallade).Acquired ||
          (!dex.Get(PokeName.MegaGallade).Acquired || !dex.Get(PokeName.Gardevoir).Acquired || !dex.Get(PokeName.MegaGardevoir).Acquired))
      {
        IList<PokeName> family2 = new List<PokeName>();

        // Example: with Gallade owned and Gardevoir not, the pool is Gardevoir plus MegaGallade if
        // still missing; MegaGardevoir waits until Gardevoir is owned.
        if (!dex.Get(PokeName.Gallade).Acquired)
          family2.Add(PokeName.Gallade);
        if (!dex.Get(PokeName.Gardevoir).Acquired)
          family2.Add(PokeName.Gardevoir);
        if (dex.Get(PokeName.Gallade).Acquired && !dex.Get(PokeName.MegaGallade).Acquired)
          family2.Add(PokeName.MegaGallade);
        if (dex.Get(PokeName.Gardevoir).Acquired && !dex.Get(PokeName.MegaGardevoir).Acquired)
          family2.Add(PokeName.MegaGardevoir);

        int rand = JewelRandom.Between(0, family2.Count - 1);

        return family2[rand];
      }
    }

    // Lets GetSelectChars fall back to its generic one-member or walk rules.
    return null;
  }

  /// <summary>
  /// Builds one face per entry of _chars, in the same order, which keeps CharImages aligned with
  /// Chars.
  /// </summary>
  private IList<GUIAnimation> GetSelectedCharImages()
  {
    List<GUIAnimation> images = new List<GUIAnimation>();
    foreach (PokeName name in _chars)
    {
      images.Add(LoadImage(name));
    }

    return images;
  }

  /// <summary>
  /// Species with several face forms get a newly built, center-origin animation with a randomly
  /// chosen form. Every other species takes its face from the shared ResourcesLoader.PokemonFace
  /// table, keyed by name.
  /// </summary>
  private GUIAnimation LoadImage(PokeName name)
  {
    // If the name of the pokemon is one of these, then just randomly choose a form.
    if (name == PokeName.Shaymin || name == PokeName.Pyroar || name == PokeName.Darmanitan ||
        name == PokeName.Frillish || name == PokeName.Jellicent || name == PokeName.Shellos ||
        name == PokeName.Gastrodon || name == PokeName.Basculin || name == PokeName.Meowstic)
    {
      // Two forms: 0 picks "00" and 1 picks "00a".
      int rand = JewelRandom.Between(0, 1);
      string form = rand == 0 ? "00" : "00a";
      // The path is built from the enum's name, so Shaymin with rand 1 gives "face/Shaymin/00a";
      // renaming an enum member means renaming its folder.
      return new GUIAnimation(ImageOrigin.Center, new[] {"face/" + name + "/" + form});
    }
    else if (name == PokeName.Kyurem)
    {
      // Kyurem has three forms: 0 gives "00", 1 gives "00a" and 2 gives "00b".
      int rand = JewelRandom.Between(0, 2);
      string form = rand == 0 ? "00" : rand == 1 ? "00a" : "00b";
      return new GUIAnimation(ImageOrigin.Center, new[] {"face/" + name + "/" + form});
    }
    else
      return ResourcesLoader.PokemonFace[name];
  }

  /// <summary>
  /// Maps each board type to its background, with some types sharing one. BugContest and Safari
  /// both use BugGrass, and RockHead, AncientPower and Cave all use Rock. A type without a case
  /// throws, so a new BoardType needs a case here and in GetBoardTypeFamilies, or building its
  /// theme fails.
  /// </summary>
  public static BackgroundType GetSelectBackground(BoardType type)
  {
    switch (type)
    {
      case BoardType.InnerPower:
        return BackgroundType.Psychic;

      case BoardType.Ocean:
        return BackgroundType.Ocean;

      case BoardType.Riverside:
        return BackgroundType.Water;

      case BoardType.IceCavern:
        return BackgroundType.Ice;

      case BoardType.Forest:
        return BackgroundType.Grass;

      case BoardType.MetalHeroes:
        return BackgroundType.Steel;

      case BoardType.MistyTerrain:
        return BackgroundType.Fairy;

      case BoardType.SpookyMansion:
        return BackgroundType.Poison;

      case BoardType.EeveeDex:
        return BackgroundType.Eevee;

      case BoardType.Volcano:
        return BackgroundType.Fire;

      case BoardType.BugContest:
      case BoardType.Safari:
        return BackgroundType.BugGrass;

      case BoardType.PowerPlant:
        return BackgroundType.Electric;

      case BoardType.Ruins:
        return BackgroundType.Wall;

      case BoardType.Desert:
        return BackgroundType.Sand;

      case BoardType.City:
        return BackgroundType.City;

      case BoardType.Dojo:
        return BackgroundType.Dojo;

      case BoardType.WyvernHill:
        return BackgroundType.Dragon;

      case BoardType.Starters:
        return BackgroundType.TriColor;

      case BoardType.BraveBirds:
        return BackgroundType.Flying;

      case BoardType.LegendTeams:
      case BoardType.SuperLegends:
        return BackgroundType.Legend;

      case BoardType.RockHead:
      case BoardType.AncientPower:
      case BoardType.Cave:
        return BackgroundType.Rock;

      default:
        // Reached only by a BoardType value not listed above.
        throw new ArgumentOutOfRangeException();
    }
  }

  /// <summary>
  /// Lists the family roots for each board type. Each root must be a key with a nonempty list in
  /// the Pokedex family multimap, which GetSelectChars asserts, and each case needs at least
  /// Board.CharactersQuantity roots. The list is shuffled before it is returned, so each call sees
  /// a new order.
  /// </summary>
  private static IList<PokeName> GetBoardTypeFamilies(BoardType type)
  {
    IList<PokeName> list = new List<PokeName>();
    switch (type)
    {
      // Charmander here goes through the staged rule in GetSpecialFamily; the other starters use
      // the generic walk.
      case BoardType.Starters:
        list.Add(PokeName.Bulbasaur);
        list.Add(PokeName.Charmander);
        list.Add(PokeName.Squirtle);
        list.Add(PokeName.Chikorita);
        list.Add(PokeName.Cyndaquil);
        list.Add(PokeName.Totodile);
        list.Add(PokeName.Treecko);
        list.Add(PokeName.Torchic);
        list.Add(PokeName.Mudkip);
        list.Add(PokeName.Turtwig);
        list.Add(PokeName.Chimchar);
        list.Add(PokeName.Piplup);
        list.Add(PokeName.Snivy);
        list.Add(PokeName.Tepig);
        list.Add(PokeName.Oshawott);
        list.Add(PokeName.Chespin);
        list.Add(PokeName.Fennekin);
        list.Add(PokeName.Froakie);
        break;

      case BoardType.Forest:
        list.Add(PokeName.Aipom);
        list.Add(PokeName.Oddish);
        list.Add(PokeName.Bellsprout);
        list.Add(PokeName.Exeggcute);
        list.Add(PokeName.Tangela);
        list.Add(PokeName.Hoppip);
        list.Add(PokeName.Sunkern);
        list.Add(PokeName.Lotad);
        list.Add(PokeName.Seedot);
        list.Add(PokeName.Shroomish);
        list.Add(PokeName.Budew);
        list.Add(PokeName.Tropius);
        list.Add(PokeName.Cherubi);
        list.Add(PokeName.Carnivine);
        list.Add(PokeName.Pansage);
        list.Add(PokeName.Petilil);
        list.Add(PokeName.Deerling);
        list.Add(PokeName.Foongus);
        list.Add(PokeName.Skiddo);
        break;

      case BoardType.Volcano:
        list.Add(PokeName.Vulpix);
        list.Add(PokeName.Growlithe);
        list.Add(PokeName.Ponyta);
        list.Add(PokeName.Magby);
        list.Add(PokeName.Slugma);
        list.Add(PokeName.Houndour);
        list.Add(PokeName.Numel);
        list.Add(PokeName.Torkoal);
        list.Add(PokeName.Pansear);
        list.Add(PokeName.Darumaka);
        list.Add(PokeName.Heatmor);
        list.Add(PokeName.Larvesta);
        list.Add(PokeName.Litleo);
        break;

      // Poliwag and Slowpoke here have branching rules in GetSpecialFamily, and Shellos and
      // Basculin get a random face form in LoadImage.
      case BoardType.Riverside:
        list.Add(PokeName.Psyduck);
        list.Add(PokeName.Poliwag);
        list.Add(PokeName.Slowpoke);
        list.Add(PokeName.Goldeen);
        list.Add(PokeName.Wooper);
        list.Add(PokeName.Qwilfish);
        list.Add(PokeName.Remoraid);
        list.Add(PokeName.Barboach);
        list.Add(PokeName.Feebas);
        list.Add(PokeName.Bidoof);
        list.Add(PokeName.Buizel);
        list.Add(PokeName.Shellos);
        list.Add(PokeName.Finneon);
        list.Add(PokeName.Panpour);
        list.Add(PokeName.Tympole);
        list.Add(PokeName.Basculin);
        break;

      case BoardType.BugContest:
        list.Add(PokeName.Caterpie);
        list.Add(PokeName.Weedle);
        list.Add(PokeName.Paras);
        list.Add(PokeName.Venonat);
        list.Add(PokeName.Scyther);
        list.Add(PokeName.Pinsir);
        list.Add(PokeName.Ledyba);
        list.Add(PokeName.Spinarak);
        list.Add(PokeName.Yanma);
        list.Add(PokeName.Pineco);
        list.Add(PokeName.Shuckle);
        list.Add(PokeName.Nincada);
        list.Add(PokeName.Wurmple);
        list.Add(PokeName.Volbeat);
        list.Add(PokeName.Illumise);
        list.Add(PokeName.Surskit);
        list.Add(PokeName.Kricketot);
        list.Add(PokeName.Burmy);
        list.Add(PokeName.Combee);
        list.Add(PokeName.Sewaddle);
        list.Add(PokeName.Venipede);
        list.Add(PokeName.Dwebble);
        list.Add(PokeName.Karrablast);
        list.Add(PokeName.Shelmet);
        list.Add(PokeName.Scatterbug);
        break;

      case BoardType.Dojo:
        list.Add(PokeName.Mankey);
        list.Add(PokeName.Machop);
        list.Add(PokeName.Tyrogue);
        list.Add(PokeName.Makuhita);
        list.Add(PokeName.Meditite);
        list.Add(PokeName.Heracross);
        list.Add(PokeName.Riolu);
        list.Add(PokeName.Croagunk);
        list.Add(PokeName.Timburr);
        list.Add(PokeName.Scraggy);
        list.Add(PokeName.Mienfoo);
        list.Add(PokeName.Hawlucha);
        list.Add(PokeName.Sawk);
        list.Add(PokeName.Throh);
        list.Add(PokeName.Pancham);
        break;

      case BoardType.BraveBirds:
        list.Add(PokeName.Pidgey);
        list.Add(PokeName.Spearow);
        list.Add(PokeName.Hoothoot);
        list.Add(PokeName.Taillow);
        list.Add(PokeName.Starly);
        list.Add(PokeName.Pidove);
        list.Add(PokeName.Fletchling);
        list.Add(PokeName.Farfetchd);
        list.Add(PokeName.Doduo);
        list.Add(PokeName.Murkrow);
        list.Add(PokeName.Wingull);
        list.Add(PokeName.Chatot);
        list.Add(PokeName.Ducklett);
        list.Add(PokeName.Rufflet);
        list.Add(PokeName.Vullaby);
        break;

      case BoardType.City:
        list.Add(PokeName.Rattata);
        list.Add(PokeName.Meowth);
        list.Add(PokeName.Grimer);
        list.Add(PokeName.Lickitung);
        list.Add(PokeName.Happiny);
        list.Add(PokeName.Porygon);
        list.Add(PokeName.Munchlax);
        list.Add(PokeName.Tauros);
        list.Add(PokeName.Smeargle);
        list.Add(PokeName.Stantler);
        list.Add(PokeName.Miltank);
        list.Add(PokeName.Zigzagoon);
        list.Add(PokeName.Skitty);
        list.Add(PokeName.Gulpin);
        list.Add(PokeName.Castform);
        list.Add(PokeName.Lillipup);
        list.Add(PokeName.Glameow);
        list.Add(PokeName.Audino);
        list.Add(PokeName.Trubbish);
        list.Add(PokeName.Bouffalant);
        list.Add(PokeName.Furfrou);
        break;

      case BoardType.Ocean:
        list.Add(PokeName.Tentacool);
        list.Add(PokeName.Krabby);
        list.Add(PokeName.Horsea);
        list.Add(PokeName.Staryu);
        list.Add(PokeName.Magikarp);
        list.Add(PokeName.Lapras);
        list.Add(PokeName.Corsola);
        list.Add(PokeName.Mantyke);
        list.Add(PokeName.Carvanha);
        list.Add(PokeName.Wailmer);
        list.Add(PokeName.Corphish);
        list.Add(PokeName.Clamperl);
        list.Add(PokeName.Luvdisc);
        list.Add(PokeName.Alomomola);
        list.Add(PokeName.Clauncher);
        break;

      // Each Unown letter is its own root, so this board draws separate letters as separate
      // families.
      case BoardType.Ruins:
        list.Add(PokeName.UnownA);
        list.Add(PokeName.UnownB);
        list.Add(PokeName.UnownC);
        list.Add(PokeName.UnownD);
        list.Add(PokeName.UnownE);
        list.Add(PokeName.UnownF);
        list.Add(PokeName.UnownG);
        list.Add(PokeName.UnownH);
        list.Add(PokeName.UnownI);
        list.Add(PokeName.UnownJ);
        list.Add(PokeName.UnownK);
        list.Add(PokeName.UnownL);
        list.Add(PokeName.UnownM);
        list.Add(PokeName.UnownN);
        list.Add(PokeName.UnownO);
        list.Add(PokeName.UnownP);
        list.Add(PokeName.UnownQ);
        list.Add(PokeName.UnownR);
        list.Add(PokeName.UnownS);
        list.Add(PokeName.UnownT);
        list.Add(PokeName.UnownU);
        list.Add(PokeName.UnownV);
        list.Add(PokeName.UnownW);
        list.Add(PokeName.UnownX);
        list.Add(PokeName.UnownY);
        list.Add(PokeName.UnownZ);
        list.Add(PokeName.UnownQuestion);
        list.Add(PokeName.UnownExclamation);
        break;

      case BoardType.AncientPower:
        list.Add(PokeName.Omanyte);
        list.Add(PokeName.Kabuto);
        list.Add(PokeName.Aerodactyl);
        list.Add(PokeName.Relicanth);
        list.Add(PokeName.Anorith);
        list.Add(PokeName.Lileep);
        list.Add(PokeName.Shieldon);
        list.Add(PokeName.Cranidos);
        list.Add(PokeName.Tirtouga);
        list.Add(PokeName.Archen);
        list.Add(PokeName.Tyrunt);
        list.Add(PokeName.Amaura);
        break;

      case BoardType.PowerPlant:
        list.Add(PokeName.Pichu);
        list.Add(PokeName.Elekid);
        list.Add(PokeName.Mareep);
        list.Add(PokeName.Electrike);
        list.Add(PokeName.Plusle);
        list.Add(PokeName.Minun);
        list.Add(PokeName.Shinx);
        list.Add(PokeName.Pachirisu);
        list.Add(PokeName.Blitzle);
        list.Add(PokeName.Tynamo);
        list.Add(PokeName.Rotom);
        list.Add(PokeName.Emolga);
        list.Add(PokeName.Helioptile);
        list.Add(PokeName.Chinchou);
        list.Add(PokeName.Joltik);
        list.Add(PokeName.Stunfisk);
        break;

      case BoardType.RockHead:
        list.Add(PokeName.Geodude);
        list.Add(PokeName.Onix);
        list.Add(PokeName.Rhyhorn);
        list.Add(PokeName.Phanpy);
        list.Add(PokeName.Bonsly);
        list.Add(PokeName.Larvitar);
        list.Add(PokeName.Nosepass);
        list.Add(PokeName.Solrock);
        list.Add(PokeName.Lunatone);
        list.Add(PokeName.Roggenrola);
        list.Add(PokeName.Binacle);
        list.Add(PokeName.Carbink);
        break;

      case BoardType.MetalHeroes:
        list.Add(PokeName.Magnemite);
        list.Add(PokeName.Skarmory);
        list.Add(PokeName.Aron);
        list.Add(PokeName.Beldum);
        list.Add(PokeName.Bronzor);
        list.Add(PokeName.Ferroseed);
        list.Add(PokeName.Klink);
        list.Add(PokeName.Pawniard);
        list.Add(PokeName.Klefki);
        list.Add(PokeName.Honedge);
        list.Add(PokeName.Durant);
        break;

      case BoardType.InnerPower:
        list.Add(PokeName.Abra);
        list.Add(PokeName.Drowzee);
        list.Add(PokeName.Natu);
        list.Add(PokeName.Girafarig);
        list.Add(PokeName.Ralts);
        list.Add(PokeName.Spoink);
        list.Add(PokeName.Spinda);
        list.Add(PokeName.Chingling);
        list.Add(PokeName.Absol);
        list.Add(PokeName.Munna);
        list.Add(PokeName.Zorua);
        list.Add(PokeName.Gothita);
        list.Add(PokeName.Solosis);
        list.Add(PokeName.Elgyem);
        list.Add(PokeName.Espurr);
        list.Add(PokeName.Inkay);
        break;

      case BoardType.MistyTerrain:
        list.Add(PokeName.Igglybuff);
        list.Add(PokeName.Cleffa);
        list.Add(PokeName.MimeJr);
        list.Add(PokeName.Togepi);
        list.Add(PokeName.Azurill);
        list.Add(PokeName.Snubbull);
        list.Add(PokeName.Mawile);
        list.Add(PokeName.Cottonee);
        list.Add(PokeName.Flabebe);
        list.Add(PokeName.Spritzee);
        list.Add(PokeName.Swirlix);
        list.Add(PokeName.Dedenne);
        break;

      case BoardType.IceCavern:
        list.Add(PokeName.Seel);
        list.Add(PokeName.Shellder);
        list.Add(PokeName.Smoochum);
        list.Add(PokeName.Sneasel);
        list.Add(PokeName.Swinub);
        list.Add(PokeName.Delibird);
        list.Add(PokeName.Snorunt);
        list.Add(PokeName.Spheal);
        list.Add(PokeName.Snover);
        list.Add(PokeName.Vanillite);
        list.Add(PokeName.Cubchoo);
        list.Add(PokeName.Cryogonal);
        list.Add(PokeName.Bergmite);
        break;

      // Eevee and each of its evolutions are listed as separate roots, so each is looked up and
      // picked as its own family, not as a stage after Eevee.
      case BoardType.EeveeDex:
        list.Add(PokeName.Eevee);
        list.Add(PokeName.Vaporeon);
        list.Add(PokeName.Jolteon);
        list.Add(PokeName.Flareon);
        list.Add(PokeName.Umbreon);
        list.Add(PokeName.Espeon);
        list.Add(PokeName.Glaceon);
        list.Add(PokeName.Leafeon);
        list.Add(PokeName.Sylveon);
        break;

      case BoardType.Desert:
        list.Add(PokeName.Sandshrew);
        list.Add(PokeName.Diglett);
        list.Add(PokeName.Cubone);
        list.Add(PokeName.Trapinch);
        list.Add(PokeName.Cacnea);
        list.Add(PokeName.Baltoy);
        list.Add(PokeName.Gible);
        list.Add(PokeName.Hippopotas);
        list.Add(PokeName.Maractus);
        list.Add(PokeName.Sandile);
        list.Add(PokeName.Sigilyph);
        break;

      case BoardType.Safari:
        list.Add(PokeName.Ekans);
        list.Add(PokeName.NidoranM);
        list.Add(PokeName.NidoranF);
        list.Add(PokeName.Kangaskhan);
        list.Add(PokeName.Ditto);
        list.Add(PokeName.Sentret);
        list.Add(PokeName.Poochyena);
        list.Add(PokeName.Slakoth);
        list.Add(PokeName.Zangoose);
        list.Add(PokeName.Seviper);
        list.Add(PokeName.Kecleon);
        list.Add(PokeName.Stunky);
        list.Add(PokeName.Patrat);
        list.Add(PokeName.Purrloin);
        list.Add(PokeName.Minccino);
        list.Add(PokeName.Buneary);
        break;

      case BoardType.Cave:
        list.Add(PokeName.Zubat);
        list.Add(PokeName.Koffing);
        list.Add(PokeName.Wynaut);
        list.Add(PokeName.Dunsparce);
        list.Add(PokeName.Gligar);
        list.Add(PokeName.Teddiursa);
        list.Add(PokeName.Whismur);
        list.Add(PokeName.Woobat);
        list.Add(PokeName.Drilbur);
        list.Add(PokeName.Skorupi);
        list.Add(PokeName.Bunnelby);
        break;

      case BoardType.WyvernHill:
        list.Add(PokeName.Dratini);
        list.Add(PokeName.Swablu);
        list.Add(PokeName.Bagon);
        list.Add(PokeName.Druddigon);
        list.Add(PokeName.Axew);
        list.Add(PokeName.Deino);
        list.Add(PokeName.Skrelp);
        list.Add(PokeName.Goomy);
        list.Add(PokeName.Noibat);
        break;

      case BoardType.SpookyMansion:
        list.Add(PokeName.Gastly);
        list.Add(PokeName.Misdreavus);
        list.Add(PokeName.Sableye);
        list.Add(PokeName.Shuppet);
        list.Add(PokeName.Duskull);
        list.Add(PokeName.Litwick);
        list.Add(PokeName.Yamask);
        list.Add(PokeName.Golett);
        list.Add(PokeName.Drifloon);
        list.Add(PokeName.Spiritomb);
        list.Add(PokeName.Frillish);
        list.Add(PokeName.Phantump);
        list.Add(PokeName.Pumpkaboo);
        break;

      case BoardType.LegendTeams:
        list.Add(PokeName.Articuno);
        list.Add(PokeName.Zapdos);
        list.Add(PokeName.Moltres);
        list.Add(PokeName.Raikou);
        list.Add(PokeName.Entei);
        list.Add(PokeName.Suicune);
        list.Add(PokeName.Latias);
        list.Add(PokeName.Latios);
        list.Add(PokeName.Uxie);
        list.Add(PokeName.Azelf);
        list.Add(PokeName.Mesprit);
        list.Add(PokeName.Cobalion);
        list.Add(PokeName.Terrakion);
        list.Add(PokeName.Keldeo);
        list.Add(PokeName.Virizion);
        list.Add(PokeName.Tornadus);
        list.Add(PokeName.Thundurus);
        list.Add(PokeName.Landorus);
        break;

      // Several entries here have special handling: Mewtwo in GetSpecialFamily, and Shaymin and
      // Kyurem through random face forms in LoadImage.
      case BoardType.SuperLegends:
        list.Add(PokeName.Mewtwo);
        list.Add(PokeName.Lugia);
        list.Add(PokeName.Hooh);
        list.Add(PokeName.Groudon);
        list.Add(PokeName.Kyogre);
        list.Add(PokeName.Rayquaza);
        list.Add(PokeName.Deoxys);
        list.Add(PokeName.Phione);
        list.Add(PokeName.Palkia);
        list.Add(PokeName.Dialga);
        list.Add(PokeName.Giratina);
        list.Add(PokeName.Heatran);
        list.Add(PokeName.Regigigas);
        list.Add(PokeName.Cresselia);
        list.Add(PokeName.Darkrai);
        list.Add(PokeName.Shaymin);
        list.Add(PokeName.Arceus);
        list.Add(PokeName.Victini);
        list.Add(PokeName.Reshiram);
        list.Add(PokeName.Zekrom);
        list.Add(PokeName.Kyurem);
        list.Add(PokeName.Meloetta);
        list.Add(PokeName.Genesect);
        list.Add(PokeName.Xerneas);
        list.Add(PokeName.Yveltal);
        list.Add(PokeName.Zygarde);
        list.Add(PokeName.Diancie);
        break;

      default:
        // The exception carries the type's enum name as its text.
        throw new ArgumentOutOfRangeException("" + type);
    }

    // The shuffle makes GetSelectChars' early stop pick a random subset of families, and makes the
    // order of AllPossibleChars vary between calls.
    return JewelRandom.Shuffle(list);
  }
}
