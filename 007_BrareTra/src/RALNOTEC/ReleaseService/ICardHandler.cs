using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ReleaseService
{
	/// <summary>
	/// Receives the cards swiped at a card reader.
	/// </summary>
	interface ICardHandler
	{
		Task ProcessCardSwipeAsync(CardReader currentReader, string cardData);
	}
}
