/*
 * Shows one shop entry and tracks whether it is bought, selected or in stock, using PlayerPrefs
 * keys built from the item type and slot id. The owning shop calls SetItemBalance once to bind the
 * balance data. UpdateSlot then recomputes the flags and toggles the buy and select buttons.
 * BuyItem and SelectItem pass clicks back to the shop with this slot's id. Ownership or count is
 * stored under "<type>type<id>", and the chosen id under "<type>selected".
 */
namespace BraroLia.LANRIDORShop.ItemsShop  {
	using UnityEngine;
	using UnityEngine.UI;
	using BraroLia.Localization;
	public class LANRIDORItemSlot : MonoBehaviour {
		public int id;
		public int type;
		
		public LANRIDORItemsShop	myShop;
		
		public RawImage 	icon;
		public Text 		titleText;
		public LANRIDORTextLocalizator 	costText;
		public Text 		descriptionText;
		public GameObject 	buttonBuyItem;
		public GameObject 	buttonSelectItem;
		
		ItemBalance item;
		
		private bool 		isBought;
		private int 		itemsCount;
		private bool 		isSelectable;
		private bool 		isSelected;
		private bool 		isStackable;
		
		void Start () {
		
		}
		
		void Update () {
		
		}
		
		public void SetItemBalance(ItemBalance itemBalance, int itemType, int newId, LANRIDORItemsShop myShop) {
			id = newId;
			type = itemType;
			this.myShop = myShop;
			item = itemBalance;
			titleText.text = item.name;
			costText.TextKey = item.varItemCost;
			
			isSelected = (PlayerPrefs.GetInt(itemType+"selected", 0) == id);
			
			// Type 4 stores a purchase count under the same key, so it is never treated as bought
			// and its count is kept instead.
			if (itemType != 4)
			{
				isBought = (PlayerPrefs.GetInt(type+"type"+id, 0) == 0) ? false : true;
			}
			else
			{
				isBought = false;
				itemsCount = PlayerPrefs.GetInt(type+"type"+id, 0);
			}
			
			// Each type decides whether it can be selected and which stats the description shows;
			// a type outside 0..5 only logs and leaves the description unchanged.
			switch(itemType) {
				case 0:
					isSelectable = true;
					descriptionText.text = "Damage:" + item.dmg;
				break;
				
				case 1:
					isSelectable = true;
					descriptionText.text = "Reload Speed:" + item.shootSpeed;
				break;
				
				case 2:
					isSelectable = true;
					descriptionText.text = "Endurance: +" + item.endurance;
				break;
				
				case 3:
					isSelectable = true;
					descriptionText.text = "Resist:" + item.resist + "%" +
					(item.hpBonus > 0 ? "\n Hp Bonus:" + item.hpBonus : string.Empty) +
					(item.mpBonus > 0 ? "\n Mp Bonus:" + item.mpBonus : string.Empty);
				break;
				
				case 4:
					isSelectable = false;
					isStackable = true;
					
					descriptionText.text = "You have:" + itemsCount ;
				break;
				
				case 5:
					isSelectable = false;
					descriptionText.text = string.Empty;
				break;
				
				default:
					Debug.Log("Выход за пределы свича,проверь");
				break;
			}
			UpdateSlot();
		}
		
		public void UpdateSlot()
		{
			if (isSelectable) {
				isSelected = (PlayerPrefs.GetInt(type+"selected", 0) == id);
			} else {
				isSelected = false;	
			}
			
			if (type == 4) {
				itemsCount = PlayerPrefs.GetInt(type+"type"+id, 0);
				descriptionText.text = "You have:" + itemsCount ;
			}
			
			// Id 0 counts as owned for every type except 5, so the first entry needs no purchase;
			// for type 5, even id 0 needs a stored nonzero value.
			if ((id == 0) && (type != 5)) {
				isBought = true;
			} 
			else {
				isBought = (PlayerPrefs.GetInt(type+"type"+id, 0) == 0) ? false : true;
			}
			
			// Once owned, the select button shows only while the entry is not already selected,
			// and the buy button hides for every type except 4.
			if (isBought)
			{
				if(isSelectable) {
					buttonSelectItem.SetActive(!isSelected);
				}
				
				if (type != 4) {
					buttonBuyItem.SetActive(false);
				}
			}
			
			if ((id == 0) && (type != 5)) {
				buttonBuyItem.SetActive(false);
			}
			
			// This runs after the id 0 rule, so type 4 keeps its buy button for more units even at
			// id 0.
			if (type == 4) {
				buttonBuyItem.SetActive(true);
			}
		}
		
		public void BuyItem()
		{
			myShop.BuyItem(id);
		}
		
		public void SelectItem()
		{
			// Skips the call to the shop when this slot is already the selected one.
			if (!isSelected)
			{
				myShop.SelectItem(id);
			}
		}
		
		public void SetSelected()
		{
			if (isSelectable)
				isSelected = true;
		}
		
		public void SetIsBought()
		{
			if (type != 4)
				isBought = true;
		}
		
		public void SetIcon(Texture tex) {
			icon.texture = tex;
		}
	}
}
