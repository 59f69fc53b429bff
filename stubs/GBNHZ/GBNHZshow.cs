// Stand-in for the studio SDK's ad service (GBNHZ), which can't be had here: it shows no ad and
// logs the placement.
using UnityEngine;

namespace GBNHZ
{
	public class GBNHZshow
	{
		static GBNHZshow instance;
		public static GBNHZshow Instance => instance ?? (instance = new GBNHZshow());

		public void Show(string placement) => Debug.Log("Ad placement " + placement + " (no ad shown)");
	}
}
