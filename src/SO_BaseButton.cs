/*
 * Holds the state and callback slots of one screen-space button and the rectangle used to hit-test
 * touches on it. Awake and resetRect read the GUITexture's screen rectangle and grow it by
 * extraRect, and inArea tests a point against the result. Other code fills in the four delegates
 * and the press and unpress animation names.
 */
using UnityEngine;

public class SO_BaseButton : MonoBehaviour
{
    public SO_BaseButton.ButtonState oldState;
    public SO_BaseButton.ButtonState newState;
    public int sign;
    public int dir;
    public float diff;
    public float speed;
    public float touchTime;
    public bool isTouch;
    public string pressAnimationStr;
    public string unPressAnimationStr;
    public GameObject parent;
    public bool isParent;
    public clickButton clickDelegate;
    public touchButton touchDelegate;
    public leaveButton leaveDelegate;
    public dragButton dragDelegate;
    public Rect rect;
    public Rect extraRect;

    public SO_BaseButton()
    {
    }

    /// <summary>
    /// Only stores the margin, so it has no effect until Awake or resetRect rebuilds rect.
    /// </summary>
    public void addExtarRect(Rect extraRect)
    {
        this.extraRect = extraRect;
    }

    private void Awake()
    {
        GlobalDefineData.init();
        this.rect = base.guiTexture.GetScreenRect();
        // Each component of extraRect is added as an offset. For example, screen rect (100, 50,
        // 80, 40) plus extra (-10, -10, 20, 20) gives (90, 40, 100, 60), which widens the hit area
        // by 10 on every side.
        this.rect = new Rect(this.rect.x + this.extraRect.x, this.rect.y + this.extraRect.y, this.rect.width + this.extraRect.width, this.rect.height + this.extraRect.height);
    }

    public bool inArea(Vector2 position, GameObject mArea)
    {
        // The comparisons are strict, so a point lying exactly on an edge of rect counts as
        // outside.
        return (position.x > this.rect.xMin) && ((position.x < this.rect.xMax) && ((position.y > this.rect.yMin) && (position.y < this.rect.yMax)));
    }

    public void resetRect()
    {
        this.rect = base.guiTexture.GetScreenRect();
        this.rect = new Rect(this.rect.x + this.extraRect.x, this.rect.y + this.extraRect.y, this.rect.width + this.extraRect.width, this.rect.height + this.extraRect.height);
    }

    public enum ButtonState
    {
        WAIT,
        TOUCH,
        MOVE,
        CLICK,
        DRAG
    }

    public delegate void clickButton(SO_BaseButton obj);

    public delegate void dragButton(SO_BaseButton obj);

    public delegate void leaveButton(SO_BaseButton obj);

    /// <summary>
    /// Unlike the other three callbacks, the touch callback returns a bool.
    /// </summary>
    public delegate bool touchButton(SO_BaseButton obj);
}
