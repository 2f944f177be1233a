using UnityEngine;

/// <summary>
/// Abstract class that represents a button.
/// </summary>
public abstract class Button : GUIObject
{
    protected Rect _pos;
    private bool _visible;
    private GUIContent _content;
    private GUIStyle _style;

    /// <summary>
    /// Do after this button is pressed.
    /// </summary>
    public abstract void DoForwardActions();
    /// <summary>
    /// Method to invoke when this button is clicked.
    /// </summary>
    public abstract void OnClick();
    /// <summary>
    /// Verifies additional conditions, prior this button be clicked for real.
    /// </summary>
    /// <returns>True, if the click may be handled. Otherwise, false.</returns>
    public abstract bool ExtraClickConditions();

    public Button()
    {
        _pos = new Rect();
        _visible = true;
        _content = new GUIContent();
        _style = new GUIStyle();
    }

    ~Button()
    {
        _content = null;
        _style = null;
    }

    /// <summary>
    /// Does the button is visible?
    /// </summary>
    public bool Visible
    {
        get {
            return _visible;
        }
        set {
            OnChangeVisibility(value);
        }
    }

    // See GUIObject.OnGUI()
    public void OnGUI()
    {
        if (!_visible) return;

        if (GUI.Button(_pos, _content, _style) && ExtraClickConditions())
        {
            PlaySound();
            OnClick();
        }

        DoForwardActions();
    }

    /// <summary>
    /// Texture normal.
    /// </summary>
    public Texture2D NormalTex
    {
        get { return _style.normal.background; }
        set { _style.normal.background = value; }
    }

    /// <summary>
    /// Texture hover.
    /// </summary>
    public Texture2D HoverTex
    {
        get { return _style.hover.background; }
        set { _style.hover.background = value; }
    }

    /// <summary>
    /// Plays the click sound.
    /// </summary>
    virtual protected void PlaySound()
    {
        Audio.PlaySfx(SfxFile.ButtonClick);
    }

    /// <summary>
    /// When the button visibily is changed, invoke this method.
    /// </summary>
    /// <param name="newValue">The new visibility.</param>
    virtual protected void OnChangeVisibility(bool newValue)
    {
        this._visible = newValue;
    }
}
