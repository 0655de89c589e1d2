/*
 * Keeps the finished lines, the line being drawn and the selected line, and acts on each touch
 * according to the pen value set through Pen. Start must run before any touch arrives: it takes
 * the LogicHandle on the same object, whose mainUI receives the direction-button events, and
 * subscribes to TouchManager's drag and tap delegates. A drag with the Draw pen builds drawingLine
 * point by point and adds it to lines only on Ended. The Gum pen removes each line with a point
 * within touchRange. A tap with the Move pen picks selectedLine through GetLineNear, and
 * MoveSelectedLine and DeleteSelectedLine then act on that line.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's lines: a drag draws one (a child object with LineVertsInfo holding its world
/// points), the gum erases lines near the touch, and the move pen selects a line that the
/// direction buttons then nudge. Touches come from TouchManager on "FingerGestures".
/// </summary>
public class LineRender : MonoBehaviour {

	/// <summary>
	/// A point is kept only when it is at least 0.1 world units from the last kept point: a move
	/// from (0,0) to (0.05,0) adds nothing.
	/// </summary>
	private const float pointGap = 0.1f;
	/// <summary>
	/// Serves both erasing, where distance is measured to points, and tap selection, where it is
	/// measured to segments.
	/// </summary>
	private const float touchRange = 0.3f;

	private bool isLineActive = true;
	private LogicHandle.PenState pen = LogicHandle.PenState.Draw;
	private List<LineVertsInfo> lines = new List<LineVertsInfo>();
	private LineVertsInfo drawingLine;
	private LineVertsInfo selectedLine;
	private LogicHandle mLogicHandle;

	/// <summary>
	/// While false every touch is ignored.
	/// </summary>
	public bool IsLineActive {
		get { return isLineActive; }
		set { isLineActive = value; }
	}

	public LogicHandle.PenState Pen {
		get { return pen; }
		set { pen = value; }
	}

	void Start () {
		mLogicHandle = GetComponent<LogicHandle>();
		TouchManager touch = GameObject.Find("FingerGestures").GetComponent<TouchManager>();
		touch.onDragHandle += OnDragHandler;
		touch.onTapHandle += OnTapHandler;
	}

	private Vector2 ToWorld(Vector2 screenPos) {
		return Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 0));
	}

	void OnTapHandler(TapGesture gesture) {
		if(!isLineActive) {
			return;
		}
		Vector2 pos = ToWorld(gesture.Position);
		if(pen == LogicHandle.PenState.Move) {
			LineVertsInfo line = GetLineNear(pos, touchRange);
			if(line != null) {
				selectedLine = line;
				List<object> paramList = new List<object>();
				// Sent relative to the screen centre: a tap at (1060,540) on a 1920×1080 screen
				// gives (100,0). HideDirectBt carries the position and ShowDirectBt follows it.
				paramList.Add(gesture.Position - new Vector2(Screen.width / 2f, Screen.height / 2f));
				PostMainUI(MainUIController.MainUIEventType.HideDirectBt, paramList);
				PostMainUI(MainUIController.MainUIEventType.ShowDirectBt, null);
				return;
			}
		}
		// Any tap that selects nothing drops the selection, whatever the pen.
		DropSelection();
		if(pen == LogicHandle.PenState.Gum) {
			Erase(pos);
		}
	}

	void OnDragHandler(DragGesture gesture) {
		if(!isLineActive) {
			return;
		}
		Vector2 pos = ToWorld(gesture.Position);
		if(gesture.Phase == ContinuousGesturePhase.Started) {
			// A new drag clears the selection with every pen; with the Move pen the drag does
			// nothing else.
			DropSelection();
		}
		if(pen == LogicHandle.PenState.Gum) {
			if(gesture.Phase != ContinuousGesturePhase.Ended) {
				Erase(pos);
			}
		} else if(pen == LogicHandle.PenState.Draw) {
			Draw(gesture.Phase, pos);
		}
	}

	private void Draw(ContinuousGesturePhase phase, Vector2 pos) {
		if(phase == ContinuousGesturePhase.Started) {
			GameObject go = new GameObject("line");
			go.transform.parent = transform;
			drawingLine = go.AddComponent<LineVertsInfo>();
			drawingLine.LineVerts.Add(pos);
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.line);
			return;
		}
		// Updates with no Started before them, such as a drag begun while inactive or with another
		// pen, find no line and are ignored.
		if(drawingLine == null) {
			return;
		}
		List<Vector2> verts = drawingLine.LineVerts;
		// Distance is measured from the last kept point, not the last touch, so slow drags still
		// add a point once they have moved 0.1 from it.
		if(Vector2.Distance(verts[verts.Count - 1], pos) >= pointGap) {
			verts.Add(pos);
		}
		if(phase == ContinuousGesturePhase.Ended) {
			// A tap-sized stroke is no line.
			if(verts.Count < 2) {
				Destroy(drawingLine.gameObject);
			} else {
				lines.Add(drawingLine);
			}
			drawingLine = null;
		}
	}

	private void Erase(Vector2 pos) {
		AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.eraser);
		// Iterates a copy because RemoveLine changes lines. The break stops at the first near
		// point, since that line is already destroyed.
		foreach(LineVertsInfo line in lines.ToArray()) {
			foreach(Vector2 vert in line.LineVerts) {
				if(Vector2.Distance(vert, pos) <= touchRange) {
					RemoveLine(line);
					break;
				}
			}
		}
	}

	public void DropSelection() {
		selectedLine = null;
		PostMainUI(MainUIController.MainUIEventType.HideDirectBt, null);
	}

	private void PostMainUI(MainUIController.MainUIEventType type, List<object> paramList) {
		EventManager.getInstance().PostEvent(mLogicHandle.mainUI, type, paramList);
	}

	private void RemoveLine(LineVertsInfo line) {
		lines.Remove(line);
		// Clearing the selection keeps MoveSelectedLine and DeleteSelectedLine from acting on a
		// destroyed line.
		if(selectedLine == line) {
			selectedLine = null;
		}
		Destroy(line.gameObject);
	}

	public void DeleteLines() {
		foreach(LineVertsInfo line in lines.ToArray()) {
			RemoveLine(line);
		}
	}

	public void DeleteSelectedLine() {
		if(selectedLine != null) {
			RemoveLine(selectedLine);
		}
	}

	public void MoveSelectedLine(Vector2 delta) {
		if(selectedLine == null) {
			return;
		}
		List<Vector2> verts = selectedLine.LineVerts;
		for(int i = 0; i < verts.Count; i++) {
			// Vector2 is a value type, so each element is reassigned in the list the line holds.
			verts[i] += delta;
		}
	}

	/// <summary>
	/// The first line with a segment within range of pos, or null.
	/// </summary>
	public LineVertsInfo GetLineNear(Vector2 pos, float range) {
		foreach(LineVertsInfo line in lines) {
			List<Vector2> verts = line.LineVerts;
			for(int i = 0; i < verts.Count; i++) {
				Vector2 a = verts[i];
				// The last vertex pairs with itself, a zero-length segment, so it is tested as a
				// single point.
				Vector2 b = verts[i < verts.Count - 1 ? i + 1 : i];
				if(DistanceToSegment(pos, a, b) <= range) {
					return line;
				}
			}
		}
		return null;
	}

	private static float DistanceToSegment(Vector2 p, Vector2 a, Vector2 b) {
		Vector2 ab = b - a;
		float lengthSq = ab.x * ab.x + ab.y * ab.y;
		// t projects p onto ab, clamped to 0..1. For a (0,0), b (2,0) and p (1,1), t is 0.5 and
		// the distance is 1; for p (3,0), t clamps to 1 and the distance is 1. A zero-length
		// segment gives t 0, the distance to a.
		float t = lengthSq > 0 ? Mathf.Clamp01(((p.x - a.x) * ab.x + (p.y - a.y) * ab.y) / lengthSq) : 0;
		return Vector2.Distance(p, a + ab * t);
	}
}
