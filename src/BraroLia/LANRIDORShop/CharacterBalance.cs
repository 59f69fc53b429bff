namespace BraroLia.LANRIDORShop {
	using UnityEngine;
	using System.Collections.Generic;

	/// <summary>
	/// One row of the characters sheet: the level range of each skill, and whether the character
	/// is owned from the start.
	/// </summary>
	public class CharacterBalance {
		public string name;
		public List<CharacterSkill> skills = new List<CharacterSkill>();
		public string varHasCharacter;

		public CharacterBalance(string name, Dictionary<string, int> row) {
			this.name = name;
			// In the skills table's order, since skill slots take the balance row by index.
			foreach (SkillBalance skill in LANRIDORShopBalance.Instance.skills) {
				skills.Add(new CharacterSkill(skill.name, name, row[skill.name + "_min"], row[skill.name + "_max"]));
			}
			varHasCharacter = "HAS " + name;
			// Seeded only when absent, as items are, so a bought character stays bought.
			if (!PlayerPrefs.HasKey(varHasCharacter)) {
				PlayerPrefs.SetInt(varHasCharacter, row["owned"]);
			}
		}
	}
}
