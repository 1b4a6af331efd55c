/// <summary>
/// Four elements in fire, water, earth, arkan order, an ordinal order TypeSign shares.
/// </summary>
public enum TypeElements
{
	fire,
	water,
	earth,
	arkan
}
