using System.Collections.Generic;
using UnityEngine;

namespace BraroLia.Localization
{
	/// <summary>
	/// Named numbers that texts show in place of their %NAME%. Lazily created, as the event manager.
	/// </summary>
	public class LANRIDORVariables
	{
		public static LANRIDORVariables instance = null;
		private readonly Dictionary<string, float> variables = new Dictionary<string, float>();

		public static LANRIDORVariables Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LANRIDORVariables();
				}
				return instance;
			}
		}

		public void SetVariable(string name, float value)
		{
			variables[name] = value;
		}

		public int GetInt(string name)
		{
			return HasVariable(name) ? (int)variables[name] : 0;
		}

		public bool HasVariable(string name)
		{
			return variables.ContainsKey(name);
		}

		/// <summary>
		/// Takes the value saved in PlayerPrefs, if there is one.
		/// </summary>
		public void LoadVariable(string name)
		{
			if (PlayerPrefs.HasKey(name))
			{
				SetVariable(name, PlayerPrefs.GetFloat(name));
			}
		}

		public void SaveVariable(string name, float value)
		{
			SetVariable(name, value);
			PlayerPrefs.SetFloat(name, value);
		}
	}
}
