// The host's scene and prefab builders: in code, the objects and components that the scripts
// look up, named as the scripts spell them, with the public fields wired as a scene would.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
	public static partial class Scenes
	{
		public static void Register()
		{
		}
	}
}
