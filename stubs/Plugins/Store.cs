// Stand-in for the billing store. It answers unpaid: BuyItem calls onFail and nothing is ever
// bought; only a test's own code may set bought or inited.
using System;
using System.Collections.Generic;
using System.Linq;
using DDD;

namespace DDD
{
	public class DDDItemBase
	{
		public string id;
		public bool bought;
	}

	public class DDDItemNonconsumable : DDDItemBase { }
}

public class DDDStoreManager
{
	static DDDStoreManager instance;
	public static DDDStoreManager Instance => instance ?? (instance = new DDDStoreManager());

	public bool inited = true;
	public List<DDDItemNonconsumable> nonconsumables = new List<DDDItemNonconsumable> { new DDDItemNonconsumable { id = "noAds" } };
	public List<DDDItemBase> consumables = new List<DDDItemBase>
	{
		new DDDItemBase { id = "goldSmall" }, new DDDItemBase { id = "goldMedium" }, new DDDItemBase { id = "goldLarge" }
	};

	public DDDItemBase FindItemByID(string id) => nonconsumables.Concat(consumables).FirstOrDefault(i => i.id == id);

	public void BuyItem(DDDItemBase item, Action<DDDItemBase> onDone, Action<DDDItemBase> onFail) => onFail(item);

	public void Restore() { }
}
