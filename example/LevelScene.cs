// The host's builder of the level scenes scene01 to scene45.
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		static void BuildLevel(int level)
		{
		}
	}
}
