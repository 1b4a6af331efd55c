/// <summary>
/// Two-valued selector naming the ProjectInfo and BuildParams JSON kinds.
/// </summary>
public enum TypeJson
{
	ProjectInfo,
	BuildParams
}
