using System.Collections.Generic;

namespace Raizer2.Service
{
    public static class KeyValuePairExtensions
    {
        /// <summary>Lets <c>foreach (var (key, value) in dictionary)</c> compile on .NET Framework.</summary>
        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
        {
            key = pair.Key;
            value = pair.Value;
        }
    }
}
