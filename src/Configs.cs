/// <summary>
/// Holds one compile-time constant, a debug flag that is switched off here.
/// </summary>
public class Configs
{
	public const bool Debug = false;
}
