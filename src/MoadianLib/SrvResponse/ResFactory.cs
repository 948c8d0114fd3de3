/*
 * Turns a JSON node into T: the node is written back to text and deserialized with
 * case-insensitive property names and public fields included.
 */
using System.Text.Json;
using System.Text.Json.Nodes;

namespace TstJWS.MoadianLib.SrvResponse
{
    class ResFactory<T>
    {
        public static T CreateObject(JsonNode jsonNode)
        {
            return JsonSerializer.Deserialize<T>(jsonNode.ToString(), 
                new JsonSerializerOptions() { PropertyNameCaseInsensitive = true, IncludeFields = true });
        }
    }
}
