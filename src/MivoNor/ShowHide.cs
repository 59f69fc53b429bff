/*
 * Each frame shows btn1 while any non-null menu object is active and hides it otherwise, calling
 * SetActive only when the state changes.
 */
using UnityEngine;

namespace MivoNor
{
	public class ShowHide : MonoBehaviour {

		public GameObject[] menu;
		public GameObject btn1;
		private bool anyMenuActive;

		void Update () {
			anyMenuActive = false;
			foreach(GameObject go in menu)
			{
				if(go != null && go.activeSelf)
				{
					anyMenuActive = true;
				}
			}
			if(anyMenuActive)
			{
				if(!btn1.activeSelf)
				{
				    btn1.SetActive(true);
				}
			}
			else
			{
				if(btn1.activeSelf)
				{
				    btn1.SetActive(false);
				}
			}
		}
	}
}
