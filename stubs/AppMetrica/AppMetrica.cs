// Stand-in for the AppMetrica analytics service: a plain stand-in that logs each event.
using System.Collections.Generic;
using UnityEngine;

public class AppMetrica
{
	public static AppMetrica Instance { get; } = new AppMetrica ();

	public void ReportEvent (string message) { Debug.Log ("AppMetrica.ReportEvent: " + message); }

	public void ReportEvent (string message, IDictionary<string, object> parameters)
	{
		Debug.Log ("AppMetrica.ReportEvent: " + message + " " + string.Join (", ", parameters));
	}
}
