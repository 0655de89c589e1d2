// Stand-in for the MGUI add-on library to NGUI: MUITweenValue and MUITweenVector3 (a value run
// along a curve over a duration), MUIBezierMenuList (a menu whose items are its children) and
// MUIGrid.
using System.Collections.Generic;
using UnityEngine;

public abstract class MUITween : MonoBehaviour
{
	public enum Style { Once, Loop }

	public Style style = Style.Once;
	public float duration = 1f;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public bool isStart;
	float elapsed;

	public void Play() { elapsed = 0f; isStart = true; }
	public void PlayForward() { Play(); }

	/// <summary>The end value is reached on one frame, and onFinished is called on the next, so
	/// every reader sees the end value first.</summary>
	void Update()
	{
		if (!isStart) return;
		if (elapsed >= duration - 1e-4f)
		{
			isStart = false;
			EventDelegate.Execute(onFinished);
			return;
		}
		elapsed += Time.deltaTime;
		if (style == Style.Loop && elapsed >= duration - 1e-4f) elapsed -= duration;
		Sample(elapsed >= duration - 1e-4f ? 1f : animationCurve.Evaluate(elapsed / duration));
	}

	protected abstract void Sample(float factor);

	protected static T Begin<T>(GameObject go, float duration) where T : MUITween
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.style = Style.Once;
		comp.isStart = false;
		comp.enabled = true;
		return comp;
	}
}

public class MUITweenValue : MUITween
{
	public float startValue, endValue;
	public float CurveValue;
	protected override void Sample(float factor) { CurveValue = startValue + (endValue - startValue) * factor; }

	public static MUITweenValue Begin(GameObject go, float duration, float value)
	{
		MUITweenValue comp = Begin<MUITweenValue>(go, duration);
		comp.startValue = comp.CurveValue;
		comp.endValue = value;
		return comp;
	}
}

public class MUITweenVector3 : MUITween
{
	public Vector3 startValue, endValue;
	public Vector3 CurveValue;
	protected override void Sample(float factor) { CurveValue = startValue + (endValue - startValue) * factor; }

	public static MUITweenVector3 Begin(GameObject go, float duration, Vector3 value)
	{
		MUITweenVector3 comp = Begin<MUITweenVector3>(go, duration);
		comp.startValue = comp.CurveValue;
		comp.endValue = value;
		return comp;
	}
}

/// <summary>A menu laid along a curve: its items are its children, and a click on one calls
/// onMenuClick with it.</summary>
public class MUIBezierMenuList : MonoBehaviour
{
	public delegate void MenuClickDelegate(GameObject go);
	public delegate void UpdateLevelDelegate(int level);

	public MenuClickDelegate onMenuClick;
	public UpdateLevelDelegate onUpdateLevel;
	readonly HashSet<GameObject> hooked = new HashSet<GameObject>();

	void Start() { UpdateMenuList(); }

	public void UpdateMenuList()
	{
		foreach (Transform item in transform)
			if (hooked.Add(item.gameObject)) UIEventListener.Get(item.gameObject).onClick += OnItemClick;
	}

	void OnItemClick(GameObject go) { if (onMenuClick != null) onMenuClick(go); }

	public void UpdateFreezePercent() { if (onUpdateLevel != null) onUpdateLevel(0); }
	public void ResetListGoPos() { }
	public void IsResetListGo() { }
}

public class MUIGrid : MonoBehaviour { }
