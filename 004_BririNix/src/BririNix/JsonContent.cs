/*
 * StringContent that always carries a UTF-8 body with the application/json media type, and that
 * keeps the original text so it can be read back without reading the content stream.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace BririNix
{
    public class JsonContent : StringContent
    {
        public static readonly MediaTypeHeaderValue JSON_TYPE = new MediaTypeHeaderValue("application/json");

        public string TextContent { get; private set; }

        /// <summary>
        /// TextContent holds the exact string passed to the base, not a re-serialization of it.
        /// </summary>
        public JsonContent(string content)
            : base(content, Encoding.UTF8, "application/json") 
        {
            TextContent = content;
        }
    }
}
