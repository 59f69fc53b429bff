/*
 * Holds the shop balance data in a lazily created singleton: item lists per category, skill value
 * tables, and characters with their skills. The Init methods load this data. IsInited becomes true
 * only at the end of InitCharactersBalance, so callers that need characters wait on that flag. The
 * first time ItemBalance or CharacterSkill sees a name, it writes a default value to PlayerPrefs,
 * and ItemBalance also registers a localization variable for its cost.
 */
namespace BraroLia.LANRIDORShop  {
	using UnityEngine;
	using System.Collections.Generic;
	using GBNHZ.LANRIDORCloud;
	
	[System.Serializable]
	public class ItemBalance {
		public	string name;
		public bool onStart;
		public int cost;
		public string varHasItem;
		public string varItemCost;
		public int endurance;
		public float shootSpeed;
		public int resist;
		public int hpBonus;
		public int mpBonus;
		public int dmg;
		public string varItemDistance;
		public string varItemMelee;
		
		public ItemBalance( ItemBalanceSerialized data ) {
			name = data.name;
			onStart = data.onStart;
			cost = data.cost;
			dmg = data.dmg;
			endurance = data.endurance;
			hpBonus = data.hpBonus;
			mpBonus = data.mpBonus;
			shootSpeed = data.shootSpeed;
			resist = data.resist;
			
			// The cost key wraps the item name, so an item named Axe gives "%Axe_COST%". The
			// variable holds the cost so that localized text can substitute it.
			varItemCost = "%"+data.name+"_COST%";
			Localization.LANRIDORVariables.Instance.SetVariable(varItemCost, data.cost);
			varHasItem = "HAS "+data.name;
			// Only the first load writes the onStart default, so later loads keep whatever
			// ownership was saved.
			if (!PlayerPrefs.HasKey(varHasItem)) {
				PlayerPrefs.SetInt(varHasItem, data.onStart ? 1 : 0);
			}
		}
	}

	[System.Serializable]
	public class CharacterSkill {
		public string skillName;
		public string characterName;
		public int minLevel;
		public int maxLevel;
		public int currentLevel;
		public string varSkillLevel;
		
		public CharacterSkill(string skillName, 
		                      string characterName, 
							  int minLevel,
							  int maxLevel) {
			this.skillName = skillName;
			this.characterName = characterName;
			this.minLevel = minLevel;
			this.maxLevel = maxLevel;
			this.varSkillLevel = skillName+"_LEVEL";
			
			// The key depends only on the skill name, so characters that share a skill name also
			// share one saved level.
			if (!PlayerPrefs.HasKey(varSkillLevel)) {
				PlayerPrefs.SetInt(varSkillLevel, minLevel);
			}
			// Clamping pulls a saved level outside the current min..max range back into it.
			currentLevel = Mathf.Clamp(PlayerPrefs.GetInt(varSkillLevel), minLevel, maxLevel);
		}
		
		public void Upgrade() {
			// Clamped at maxLevel, so upgrading a maxed skill writes the same level again.
			currentLevel = Mathf.Clamp(currentLevel+1, minLevel, maxLevel);
			PlayerPrefs.SetInt(varSkillLevel, currentLevel);
		}
	}
	
	public class LANRIDORShopBalance {
		private static LANRIDORShopBalance instance;
		private LANRIDORShopBalance() {
			IsInited = false;
		}
		public static LANRIDORShopBalance Instance {
			get {
				if (instance == null) {
					instance = new LANRIDORShopBalance();
				}
				
				return instance;
			}
		}
		
		public bool IsInited {
			get;
			private set;
		}
		
		/// <summary>
		/// Indexed by category id 0..9; each entry stays null until InitItemsBalance is called for
		/// it.
		/// </summary>
		public List<ItemBalance>[] items = new List<ItemBalance>[10];

		public void InitItemsBalance(ItemBalanceSerialized[] balance, int id) {
			// Replaces any earlier list for this id.
			items[id] = new List<ItemBalance>();
			for (int i=0; i<balance.Length; i++) {
				items[id].Add(new ItemBalance(balance[i]));
			}

		}

		public List<SkillBalance> skills;
		public void InitSkillsBalance(SheetTable<int> balance) {
			skills = new List<SkillBalance>();
			foreach (string skillName in balance.rowNames) {
				skills.Add(new SkillBalance(skillName, balance.GetRow(skillName)));
			}
		}
		
		public List<CharacterBalance> characters;
		public void InitCharactersBalance(SheetTable<int> balance) {
			characters = new List<CharacterBalance>();
			foreach (string name in balance.rowNames) {
				characters.Add(new CharacterBalance(name, balance.GetRow(name)));
			}
			IsInited = true;
		}
		
		/// <summary>
		/// Returns the first matching skill of the first character with that name, or null if
		/// nothing matches.
		/// </summary>
		public CharacterSkill GetCharacterSkill(string characterName, string skillName) {
			foreach (CharacterBalance character in characters) {
				if (character.name == characterName) {
					foreach (CharacterSkill skill in character.skills) {
						if (skill.skillName == skillName) {
							return skill;
						}
					}
				}
			}
			return null;
		}
		
		public int GetSkillValue(string skillName, int level) {
			foreach (SkillBalance skill in skills) {
				if (skill.name == skillName) {
					// Level 0 or below gives the base value, and level n reads values[n-1], so
					// level 1 reads values[0]; a level past the table or an unknown name gives 0.
					if (level <= 0) {
						return skill.baseValue;
					} else {
						if (level <= skill.values.Count) {
							return skill.values[level-1];
						} else {
							return 0;
						}
					}
				}
			}
			
			return 0;
		}
		
		public int GetSkillCost(string skillName, int level) {
			foreach (SkillBalance skill in skills) {
				if (skill.name == skillName) {
					// Reads values[level], one step ahead of GetSkillValue: level 0 returns
					// values[0], and a level at or beyond the table length returns 0.
					return level >= skill.values.Count ? 0 : skill.values[level];
				}
			}
			
			return 0;
		}
	}
}
