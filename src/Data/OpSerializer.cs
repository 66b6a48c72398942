using System.Text.Json;

namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// Turns the data of a game operation into bytes and back: JSON, public fields included.
    /// </summary>
    public static class OpSerializer<T>
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static byte[] Serialize(T value)
        {
            return JsonSerializer.SerializeToUtf8Bytes(value, options);
        }

        /// <summary>
        /// No data (null or empty) gives the default of T.
        /// </summary>
        public static T Deserialize(byte[] data)
        {
            if (data == null || data.Length == 0)
                return default(T);

            return JsonSerializer.Deserialize<T>(data, options);
        }
    }
}
