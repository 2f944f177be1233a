/*
 * A button that switches the user's language and makes the title screen rebuild its buttons.
 * Clicking the language that is already active does nothing.
 */
using UnityEngine;

public class LanguageButton : Button
{
    private readonly Language    _language;
    private readonly TitleScreen _title;
    public LanguageButton(Language language, TitleScreen title)
    {
        _language = language;
        _title    = title;
    }

    public Rect Position {
        get { return _pos; }
        set { _pos = value; }
    }

    public override void DoForwardActions()
    {
    }

    public override void OnClick()
    {
        if (User.Language == _language) return;
        User.Language = _language;
        // Re-reads the scene button textures after the language has changed.
        _title.ReloadResources();
    }

    public override bool ExtraClickConditions()
    {
        return true;
    }
}
