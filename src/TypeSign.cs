/// <summary>
/// Sign kinds whose ordinals 0–3 line up with TypeElements fire, water, earth, arkan.
/// </summary>
public enum TypeSign
{
	typeFire,
	typeWater,
	typeEarth,
	typeArkan
}
