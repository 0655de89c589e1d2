/*
 * Fourteen trigger kinds numbered 0 to 13: click, double click, and hover, press, activate and
 * select, each with True/False variants.
 */
namespace AnimationOrTween {
    public enum Trigger {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }
}
