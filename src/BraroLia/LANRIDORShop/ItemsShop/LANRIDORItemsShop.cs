/*
 * Builds one slot for each balance entry of category ITEMS_ID and pages through them, showing
 * slotCountOnScene slots at a time. Awake instantiates the slots, and Start binds each slot to its
 * balance data and restores the saved page. Show toggles visibility, hands out the shared render
 * textures and asks the matching cameras to draw the visible items. Buying deducts money,
 * increments the item's PlayerPrefs count and selects the item; selecting writes the chosen id and
 * refreshes every slot.
 */
namespace BraroLia.LANRIDORShop.ItemsShop  {
	using UnityEngine;
	using System.Collections.Generic;
	using HorseRideShooter;
	using GBNHZ;
	
	public class LANRIDORItemsShop : MonoBehaviour {
		public int ITEMS_ID;
		
		public int slotCountOnScene = 3;
		public int slotCountTotal = 6;
		public int slideSlotCountToSlide = 1;
		
		public Transform		rootGrid;
		public GameObject		ItemPrefab;
		public GameObject 		buttonPrev;
		public GameObject 		buttonNext;
		public int 				pagesTotal;
		public int 				pageIndex;
		
		public RenderTexture[]  itemTextures;
		public CameraitemRenderer[]	cameras;
		
		private List<LANRIDORItemSlot> slots = new List<LANRIDORItemSlot> ();
		
		void Awake () {
			// The slot count comes from the loaded balance, so LANRIDORShopBalance must already
			// hold this category before Awake runs.
			for ( int i=0; i<LANRIDORShopBalance.Instance.items[ITEMS_ID].Count; i++) {
				
				GameObject g = Instantiate(ItemPrefab, Vector3.zero, Quaternion.identity, rootGrid);
				var slot = g.GetComponent<LANRIDORItemSlot>();
				slots.Add(slot);
			}
		}
		
		void Start () {
			// Counts first-slot positions, whatever the step. With 6 items and 3 on screen, 6-3+1 = 4,
			// giving pageIndex 0..3.
			pagesTotal = slots.Count - slotCountOnScene + 1;
			
			if (!PlayerPrefs.HasKey("itemsShopPageIndex")) {
				PlayerPrefs.SetInt("itemsShopPageIndex", pageIndex);
			}
			else {
				// A saved index is clamped in case the item count has shrunk; every items shop
				// instance reads and writes this same key.
				pageIndex = Mathf.Clamp(PlayerPrefs.GetInt("itemsShopPageIndex"), 0, pagesTotal - 1);
			}
			
			for ( int i=0; i<slots.Count; i++) {
				slots[i].SetItemBalance(LANRIDORShopBalance.Instance.items[ITEMS_ID][i], ITEMS_ID, i, this);
			}
			
			Show();
		}
		
		void OnEnable() {
			Show();
		}
		
		public void Show() {
			
			buttonPrev.SetActive(pageIndex > 0);
			buttonNext.SetActive(pageIndex < pagesTotal-1);
			
			for (int i=0; i<slots.Count; i++) {
				slots[i].gameObject.SetActive(i >= pageIndex && i < pageIndex+slotCountOnScene);
			}

			// Textures and cameras are indexed by screen position, not by item, so both arrays
			// need at least slotCountOnScene entries; with pageIndex 2 and 3 on screen, items 2, 3
			// and 4 get textures 0, 1 and 2.
			for (int i=0; i<slotCountOnScene; i++) {
				slots[pageIndex+i].SetIcon(itemTextures[i]);
				cameras[i].Render(pageIndex+i, ITEMS_ID);
			}

			
			LANRIDOREventManager.TriggerEvent(LANRIDOREvent.UPDATE_GUI);
		}
		
		public void PrevPage() {
			pageIndex = Mathf.Clamp(pageIndex - slideSlotCountToSlide, 0, pagesTotal - 1);
			PlayerPrefs.SetInt("itemsShopPageIndex", pageIndex);
			Show();
		}
		
		public void NextPage() {
			pageIndex = Mathf.Clamp(pageIndex + slideSlotCountToSlide, 0, pagesTotal - 1);
			PlayerPrefs.SetInt("itemsShopPageIndex", pageIndex);
			Show();
		}
		
		public void RefreshButtons()
		{
			for (int i=0; i<slots.Count; i++) {
				slots[i].UpdateSlot();
			}
		}
		
		public void BuyItem(int id) {
			ItemBalance item =  LANRIDORShopBalance.Instance.items[ITEMS_ID][id];
			
			if (GameManager.instance.CheckMoney(item.cost)) {
				
				LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", string.Format("{0} {1}", ITEMS_ID, id));
				
				GameManager.instance.SpentMoney(item.cost);
				// The stored value is a count: for stackable type 4 each purchase adds one, while
				// other types only need it to be nonzero to count as bought.
				int boughtCount = PlayerPrefs.GetInt(ITEMS_ID+"type"+id);
				PlayerPrefs.SetInt(ITEMS_ID+"type"+id, boughtCount+1);
				
				slots[id].SetIsBought(); 
				SelectItem(id);
			} 
			else {
				LANRIDOREventManager.TriggerEvent(LANRIDOREvent.NO_MONEY);
			}
			
			if (ITEMS_ID == 4)
				GBNHZshow.Instance.Show("buyConsumable");
			
			if (ITEMS_ID == 5)
				GBNHZshow.Instance.Show("buyConsumable");
			
		}
		
		public void SelectItem(int id)
		{
			// Written before RefreshButtons so that every slot rereads the new selection in
			// UpdateSlot.
			PlayerPrefs.SetInt(ITEMS_ID+"selected", id);
			slots[id].SetSelected();
			
			RefreshButtons();
		}
	}
}
