/*
 * Abstract base for UI controllers that connects buttons to shared handlers and prepares their
 * press animations. Subclasses supply the four common handlers and findTransform, and init only
 * forwards to findTransform. The delegate setter binds a button's four callback slots to those
 * handlers. The animation setters make sure the button has an Animation component, store clip
 * names on the button and register this object's clips under the same names.
 */
using UnityEngine;

public abstract class SO_BaseUILogic : MonoBehaviour
{
    /// <summary>
    /// Each constant is the name under which a clip is registered on a button and later looked up,
    /// so it must match the literals used in the setters below.
    /// </summary>
    public const string cubePressAnimationStr = "CubeButtonPress";
    public const string cubeUnPressAnimationStr = "CubeButtonUnpress";
    public const string iconPressAnimationStr = "iconButtonPress";
    public const string iconUnPressAnimationStr = "iconButtonUnpress";
    public const string pausePressAnimationStr = "PauseButtonPressSmall";
    public const string pauseUnPressAnimationStr = "PauseButtonUnpressBig";
    public const string ScaleButtonPressAnimationStr = "ScaleButtonPress";
    public const string ScaleButtonUnPressAnimationStr = "ScaleButtonUnPress";
    public AnimationClip cubePress;
    public AnimationClip cubeUnpress;
    public AnimationClip pausePress;
    public AnimationClip pauseUnpress;
    public AnimationClip iconPress;
    public AnimationClip iconUnpress;
    public AnimationClip scaleButtonPress;
    public AnimationClip unScaleButtonPress;

    protected SO_BaseUILogic()
    {
    }

    /// <summary>
    /// True when the button's GameObject also carries an SO_ClickButton component.
    /// </summary>
    public bool checkIsClickButton(SO_BaseButton baseButton)
    {
        return (baseButton.GetComponent<SO_ClickButton>() != null);
    }

    public bool checkIsListButton(SO_BaseButton baseButton)
    {
        return (baseButton.GetComponent<SO_ListButton>() != null);
    }

    /// <summary>
    /// Every call creates new delegates, so any earlier callbacks in these four slots are replaced
    /// rather than combined.
    /// </summary>
    public void commonClickButtonDelegateSet(SO_BaseButton baseButton)
    {
        baseButton.touchDelegate = new SO_BaseButton.touchButton(this.commonTouchButton);
        baseButton.clickDelegate = new SO_BaseButton.clickButton(this.commonTapButton);
        baseButton.leaveDelegate = new SO_BaseButton.leaveButton(this.commonLeaveButton);
        baseButton.dragDelegate = new SO_BaseButton.dragButton(this.commonDragButton);
    }

    /// <summary>
    /// The button stores only the names. The clips themselves live on its Animation component,
    /// which is created here if it is missing.
    /// </summary>
    public void commonCubeButtonAnimationSet(SO_BaseButton baseButton)
    {
        baseButton.pressAnimationStr = "CubeButtonPress";
        baseButton.unPressAnimationStr = "CubeButtonUnpress";
        Animation animation = baseButton.gameObject.GetComponent<Animation>();
        if (animation == null)
        {
            animation = baseButton.gameObject.AddComponent<Animation>();
        }
        // Automatic playback is turned off so that the press clip does not run as soon as the
        // object activates.
        animation.playAutomatically = false;
        // Refers to the same Animation component that was fetched or added above, so the clips are
        // registered on it.
        baseButton.gameObject.animation.AddClip(this.cubePress, "CubeButtonPress");
        baseButton.gameObject.animation.AddClip(this.cubeUnpress, "CubeButtonUnpress");
    }

    public void commonPauseButtonAnimationSet(SO_BaseButton baseButton)
    {
        // The pause button shrinks on press and grows back on release, under its own pair of clip
        // names.
        baseButton.pressAnimationStr = "PauseButtonPressSmall";
        baseButton.unPressAnimationStr = "PauseButtonUnpressBig";
        Animation animation = baseButton.gameObject.GetComponent<Animation>();
        if (animation == null)
        {
            animation = baseButton.gameObject.AddComponent<Animation>();
        }
        animation.playAutomatically = false;
        baseButton.gameObject.animation.AddClip(this.pausePress, "PauseButtonPressSmall");
        baseButton.gameObject.animation.AddClip(this.pauseUnpress, "PauseButtonUnpressBig");
    }

    /// <summary>
    /// The handlers each subclass must provide. commonClickButtonDelegateSet binds them to a
    /// button.
    /// </summary>
    public abstract void commonDragButton(SO_BaseButton obj);
    public abstract void commonLeaveButton(SO_BaseButton obj);
    public abstract void commonTapButton(SO_BaseButton obj);
    public abstract bool commonTouchButton(SO_BaseButton obj);
    public abstract void findTransform();

    public void init()
    {
        this.findTransform();
    }
}
