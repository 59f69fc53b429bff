using UnityEngine;
using GBNHZ.LANRIDORCloud;

namespace BraroLia.Localization
{
	/// <summary>
	/// Texts by key in the current language, from the localization sheet: a column per language.
	/// </summary>
	public class LANRIDORLocalization
	{
		public static LANRIDORLocalization instance = null;
		// The Languages index; EN where none is stored.
		public const string LANGUAGE = "LANGUAGE";
		private readonly SheetTable<string> sheet;

		private LANRIDORLocalization()
		{
			sheet = new SheetTable<string>(Resources.Load<TextAsset>("localization").text);
		}

		public static LANRIDORLocalization Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LANRIDORLocalization();
				}
				return instance;
			}
		}

		/// <summary>
		/// A key the sheet doesn't hold is its own text.
		/// </summary>
		public string GetText(string key)
		{
			if (!sheet.rowNames.Contains(key))
				return key;
			Languages language = (Languages)PlayerPrefs.GetInt(LANGUAGE, (int)Languages.EN);
			return sheet.GetRow(key)[language.ToString()];
		}
	}
}
