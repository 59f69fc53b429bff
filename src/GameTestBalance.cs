/*
 * Writes a summary of the current character's name and skill values into this object's Text once
 * balance data is ready, either at once or on the CLOUD_LOADED event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using BraroLia;
using BraroLia.Localization;
using BraroLia.LANRIDORShop;

public class GameTestBalance : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (LANRIDORShopBalance.Instance.IsInited) {
			OnBalanceLoaded();
		} else {
			LANRIDOREventManager.AddEventListener(LANRIDOREvent.CLOUD_LOADED, OnBalanceLoaded);
		}
	}

	void OnDisable() {
		LANRIDOREventManager.RemoveEventListener(LANRIDOREvent.CLOUD_LOADED, OnBalanceLoaded);
	}

	void OnBalanceLoaded() {
		Text t = GetComponent<Text>();
		string str = string.Empty;
		
		// The current character variable is used directly as an index into the character list.
		int currentCharacter = LANRIDORVariables.Instance.GetInt("%CURRENT_CHARACTER%");
		CharacterBalance character = LANRIDORShopBalance.Instance.characters[currentCharacter];
		
		str += "Character: " + LANRIDORLocalization.Instance.GetText(character.name) + "\n";
		str += "Skills:\n";
		foreach (CharacterSkill skill in character.skills) {
			// Each value comes from the skill's saved level through GetSkillValue, so level 0
			// shows the base value.
			str += skill.skillName + ": " + LANRIDORShopBalance.Instance.GetSkillValue(skill.skillName, skill.currentLevel) + "\n";
		}
		
		str += "Items:\n";
		
		t.text = str;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
