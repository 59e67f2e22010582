// Replacement for EasyTouch Controls (ETCButton, ETCTouchPad, ETCJoystick), written from its callers in
// src/; not the maker's code. The host's touches call OnPointerDown, OnDrag and OnPointerUp.
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class ETCAxis
{
    public float axisValue;
}

public class ETCButton : MonoBehaviour
{
    public UnityEvent onDown = new UnityEvent();
    public bool isOn;
    public Sprite normalSprite, pressedSprite;

    public void OnPointerDown() { isOn = true; onDown.Invoke(); }
    public void OnPointerUp() => isOn = false;
}

/// <summary>The axes hold the drag of the frame the host last reported; touch up zeroes them.</summary>
public class ETCTouchPad : MonoBehaviour
{
    public ETCAxis axisX = new ETCAxis(), axisY = new ETCAxis();
    public UnityEvent onTouchStart = new UnityEvent(), onTouchUp = new UnityEvent();

    public void OnPointerDown() => onTouchStart.Invoke();
    public void OnDrag(Vector2 delta) { axisX.axisValue = delta.x; axisY.axisValue = delta.y; }

    public void OnPointerUp()
    {
        OnDrag(new Vector2(0, 0));
        onTouchUp.Invoke();
    }
}

/// <summary>The axes are the thumb's offset from the centre over the radius; a drag past the rim holds
/// the thumb on the rim, so a diagonal reads about 0.71 on each axis.</summary>
public class ETCJoystick : MonoBehaviour
{
    public ETCAxis axisX = new ETCAxis(), axisY = new ETCAxis();
    public float radius = 100;

    public void OnDrag(Vector2 thumb)
    {
        var reach = Math.Max(radius, MathF.Sqrt(thumb.x * thumb.x + thumb.y * thumb.y));
        axisX.axisValue = thumb.x / reach;
        axisY.axisValue = thumb.y / reach;
    }

    public void OnPointerUp() => OnDrag(new Vector2(0, 0));
}
