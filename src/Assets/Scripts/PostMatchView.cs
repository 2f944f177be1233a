/*
 * Builds the 594x391 panel shown after a match, centred on the screen, with a button that returns
 * to level selection for the same board. AddPostMatchSummary adds the match's broken quantities to
 * the user's pokedex and updates the score records. It keeps only the characters that became
 * acquired during that call and then persists the user. OnGUI draws the score, the premier count,
 * record markers for any new records and the faces of those newly acquired characters.
 */
using System.Collections.Generic;
using UnityEngine;

public class PostMatchView : GUIObject
{
    private const int Width = 594;
    private const int Height = 391;

    private readonly Rect _pos;
    private readonly SceneSelectionButton _return;
    private readonly IList<Rect> _imagesPos;
    private readonly Rect _scoreHighPos;
    private readonly Rect _premierHighPos;
    private readonly Rect _scorePos;
    private readonly Rect _premierPos;
    private int _score;
    private int _premieres;
    private readonly BoardType _level;
    private bool _showPremiereHigh;
    private bool _showScoreHigh;
    private GUIStyle _scoreStyle;
    private readonly IList<PokeName> _chars;

    public PostMatchView(BoardType level)
    {
        _pos = new Rect(Screen.width / 2 - Width / 2, Screen.height / 2 - Height / 2, Width, Height);
        _return = new SceneSelectionButton(SceneType.LevelSelect, level);
        _return.NormalTex = ResourcesLoader.Return;
        _return.HoverTex = ResourcesLoader.ReturnHover;
        _return.Position = new Rect(_pos.x + 100, _pos.y + 317, 154, 56);
        _score = 0;
        _premieres = 0;
        _scoreHighPos = new Rect(_pos.x + 256, _pos.y + 94, 90, 66);
        _premierHighPos = new Rect(_pos.x + 256, _pos.y + 189, 90, 66);
        _scorePos = new Rect(_pos.x + 105, _pos.y + 103, 200, 200);
        _premierPos = new Rect(_pos.x + 118, _pos.y + 199, 200, 200);
        _level = level;
        _showScoreHigh = _showPremiereHigh = false;
        _scoreStyle = new GUIStyle();
        _scoreStyle.normal.textColor = Color.black;
        _scoreStyle.font = ResourcesLoader.FontHoboBig;
        _chars = new List<PokeName>();
        const int numColumns = 3;
        const int size = 64;
        int column = 0;
        int row = 0;
        _imagesPos = new List<Rect>();

        // Precomputes 15 face slots in a 3-column grid of 64-pixel cells, filled row by row; for
        // example, i = 4 lands at column 1, row 1, which is offset (438, 120) from the panel.
        for (int i = 0; i < 15; i++)
        {
            _imagesPos.Add(new Rect(_pos.x + 374 + column * size, _pos.y + 56 + row * size, size, size));
            if (++column % numColumns == 0)
            {
                column = 0;
                row++;
            }
        }
    }

    ~PostMatchView()
    {
        _imagesPos.Clear();
        _scoreStyle = null;
        _chars.Clear();
    }

    public void AddPostMatchSummary(PostMatchStats stats)
    {
        _score = stats.Score;
        _premieres = stats.PremierBalls;
        // Each character's acquired flag is captured before its new quantity is added, so the loop
        // below can tell which characters this match turned acquired.
        IDictionary<PokeName, bool> beforeExecutionAcquired = new Dictionary<PokeName, bool>();
        foreach (PokeName name in stats.OccurredChars)
        {
            beforeExecutionAcquired.Add(name, User.Pokedex.Get(name).Acquired);
            User.Pokedex.Get(name).AddBrokenQuantity(stats.GetQuantity(name));
        }
        IList<bool> rewards = User.ScoreInfo.UpdateWithNewMatch(_level, _score, _premieres);
        // The returned list is read by position: index 0 flags a new premier record and index 1 a
        // new score record.
        _showPremiereHigh = rewards[0];
        _showScoreHigh = rewards[1];
        foreach (PokeName name in stats.OccurredChars)
        {
            if (User.Pokedex.Get(name).Acquired && !beforeExecutionAcquired[name])
            {
                _chars.Add(name);
            }
        }
        // Saves only after both the pokedex and the score updates, so that both changes are stored
        // together.
        User.Persist();
    }

    public bool ContainsCapturedChar()
    {
        return _chars.Count != 0;
    }

    public void OnGUI()
    {
        GUI.DrawTexture(_pos, ResourcesLoader.PostMatchBackground);
        if (_showScoreHigh)
        {
            GUI.DrawTexture(_scoreHighPos, ResourcesLoader.HighScore);
        }
        if (_showPremiereHigh)
        {
            GUI.DrawTexture(_premierHighPos, ResourcesLoader.HighScore);
        }
        GUI.Label(_scorePos, _score.ToString(), _scoreStyle);
        // Shows the premier count, passed through FormatNumber with 2, over a fixed total of 64.
        GUI.Label(_premierPos, BallMeterView.FormatNumber(_premieres, 2) + "/" + 64, _scoreStyle);
        _return.OnGUI();
        int counter = 0;
        // Faces are drawn in the order they were added, into consecutive grid slots.
        foreach (PokeName name in _chars)
        {
            GUI.DrawTexture(_imagesPos[counter++], ResourcesLoader.PokemonFace[name].FirstTex);
        }
    }
}
