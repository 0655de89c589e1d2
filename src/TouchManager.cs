using UnityEngine;

/// <summary>
/// Sits on the object "FingerGestures" and passes the recognizers' OnTap, OnDrag and OnPinch
/// messages on to whoever listens.
/// </summary>
public class TouchManager : MonoBehaviour {

	public delegate void TapHandle(TapGesture gesture);
	public delegate void DragHandle(DragGesture gesture);
	public delegate void PinchHandle(PinchGesture gesture);

	public TapHandle onTapHandle;
	public DragHandle onDragHandle;
	public PinchHandle onPinchHandle;

	void OnTap(TapGesture gesture) {
		if(onTapHandle != null) {
			onTapHandle(gesture);
		}
	}

	void OnDrag(DragGesture gesture) {
		if(onDragHandle != null) {
			onDragHandle(gesture);
		}
	}

	void OnPinch(PinchGesture gesture) {
		if(onPinchHandle != null) {
			onPinchHandle(gesture);
		}
	}
}
