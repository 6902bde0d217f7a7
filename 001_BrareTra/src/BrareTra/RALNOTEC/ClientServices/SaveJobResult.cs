/*
 * An empty result type with no members besides its parameterless constructor.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
	public class SaveJobResult
	{
		public SaveJobResult()
		{
		}
	}
}
