/*
 * Base class for UI panels. Subclasses register child objects for click, press or drag-start
 * events, and every event of a kind goes to one overridable handler. It also drives tween and
 * sprite-animation groups on an object's hierarchy. Each register call also sets the object's
 * active state. The tween helpers select components by group number, so one hierarchy can hold
 * several independent sequences.
 */
using UnityEngine;

public class BaseUIController : HPMonoBehaviour
{

    protected void AddUIClickListener(GameObject go, bool isActive = true)
    {
        // Uses +=, so registering the same object twice calls the handler twice per click.
        UIEventListener.Get(go).onClick += OnUIClickHandler;
        go.SetActive(isActive);
    }

    protected void AddUIPressListener(GameObject go, bool isActive = true)
    {
        UIEventListener.Get(go).onPress += OnUIPressHandler;
        go.SetActive(isActive);
    }

    protected void AddUIDragStartListener(GameObject go, bool isActive = true)
    {
        UIEventListener.Get(go).onDragStart += OnUIDragStartHandler;
        go.SetActive(isActive);
    }
    /// <summary>
    /// Empty by default; a subclass overrides it and tells sources apart by the go argument.
    /// </summary>
    protected virtual void OnUIClickHandler(GameObject go)
    {

    }

    protected virtual void OnUIPressHandler(GameObject go, bool isPress)
    {

    }

    protected virtual void OnUIDragStartHandler(GameObject go)
    {

    }


    public void PlayTweenGroup(GameObject go, int index = 0)
    {
        // Without the includeInactive flag, inactive children are skipped; go itself is included.
        UITweener[] tweens = go.GetComponentsInChildren<UITweener>();
        foreach (UITweener tween in tweens)
        {
            if (tween.tweenGroup == index)
            {
                // Resetting first makes the group replay from its start rather than resume where
                // it stopped.
                tween.ResetToBeginning();
                tween.PlayForward();
            }

        }

        UISpriteAnimation[] animations = go.GetComponentsInChildren<UISpriteAnimation>();
        foreach (UISpriteAnimation animation in animations)
        {
            if (animation.mGroupID == index)
            {
                animation.enabled = true;
                animation.ResetToBeginning();
                animation.Play();
            }
        }
    }

    public void PlayForwardTweenGroup(GameObject go, int index)
    {
        UITweener[] tweens = go.GetComponentsInChildren<UITweener>();
        foreach (UITweener tween in tweens)
        {
            if (tween.tweenGroup == index)
            {
                tween.PlayForward();
            }

        }
    }

    public void PlayReverseTweenGroup(GameObject go, int index)
    {
        UITweener[] tweens = go.GetComponentsInChildren<UITweener>();
        foreach (UITweener tween in tweens)
        {
            if (tween.tweenGroup == index)
            {
                tween.PlayReverse();
            }

        }
    }

    public void StopTweenGroup(GameObject go)
    {
        // Disables every tween under go, whatever its group.
        UITweener[] tweens = go.GetComponentsInChildren<UITweener>();
        foreach (UITweener tween in tweens)
        {
            tween.enabled = false;
        }

    }
}
