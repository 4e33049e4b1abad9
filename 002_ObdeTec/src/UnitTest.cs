/*
 * Declares an empty class that has only a parameterless constructor.
 */
using pelsarel;

using ObdeTec.ShopAndSave;

namespace ObdeTec
{
    public class UnitTest
    {
		public UnitTest()
        {
        }
    }
}
