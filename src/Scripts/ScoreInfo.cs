/*
 * Keeps the best score and best premiere value for each board type. The values are loaded from a
 * UserData's parallel arrays in enum order and exported back as arrays by walking the dictionary
 * keys. A best value rises only when a new match beats it.
 */
using System.Collections.Generic;

public class ScoreInfo {
  private IDictionary<BoardType, int> _scoresByLevel;
  private IDictionary<BoardType, int> _premieresByLevel;

  /// <summary>
  /// The arrays need at least one entry per BoardType value, or indexing throws. Position i pairs
  /// with the i-th value from EnumUtil.GetValues.
  /// </summary>
  public ScoreInfo(UserData data) {
    _scoresByLevel = new Dictionary<BoardType, int>();
    _premieresByLevel = new Dictionary<BoardType, int>();

    int i = 0;
    foreach(BoardType type in EnumUtil.GetValues<BoardType>()) {
      _scoresByLevel.Add(type, data.scores[i]);
      _premieresByLevel.Add(type, data.premieres[i]);
      i++;
    }
  }

  public static int GoalScore = 90000;

  public int[] ExportScores() {
    int[] scores = new int[_scoresByLevel.Count];
    int i = 0;
    foreach (BoardType type in _scoresByLevel.Keys) {
      scores[i++] = _scoresByLevel[type];
    }
    return scores;
  }

  public int[] ExportPremieres() {
    int[] premieres = new int[_premieresByLevel.Count];
    int i = 0;
    foreach (BoardType type in _premieresByLevel.Keys) {
      premieres[i++] = _premieresByLevel[type];
    }
    return premieres;
  }

  public int GetHighScore(BoardType type) {
    return _scoresByLevel[type];
  }

  public int GetPremierHighScore(BoardType type) {
    return _premieresByLevel[type];
  }

  public bool HasPoke(BoardType type) {
    return _scoresByLevel[type] >= GoalScore;
  }

  public bool HasPremier(BoardType type) {
    // Only an exact 64 counts as having the premier.
    return _premieresByLevel[type] == 64;
  }

  /// <summary>
  /// Returns a two-item list: index 0 is true when the premiere best rose, and index 1 when the
  /// score best rose. Ties change nothing, so a stored 500 and a new 500 give false.
  /// </summary>
  public IList<bool> UpdateWithNewMatch(BoardType type, int newScore, int newPremier) {
    IList<bool> updated = new List<bool>();
    updated.Add(false);
    updated.Add(false);

    if (newPremier > GetPremierHighScore(type)) {
      _premieresByLevel[type] = newPremier;
      updated[0] = true;
    }

    if (newScore > GetHighScore(type)) {
      _scoresByLevel[type] = newScore;
      updated[1] = true;
    }

    return updated;
  }
}
