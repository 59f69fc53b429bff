/*
 * Shows one character per page along with that character's skill slots, restoring the saved page
 * and current-character variable on Start. Show activates only the current character slot and
 * records it as the current character if it is bought. It then fills the skill slots from that
 * character's skills and hides any extra slots. While enabled, Show reruns on each BUY event, so
 * skill upgrades refresh the page.
 */
namespace BraroLia.LANRIDORShop.SkillsShop {
	using UnityEngine;
	using System.Collections.Generic;
	using BraroLia.Localization;
	using BraroLia.LANRIDORShop;

	public class LANRIDORSkillsShop : MonoBehaviour {
		public int SKILLS_ID;	
		
		public GameObject buttonPrev;
		public GameObject buttonNext;
		public int pageIndex;
		public LANRIDORSkillSlot[] skillSlots;
		public LANRIDORCharacterSlot[] characterSlots;
		
		public int pagesTotal = 4;
		
		public string varCurrentCharacter = "%CURRENT_CHARACTER%";
		private string varPageIndex = "skillsShopPageIndex";
		// Use this for initialization
		void Start () {
			// Loads the saved current character and defaults it to 0 on first run.
			LANRIDORVariables.Instance.LoadVariable(varCurrentCharacter);
			if (!LANRIDORVariables.Instance.HasVariable(varCurrentCharacter)) {
				LANRIDORVariables.Instance.SaveVariable(varCurrentCharacter, 0f);
			}

			if (!PlayerPrefs.HasKey(varPageIndex)) {
				PlayerPrefs.SetInt(varPageIndex, pageIndex);
			}
			else {
				// Clamped here against the inspector page count, then clamped again once the real
				// character count is known.
				pageIndex = Mathf.Clamp(PlayerPrefs.GetInt(varPageIndex), 0, pagesTotal - 1);
			}

			// Slots past the loaded characters are hidden, and paging stops at the last character.
			for (int i=0; i<pagesTotal; i++) {
				if (i < LANRIDORShopBalance.Instance.characters.Count) {
					characterSlots[i].SetCharacterBalance(LANRIDORShopBalance.Instance.characters[i]);
				} else {
					characterSlots[i].gameObject.SetActive(false);
				}
			}
			pagesTotal = Mathf.Min(pagesTotal, LANRIDORShopBalance.Instance.characters.Count);
			// Example: 4 character slots but 2 loaded characters give pagesTotal 2, so a saved
			// index of 3 becomes 1.
			pageIndex = Mathf.Clamp(pageIndex, 0, pagesTotal - 1);
			
			Show();
		}
		
		public void Show() {
			
			buttonPrev.SetActive(pageIndex > 0);
			buttonNext.SetActive(pageIndex < pagesTotal - 1);
			
			for (int i=0; i<pagesTotal; i++) {
				if (i == pageIndex) {
					
					characterSlots[i].Show();
					// Only a bought character becomes current; paging onto an unbought one leaves
					// the previous value in place.
					if (characterSlots[i].isBought) {
						LANRIDORVariables.Instance.SetVariable(varCurrentCharacter, i);
					}
					
					characterSlots[i].gameObject.SetActive(true);
					
					for (int s=0; s<skillSlots.Length; s++) {
						List<CharacterSkill> skills = LANRIDORShopBalance.Instance.characters[i].skills;
						if (s < skills.Count) {
							skillSlots[s].gameObject.SetActive(true);
							// The character's bought flag decides whether this skill slot offers
							// upgrades.
							skillSlots[s].ShowSkill(skills[s], s, characterSlots[i].isBought);
						} else {
							skillSlots[s].gameObject.SetActive(false);
						}
					}
				} else {
					characterSlots[i].gameObject.SetActive(false);
				}
			}
		}

		void OnEnable() {
			LANRIDOREventManager.AddEventListener(LANRIDOREvent.BUY, Show);
		}

		void OnDisable() {
			LANRIDOREventManager.RemoveEventListener(LANRIDOREvent.BUY, Show);
		}
		
		public void PrevPage() {
			pageIndex = Mathf.Clamp(pageIndex - 1, 0, pagesTotal - 1);
			PlayerPrefs.SetInt(varPageIndex, pageIndex);
			Show();
		}
		
		public void NextPage() {
			pageIndex = Mathf.Clamp(pageIndex + 1, 0, pagesTotal - 1);
			PlayerPrefs.SetInt(varPageIndex, pageIndex);
			Show();
		}
	}
}
