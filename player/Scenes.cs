// The player's scene table for the Unity engine stand-in: each Loader scene number (Loader.cs) and what its
// scene holds (shared/inventory/jobs_map.md section 1). Entries join as their controllers come into the build.
using System;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		// 15 SCENE_MOREGAMES: no controller in the tree; the scene stays empty.
		EngineHost.RegisterScene(15, null, delegate { });
	}

	// A scene object named `name` under `parent` (null: a root) with the given components.
	public static GameObject Add(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
}
