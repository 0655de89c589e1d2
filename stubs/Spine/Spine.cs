// Stand-in for the Spine runtime: spine-unity's SkeletonRenderer, SkeletonAnimation and
// SkeletonDataAsset, and the spine-csharp types that src/Spine names. Nothing is drawn or posed:
// a skeleton keeps its data asset and the name of the animation it plays.
using UnityEngine;

public class SkeletonDataAsset : ScriptableObject { }

public class SkeletonRenderer : MonoBehaviour
{
	public SkeletonDataAsset skeletonDataAsset;
	public bool valid;

	/// <summary>Rebuilds the skeleton from skeletonDataAsset.</summary>
	public virtual void Reset() { valid = skeletonDataAsset != null; }
}

public class SkeletonAnimation : SkeletonRenderer, ISkeletonAnimation
{
	public string AnimationName;

	public event UpdateBonesDelegate UpdateLocal;
	public event UpdateBonesDelegate UpdateWorld;
	public event UpdateBonesDelegate UpdateComplete;

	public override void Reset()
	{
		base.Reset();
		AnimationName = null;
	}

	public virtual void LateUpdate()
	{
		if (!valid) return;
		if (UpdateLocal != null) UpdateLocal(this);
		if (UpdateWorld != null) UpdateWorld(this);
		if (UpdateComplete != null) UpdateComplete(this);
	}
}

namespace Spine
{
	public class Skin { }
	public class RegionAttachment { }
	public class MeshAttachment { }
	public class SkinnedMeshAttachment { }
	public class BoundingBoxAttachment { }
	public class AtlasPage { }
	public class Skeleton { }
	public class Event { }
}
