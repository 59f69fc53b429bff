using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace BraroLia.Localization
{
	/// <summary>
	/// Shows its key's text in the Text beside it, each %NAME% replaced by that variable's value,
	/// and shows it again on UPDATE_GUI while enabled.
	/// </summary>
	public class LANRIDORTextLocalizator : MonoBehaviour
	{
		private string textKey;

		public string TextKey
		{
			get { return textKey; }
			set
			{
				textKey = value;
				UpdateText();
			}
		}

		void OnEnable()
		{
			LANRIDOREventManager.AddEventListener(LANRIDOREvent.UPDATE_GUI, UpdateText);
		}

		void OnDisable()
		{
			LANRIDOREventManager.RemoveEventListener(LANRIDOREvent.UPDATE_GUI, UpdateText);
		}

		void UpdateText()
		{
			if (textKey == null)
				return;
			LANRIDORVariables variables = LANRIDORVariables.Instance;
			GetComponent<Text>().text = Regex.Replace(LANRIDORLocalization.Instance.GetText(textKey), "%[^%]+%",
				m => variables.HasVariable(m.Value) ? variables.GetInt(m.Value).ToString() : m.Value);
		}
	}
}
