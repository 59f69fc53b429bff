/*
 * Displays one character skill as a row of level indicators with a cost and a buy button. The
 * skills shop calls ShowSkill with the character's skill and the slot index. Upgrade checks and
 * spends money, raises the level and fires BUY, which makes the shop redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using BraroLia;
using BraroLia.LANRIDORShop;

public class LANRIDORSkillSlot : MonoBehaviour {
	
	public Sprite activeLevel;
	public Sprite availableLevel;
	public Sprite disabledLevel;
	
	public Image[] levelIndicators;
	
	public Text descriptionText;
	
	public Text costText;
	public GameObject buyButton;
	public GameObject costObject;
	
	private CharacterSkill skill;
	private SkillBalance balance;
	private string varCost;
	private string varDescription;
	
	private bool upgradeable;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ShowSkill(CharacterSkill characterSkill, int index, bool canUpgrade) {
		upgradeable = canUpgrade;
		skill = characterSkill;
		// The balance row is chosen by slot position, not by skill name, so the global skills list
		// must follow each character's skill order.
		balance = LANRIDORShopBalance.Instance.skills[index];
		
		// The cost is read at the current level, so balance.costs needs an entry for each level
		// the skill can hold.
		varCost = balance.costs[skill.currentLevel].ToString();
		varDescription = skill.skillName;
		descriptionText.text = varDescription;
		
		UpdateLevels();
	}
	
	private void UpdateLevels() {
		buyButton.SetActive(skill.currentLevel < skill.maxLevel && upgradeable);
		costObject.SetActive(skill.currentLevel < skill.maxLevel && upgradeable);
		if (skill.currentLevel < skill.maxLevel) {
			BraroLia.Localization.LANRIDORVariables.Instance.SetVariable(varCost, balance.costs[skill.currentLevel]);
			costText.text = varCost;
		}

		// Example: level 2 of max 4 with five indicators gives two active, two available and one
		// disabled.
		for (int i=0; i<levelIndicators.Length; i++) {
			if (i < skill.currentLevel) {
				levelIndicators[i].sprite = activeLevel;
			} else if (i < skill.maxLevel) {
				levelIndicators[i].sprite = availableLevel;
			} else {
				levelIndicators[i].sprite = disabledLevel;
			}
		}
	}
	
	public void Upgrade() {
		// At max level nothing is charged and only the display refreshes.
		if (skill.currentLevel < skill.maxLevel) {
			int cost = balance.costs[skill.currentLevel];
			
			if (HorseRideShooter.GameManager.instance.CheckMoney(cost)) {
				HorseRideShooter.GameManager.instance.SpentMoney(cost);
				skill.Upgrade();
				LANRIDOREventManager.TriggerEvent(LANRIDOREvent.BUY);
			}
			else {
				LANRIDOREventManager.TriggerEvent(LANRIDOREvent.NO_MONEY);
			}
		}
		
		UpdateLevels();
	}
}
