/// <summary>
/// Four integer point counters, one each for water, fire, earth and arkan.
/// </summary>
public struct StructPoints
{
	public int pWater;
	public int pFire;
	public int pEarth;
	public int pArkan;
}
