/*
 * Drives a five-star rating prompt. RateAsButton lights the first n stars, dims the rest, then
 * opens an external link. For one company name that link is a store page. Otherwise, ratings under
 * 4 open a prefilled mail to the address GetEmail chooses, and ratings of 4 and up open the app's
 * store page. OnDisable resets all five stars to off.
 */
using UnityEngine;

namespace MivoNor
{
	public class RateAs : MonoBehaviour {

		public GameObject[] starsOn;
		public GameObject[] starsOff;

		void OnDisable()
		{
			// Both star arrays must hold at least five entries, or this throws an index error.
			for(int i=0;i<5;i++)
			{
				starsOn[i].SetActive(false);
				starsOff[i].SetActive(true);
			}
		}
		void Awake()
		{
		
		}

		string GetEmail()
		{
			string email=string.Empty;

			email = Application.companyName;
			// Lower-cased and trimmed so the switch matches regardless of case or surrounding
			// spaces; a company with no matching case yields an empty string.
			email = email.ToLower().Trim();
			switch(email)
			{
			case "dorsatix":
				email = "rate01@mail.example";
				break;
			case "talnedex":
				email = "rate02@mail.example";
				break;
			case "talnelor":
				email = "rate03@mail.example";
				break;
			case "dalbevex":
				email = "rate04@mail.example";
				break;
			case "fensazo":
				email = "rate05@mail.example";
				break;
			case "zendevex":
				email = "rate06@mail.example";
				break;
			case "briberio":
				email = "rate07@mail.example";
				break;
			case "lanridor":
                email = "rate08@mail.example";
                break;
            case "norrotec":
                email = "rate09@mail.example";
                break;
            case "fenvivo":
                email = "rate10@mail.example";
            	break;
            case "valdatix":
                email = "rate11@mail.example";
                break;
			case "galnonor":
				email="rate12@mail.example";
				break;
			case "torsavia":
				email="rate13@mail.example";
				break;
			case "branotor":
				email="rate14@mail.example";
				break;
			case "ixsaro":
				email="rate15@mail.example";
				break;
			case "melleto":
				email="rate16@mail.example";
				break;
			case "calrolor":
				email="rate17@mail.example";
				break;
			default: email=string.Empty;
				break;
			}
			return email;	
		}
		public void RateAsButton(int n)
		{
			// With n = 3, stars 0 to 2 turn on and stars 3 and 4 turn off; an n above 5 would
			// index past the arrays.
			for(int i=0;i<n;i++)
			{
				starsOn[i].SetActive(true);
				starsOff[i].SetActive(false);
			}
			for(int i=n;i<5;i++)
			{
				starsOn[i].SetActive(false);
				starsOff[i].SetActive(true);
			}
			if(Application.companyName!="ValnoNix")
			{
				if(n<4)
				{
					Application.OpenURL("mailto:"+GetEmail()+"?subject="+Application.productName+"&body=I rate this game at "+n); 
				}
				else
				{
					Application.OpenURL("market://details?id="+Application.bundleIdentifier);
				}
			}
			else
			{
				Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p="+Application.bundleIdentifier);
			}
		}
	}
}
