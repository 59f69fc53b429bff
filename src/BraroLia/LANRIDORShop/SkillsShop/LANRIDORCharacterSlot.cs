namespace BraroLia.LANRIDORShop.SkillsShop {
	using UnityEngine;
	using UnityEngine.UI;
	using BraroLia.Localization;

	/// <summary>
	/// One character's page header: its name, and whether the player owns it.
	/// </summary>
	public class LANRIDORCharacterSlot : MonoBehaviour {
		public Text nameText;
		public bool isBought;

		private CharacterBalance character;

		public void SetCharacterBalance(CharacterBalance character) {
			this.character = character;
			isBought = PlayerPrefs.GetInt(character.varHasCharacter, 0) != 0;
		}

		public void Show() {
			nameText.text = LANRIDORLocalization.Instance.GetText(character.name);
		}
	}
}
