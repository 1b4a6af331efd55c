/// <summary>
/// Purchase kinds ordered eat, five potions, three gold sizes, then purchaseAdvertNot.
/// </summary>
public enum TypePurchase
{
	eat,
	potionAll,
	potionWater,
	potionFire,
	potionEarth,
	potionArkan,
	purchaseGoldSmall,
	purchaseGoldMedium,
	purchaseGoldLarge,
	purchaseAdvertNot
}
