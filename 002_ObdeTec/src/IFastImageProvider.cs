/*
 * Contract with a single method that takes an image URL string.
 */
namespace ObdeTec
{
	public interface IFastImageProvider
	{
		void SetImageUrl(string imageUrl);
	}
}
