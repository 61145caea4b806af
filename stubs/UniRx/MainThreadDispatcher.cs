// Stand-in for UniRx's MainThreadDispatcher (UniRx is not served on NuGet): Post queues the call,
// and the queue runs on the next engine frame from a dispatcher behaviour made on first use.
namespace UniRx
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class MainThreadDispatcher : MonoBehaviour
	{
		static MainThreadDispatcher dispatcher;
		static Queue<KeyValuePair<Action<object>, object>> queue = new Queue<KeyValuePair<Action<object>, object>> ();

		public static void Post (Action<object> action, object state)
		{
			if (!dispatcher) dispatcher = new GameObject ("MainThreadDispatcher").AddComponent<MainThreadDispatcher> ();
			lock (queue) queue.Enqueue (new KeyValuePair<Action<object>, object> (action, state));
		}

		void Update ()
		{
			KeyValuePair<Action<object>, object>[] calls;
			lock (queue)
			{
				calls = queue.ToArray ();
				queue.Clear ();
			}
			foreach (KeyValuePair<Action<object>, object> call in calls) call.Key (call.Value);
		}
	}
}
