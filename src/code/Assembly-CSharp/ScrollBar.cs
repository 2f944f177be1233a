/*
 * A vertical scrollbar along the right side that turns mouse drags into a 0–1 scroll fraction. A
 * pokeball marker follows the drag, and both the fraction and the marker are hidden or zeroed for
 * the Unown region.
 */
using UnityEngine;

public class ScrollBar : GUIObject
{
    private readonly CharInfo _charInfo;
    private float             _percentage;
    private readonly Rect     _pos;
    private Rect              _markerPos;
    private bool              _clicked;

    public ScrollBar(CharInfo info)
    {
        _charInfo   = info;
        _percentage = 0f;
        // 24 px wide and full screen height, placed 232 px in from the right edge.
        _pos        = new Rect(Screen.width - 24 - 232, 0, 24, Screen.height);
        _markerPos  = new Rect(_pos.x, _pos.y, 24, 24);
        _clicked    = false;
    }

    public void ResetScroll()
    {
        _percentage = 0f;
        _markerPos   = new Rect(_pos.x, _pos.y, 24, 24);
    }

    public float Percentage {
        // Clamped here because dragging past the screen edges can push the raw value outside 0–1.
        get { return _charInfo.Region == DexRegion.Unown ? 0f : Mathf.Clamp01(_percentage) ; }
    }

    public void OnGUI()
    {
        UpdatePercentage();
        GUI.DrawTexture(_pos, ResourcesLoader.Scroll);
        if (_charInfo.Region != DexRegion.Unown)
           GUI.DrawTexture(_markerPos, ResourcesLoader.PokeBallMini);
    }

    private void UpdatePercentage()
    {
        MouseUpdate();
    }

    private void MouseUpdate()
    {
        // Once the pointer has entered the bar, dragging continues even if the pointer leaves it,
        // until the left button is released.
        if (!Input.GetMouseButton(0)) _clicked = false;

        var mp = Input.mousePosition;
        if (mp.x > _pos.x)
            if (mp.x < _pos.x + _pos.width)
                if (mp.y > _pos.y)
                    if (mp.y < _pos.y + _pos.height)
                        _clicked = true;
        if (_clicked && Input.GetMouseButton(0))
        {
            var mouse = Input.mousePosition.y;
            float max = Screen.height;
            // Input.mousePosition counts y upward from the bottom, so the top of the screen gives
            // 0 and the bottom gives close to 1.
            _percentage = 1f - (mouse / max);
            // Converts to GUI coordinates, which count y downward, and subtracts 12 to centre the
            // 24 px marker on the cursor.
            var markerY = Mathf.Clamp(max - mouse - 12, 0, Screen.height - 24);
            _markerPos.Set(_markerPos.x, markerY, _markerPos.width, _markerPos.height);
        }
    }
}
