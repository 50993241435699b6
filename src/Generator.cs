/*
 * Empty abstract base type; only derived classes can call its protected constructor.
 */
namespace PrireTec.Lib.Util.Example
{
	public abstract class Generator
	{
		protected Generator()
		{
		}
	}
}
