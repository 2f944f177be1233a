/*
 * A button that switches a CharInfo view to one dex region and is labelled with a short code drawn
 * in black. Its texture marks whether its region is the current one. A click sets the region,
 * refreshes the faces grid, lets CharInfo reset every button's texture, and then marks this button
 * as current again. Clicks are refused while its region is already selected.
 */
using System;
using UnityEngine;

public class DexSelectButton : Button
{
    private readonly DexRegion _region;
    private readonly CharInfo _charInfo;
    private readonly string _text;
    private readonly GUIStyle _styleBlack;

    public DexSelectButton(DexRegion region, CharInfo charInfo, Rect pos)
    {
        _region = region;
        _charInfo = charInfo;
        _text = GetText(region);
        _pos = pos;
        _styleBlack = new GUIStyle();
        _styleBlack.normal.textColor = Color.black;
        _styleBlack.font = ResourcesLoader.FontHobo;
        Texture2D tex;
        if (region != charInfo.Region)
        {
            tex = ResourcesLoader.DexSelectButton;
            HoverTex = tex;
            NormalTex = tex;
        } 
        else
        {
            tex = ResourcesLoader.DexSelectButtonCurrent;
            HoverTex = tex;
            NormalTex = tex;
        }
    }

    public override void DoForwardActions()
    {
        // The label sits 8 pixels right of and 6 pixels below the button's corner.
        GUI.Label(new Rect(_pos.x + 8, _pos.y + 6, _pos.width, _pos.height), _text, _styleBlack);
    }

    public override void OnClick()
    {
        _charInfo.Region = _region;
        _charInfo.FacesGrid.Update(_region);
        // The reset must come before the next line, so that only this button ends up marked as
        // current.
        _charInfo.ClearDexButtonsColor();
        NormalTex = HoverTex = ResourcesLoader.DexSelectButtonCurrent;
    }

    public override bool ExtraClickConditions()
    {
        return _charInfo.Region != _region;
    }

    private string GetText(DexRegion region)
    {
        switch (region)
        {
            case DexRegion.Kanto:
                return "1";
            case DexRegion.Johto:
                return "2";
            case DexRegion.Hoenn:
                return "3";
            case DexRegion.Sinnoh:
                return "4";
            case DexRegion.Unova:
                return "5";
            case DexRegion.Kalos:
                return "6";
            case DexRegion.Unown:
                return "U";
            default:
                // A region with no label code makes the constructor throw.
                throw new ArgumentOutOfRangeException();
        }
    }
}
