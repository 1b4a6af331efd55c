/// <summary>
/// Card kinds: earth is 0 here but fire is 0 in TypeElements, so integer casts between them
/// mismatch names.
/// </summary>
public enum TypeCard
{
	earth,
	water,
	fire,
	arkan,
	all
}
