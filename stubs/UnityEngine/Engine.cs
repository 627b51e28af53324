// Stand-in for the part of the Unity engine that no script calls: it loads scenes and runs frames.
// The host (the example and the tests) builds each scene in code inside Load, as the engine would
// load it, and calls Frame to run one frame: Start once for each running behaviour not yet started,
// then FixedUpdate and Update, then one step of each running coroutine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool loading;

		/// <summary>Destroys the objects of the scene in play (OnDisable, then OnDestroy), keeping those
		/// marked with DontDestroyOnLoad unless everything is asked, then builds the next scene and calls Awake and
		/// OnEnable on it once it is all there, as a scene load does.</summary>
		public static void Load(Action build, bool everything = false)
		{
			List<GameObject> gone = objects.Where(g => everything || !g.transform.root.gameObject.persistent).ToList();
			foreach (GameObject g in gone)
			{
				g.destroyed = true;
				objects.Remove(g);
			}
			foreach (Component c in gone.SelectMany(g => g.components))
			{
				c.destroyed = true;
				(c as MonoBehaviour)?.Refresh();
				if (c is MonoBehaviour mb && mb.awoken) mb.Call("OnDestroy");
			}
			int first = objects.Count;
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (MonoBehaviour mb in objects.Skip(first).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				mb.Refresh();
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			for (List<MonoBehaviour> fresh; (fresh = Behaviours().Where(b => b.running && !b.started).ToList()).Count > 0; )
				foreach (MonoBehaviour mb in fresh.Where(b => b.running))
				{
					mb.started = true;
					mb.Call("Start");
				}
			List<MonoBehaviour> all = Behaviours().Where(b => b.started).ToList();
			if (Time.timeScale > 0f) foreach (MonoBehaviour mb in all) if (mb.running) mb.Call("FixedUpdate");
			foreach (MonoBehaviour mb in all) if (mb.running) mb.Call("Update");
			foreach (MonoBehaviour mb in all)
				foreach (var routine in mb.coroutines.ToList())
					if (!routine.MoveNext()) mb.coroutines.Remove(routine);
		}

		internal static IEnumerable<MonoBehaviour> Behaviours() { return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

		/// <summary>Brings every behaviour of the object and its children in step with its activity.</summary>
		internal static void Refresh(GameObject g)
		{
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) mb.Refresh();
			for (int i = 0; i < g.transform.childCount; i++) Refresh(g.transform.GetChild(i).gameObject);
		}
	}
}
