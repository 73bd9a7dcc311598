/// <summary>
/// Holds the version number as a constant string, readable without an instance.
/// </summary>
public class AMMSettings{
	public const string VERSION_NUMBER = "1.6";
}
