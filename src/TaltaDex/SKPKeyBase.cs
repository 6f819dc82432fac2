namespace TaltaDex
{
	public interface SKPkeyInterface
	{
	}

	/// <summary>
	/// Base of the primary key classes.
	/// </summary>
	public class SKPKeyBase : SKPkeyInterface
	{
	}
}
