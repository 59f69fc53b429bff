namespace BraroLia.LANRIDORShop {
	using UnityEngine;
	using GBNHZ.LANRIDORCloud;

	/// <summary>
	/// Fills the shop balance from the data shipped in Resources. It stands first in each scene, so
	/// the balance is ready before any other object wakes.
	/// </summary>
	public class LANRIDORBalanceLoader : MonoBehaviour {
		[System.Serializable]
		public class ItemsType {
			public ItemBalanceSerialized[] items;
		}

		[System.Serializable]
		public class ItemsData {
			public ItemsType[] types;
		}

		void Awake() {
			LANRIDOREventManager.TriggerEvent(LANRIDOREvent.CLOUD_LOAD_START);
			ItemsData data = JsonUtility.FromJson<ItemsData>(Resources.Load<TextAsset>("items").text);
			for (int i = 0; i < data.types.Length; i++) {
				LANRIDORShopBalance.Instance.InitItemsBalance(data.types[i].items, i);
			}
			// Skills first: a character's skills follow the skills table.
			LANRIDORShopBalance.Instance.InitSkillsBalance(new SheetTable<int>(Resources.Load<TextAsset>("skills").text));
			LANRIDORShopBalance.Instance.InitCharactersBalance(new SheetTable<int>(Resources.Load<TextAsset>("characters").text));
			LANRIDOREventManager.TriggerEvent(LANRIDOREvent.CLOUD_LOADED);
		}
	}
}
