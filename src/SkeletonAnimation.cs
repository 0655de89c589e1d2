/*
 * Declares a bone-update callback that takes a SkeletonRenderer, and an interface exposing three
 * such events plus LateUpdate.
 */
using UnityEngine;

public delegate void UpdateBonesDelegate (SkeletonRenderer skeletonRenderer);

public interface ISkeletonAnimation {

	event UpdateBonesDelegate UpdateLocal;
	event UpdateBonesDelegate UpdateWorld;
	event UpdateBonesDelegate UpdateComplete;

	void LateUpdate();
}
