/*
 * Holds the player's saved progress as static state. The static constructor loads a UserData once,
 * on first use, from a binary file under Application.persistentDataPath, and builds the Pokedex
 * and ScoreInfo from it. Persist collects their exported arrays and the language into a new
 * UserData and serializes it back to the same file. Load falls back to defaults when the file is
 * missing or cannot be deserialized.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using UnityEngine;

public static class User {
  private static string _file = Application.persistentDataPath + "/bepokedsave.dat";
  private static Pokedex _pokedex;
  private static ScoreInfo _score;
  private static Language _language;

  static User() {
    UserData data = Load();
    _score = new ScoreInfo(data);
    _pokedex = new Pokedex(data);
    _language = data.language;
  }

  public static Language Language {
    get {
      return _language;
    }
    // Setting the language reloads resources for it and saves right away.
    set {
      _language = value;
      ResourcesLoader.Reload(_language);
      Persist();
    }
  }

  public static Pokedex Pokedex { get { return _pokedex; } }
  public static ScoreInfo ScoreInfo { get { return _score; } }

  public static void Persist() {
    BinaryFormatter bf = new BinaryFormatter();
    FileStream file = File.Open(_file, FileMode.OpenOrCreate);
    UserData data = new UserData();
    data.stats = Pokedex.ExportStats();
    data.scores = ScoreInfo.ExportScores();
    data.premieres = ScoreInfo.ExportPremieres();
    data.language = Language;
    bf.Serialize(file, data);
    file.Close();
  }

  /// <summary>
  /// True only when every non-Pokeball entry is acquired, every board score reaches GoalScore and
  /// every premiere equals 64.
  /// </summary>
  public static bool HasEverything {
    get {
      foreach (PokemonStats stat in Pokedex.ExportStats()) {
        if (stat.Name == PokeName.Pokeball) {
          continue;
        }
        if (!stat.Acquired) {
          return false;
        }
      }
      foreach (int score in ScoreInfo.ExportScores()) {
        if (score < ScoreInfo.GoalScore) {
          return false;
        }
      }

      foreach (int premier in ScoreInfo.ExportPremieres()) {
        if (premier != 64) {
          return false;
        }
      }
      return true;
    }
  }

  private static UserData Load() {
    if (!File.Exists(_file)) {
      return UserData.DefaultInstance;
    }

    // Only out-of-memory and serialization errors fall back to defaults. Any other exception from
    // opening or reading the file propagates out of the static constructor.
    try {
      BinaryFormatter bf = new BinaryFormatter();
      using (FileStream file = File.OpenRead(_file)) {
        return (UserData)bf.Deserialize(file);
      }

    } catch(OutOfMemoryException) {
      return UserData.DefaultInstance;

    } catch(SerializationException) {
      return UserData.DefaultInstance;
    }
  }
}

[Serializable]
public class UserData {
  public PokemonStats[] stats;
  public int[] scores;
  public int[] premieres;
  public Language language;

  /// <summary>
  /// Builds a new instance on each read, with Portuguese as the language and one PokemonStats per
  /// PokeName. The score and premiere arrays are zeroed and sized by the BoardType count, which
  /// matches what ScoreInfo's constructor indexes.
  /// </summary>
  public static UserData DefaultInstance {
    get {
      var pokeNames = EnumUtil.GetValues<PokeName>().ToList();
      var boardTypes = EnumUtil.GetValues<BoardType>().ToList();
      UserData data = new UserData();
      data.language = Language.Portuguese;
      data.stats = new PokemonStats[pokeNames.Count];
      int i = 0;
      foreach (PokeName name in pokeNames) {
        data.stats[i++] = new PokemonStats(name);
      }

      data.scores = new int[boardTypes.Count];
      data.premieres = new int[boardTypes.Count];
      for (int j = 0; j < boardTypes.Count; j++) {
        data.scores[j] = 0;
        data.premieres[j] = 0;
      }
      return data;
    }
  }
}
