// Stand-in for the studio SDK's analytics service (GBNHZ), which can't be had here: it sends
// nothing, logs each event and keeps it for a test to read.
using System.Collections.Generic;
using UnityEngine;

namespace GBNHZ
{
	public class LANRIDORFlurry
	{
		static LANRIDORFlurry instance;
		public static LANRIDORFlurry Instance => instance ?? (instance = new LANRIDORFlurry());

		public List<string> events = new List<string>();

		public void pSetEventKeyVal(string eventName, string value)
		{
			events.Add(eventName + ": " + value);
			Debug.Log("Analytics event " + eventName + ": " + value);
		}
	}
}
