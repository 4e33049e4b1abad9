/*
 * Base class for the request models, holding one shared PATCH HttpMethod instance for them to use.
 */
using System.Net.Http;

namespace BririNix
{
    public class BaseModel
    {
        public static readonly HttpMethod PatchMethod = new HttpMethod("PATCH");

        public BaseModel()
        {

        }

    }
}
