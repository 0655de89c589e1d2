/*
 * Base MonoBehaviour with helpers that overwrite one or two parts of a Transform's local position,
 * world position or local Euler rotation and keep the rest, plus helpers for delayed calls and
 * background work. Each setter takes an optional Transform and falls back to this component's own
 * transform when none is given. Invoke runs a delegate after a delay through a coroutine hosted by
 * this component. The AsyncThreadHandle overloads run a delegate on a new thread or on the thread
 * pool.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class HPMonoBehaviour : MonoBehaviour
{
	/// <summary>
	/// Parameterless callback used by the non-generic Invoke and by the dedicated-thread
	/// AsyncThreadHandle.
	/// </summary>
	public delegate void VoidDelegate();

	/// <summary>
	/// Matches the thread pool's WaitCallback signature, so the pool overload of AsyncThreadHandle
	/// can pass its Invoke method straight through.
	/// </summary>
	public delegate void ObjectDelegate(object value);

	public delegate void ObjectDelegate<T>(T value);

	public void SetX(float x, Transform trans = null)
	{
		// Unity's bool conversion of a Transform is false for null and for a destroyed object, so
		// either case falls back to this component's transform; every setter below uses the same
		// check.
		if (trans)
		{
			trans.localPosition = new Vector3(x, trans.localPosition.y, trans.localPosition.z);
		}
		else
		{
			transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
		}
	}

	public void SetY(float y, Transform trans = null)
	{
		if (trans)
		{
			trans.localPosition = new Vector3(trans.localPosition.x, y, trans.localPosition.z);
		}
		else
		{
			transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
		}
	}

	public void SetZ(float z, Transform trans = null)
	{
		if (trans)
		{
			trans.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y, z);
		}
		else
		{
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
		}
	}

	public void SetPosition(float x, float y, Transform trans = null)
	{
		if (trans)
		{
			trans.localPosition = new Vector3(x, y, trans.localPosition.z);
		}
		else
		{
			transform.localPosition = new Vector3(x, y, transform.localPosition.z);
		}
	}

	/// <summary>
	/// Only x and y are taken from pos; the target's current z is kept.
	/// </summary>
	public void SetPostion(Vector2 pos, Transform trans = null)
	{
		if (trans)
		{
			trans.localPosition = new Vector3(pos.x, pos.y, trans.localPosition.z);
		}
		else
		{
			transform.localPosition = new Vector3(pos.x, pos.y, transform.localPosition.z);
		}
	}

	public void SetPosition(float x, float y, float z, Transform trans = null)
	{
		if (trans)
		{
			trans.localPosition = new Vector3(x, y, z);
		}
		else
		{
			transform.localPosition = new Vector3(x, y, z);
		}
	}

	public void SetPostion(Vector3 pos, Transform trans = null)
	{
		if (trans)
		{
			trans.localPosition = new Vector3(pos.x, pos.y, pos.z);
		}
		else
		{
			transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
		}
	}

	/// <summary>
	/// The other two angles are read back from localEulerAngles, which Unity derives from the
	/// stored rotation, so they may come back normalised, e.g. a y set to -10 reads as 350, with
	/// the same orientation.
	/// </summary>
	public void SetRotateX(float x, Transform trans = null)
	{
		if (trans)
		{
			trans.localEulerAngles = new Vector3(x, trans.localEulerAngles.y, trans.localEulerAngles.z);
		}
		else
		{
			transform.localEulerAngles = new Vector3(x, transform.localEulerAngles.y, transform.localEulerAngles.z);
		}
	}

	public void SetRotateY(float y, Transform trans = null)
	{
		if (trans)
		{
			trans.localEulerAngles = new Vector3(trans.localEulerAngles.x, y, trans.localEulerAngles.z);
		}
		else
		{
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, y, transform.localEulerAngles.z);
		}
	}

	public void SetRotateZ(float z, Transform trans = null)
	{
		if (trans)
		{
			trans.localEulerAngles = new Vector3(trans.localEulerAngles.x, trans.localEulerAngles.y, z);
		}
		else
		{
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, z);
		}
	}

	public void SetRotate(float x, float y, float z, Transform trans = null)
	{
		if (trans)
		{
			trans.localEulerAngles = new Vector3(x, y, z);
		}
		else
		{
			transform.localEulerAngles = new Vector3(x, y, z);
		}
	}

	public void SetRotate(Vector3 rotate, Transform trans = null)
	{
		if (trans)
		{
			trans.localEulerAngles = rotate;
		}
		else
		{
			transform.localEulerAngles = rotate;
		}
	}

	/// <summary>
	/// Writes world-space position, so the resulting localPosition depends on the parent's
	/// transform.
	/// </summary>
	public void SetGlobalX(float x, Transform trans = null)
	{
		if (trans)
		{
			trans.position = new Vector3(x, trans.position.y, trans.position.z);
		}
		else
		{
			transform.position = new Vector3(x, transform.position.y, transform.position.z);
		}
	}

	public void SetGlobalY(float y, Transform trans = null)
	{
		if (trans)
		{
			trans.position = new Vector3(trans.position.x, y, trans.position.z);
		}
		else
		{
			transform.position = new Vector3(transform.position.x, y, transform.position.z);
		}
	}

	public void SetGlobalZ(float z, Transform trans = null)
	{
		if (trans)
		{
			trans.position = new Vector3(trans.position.x, trans.position.y, z);
		}
		else
		{
			transform.position = new Vector3(transform.position.x, transform.position.y, z);
		}
	}

	public void SetGlobalPosition(float x, float y, Transform trans = null)
	{
		if (trans)
		{
			trans.position = new Vector3(x, y, trans.position.z);
		}
		else
		{
			transform.position = new Vector3(x, y, transform.position.z);
		}
	}

	public void SetGlobalPostion(Vector2 pos, Transform trans = null)
	{
		if (trans)
		{
			trans.position = new Vector3(pos.x, pos.y, trans.position.z);
		}
		else
		{
			transform.position = new Vector3(pos.x, pos.y, transform.position.z);
		}
	}

	/// <summary>
	/// The returned Coroutine can be passed to StopCoroutine to cancel; disabling or destroying
	/// this component also stops the pending call.
	/// </summary>
	public Coroutine Invoke(VoidDelegate del, float time = 0f)
	{
		return StartCoroutine(RunVoidInvoke(del, time));
	}

	private IEnumerator RunVoidInvoke(VoidDelegate del, float time)
	{
		// A zero delay still defers the call to the end of the current frame; any other value
		// waits that many seconds of scaled game time.
		if (time == 0f)
		{
			yield return new WaitForEndOfFrame();
		}
		else
		{
			yield return new WaitForSeconds(time);
		}
		// A null delegate makes the coroutine end quietly after the wait.
		if (del != null)
		{
			del();
		}
	}

	/// <summary>
	/// value is captured at the call and passed to del after the delay.
	/// </summary>
	public Coroutine Invoke<T>(ObjectDelegate<T> del, T value, float time = 0f)
	{
		return StartCoroutine(RunObjectInvoke(del, value, time));
	}

	private IEnumerator RunObjectInvoke<T>(ObjectDelegate<T> del, T value, float time)
	{
		if (time == 0f)
		{
			yield return new WaitForEndOfFrame();
		}
		else
		{
			yield return new WaitForSeconds(time);
		}
		if (del != null)
		{
			del(value);
		}
	}

	public Coroutine AsyncCoroutineHandle(IEnumerator ienumerator)
	{
		return StartCoroutine(ienumerator);
	}

	public Thread AsyncThreadHandle(VoidDelegate del, System.Threading.ThreadPriority prio = System.Threading.ThreadPriority.Normal)
	{
		// The thread is started before it is returned, so the caller gets a running Thread it can
		// Join; del runs off Unity's main thread.
		Thread thread = new Thread(del.Invoke);
		thread.Priority = prio;
		thread.Start();
		return thread;
	}

	public bool AsyncThreadHandle(ObjectDelegate del, object value)
	{
		// Returns whether the work item was queued, not whether del has run; del gets value on a
		// pool thread.
		return ThreadPool.QueueUserWorkItem(del.Invoke, value);
	}
}
