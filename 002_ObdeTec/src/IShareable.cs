/*
 * Contract with a single method that shares a text string.
 */
namespace ObdeTec
{
	public interface IShareable
	{
		void Share (string text);
	}
}
