using System.Collections.Generic;

namespace Welvitor.OfficeAddin.Processing.Word
{
    /// <summary>
    /// Cached the range height after processing. This speed up the processing.
    /// </summary>
    internal static class RangeHeightCache
    {
        /// <summary>
        /// Cache with fontName as key, pairs with fontSize as key and the
        /// fontHeightInInch as value.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<float, float>> Cache =
                new Dictionary<string, Dictionary<float, float>>();

        /// <summary>
        /// Test if the sought font with font size is in the cache
        /// </summary>
        /// <param name="fontName">The explored font name</param>
        /// <param name="fontSize">The explored font size</param>
        /// <returns>true if the sought font with the size are cached, otherwise false</returns>
        public static bool IsCached(string fontName, float fontSize)
        {
            // Both levels must match. The font name and the exact float size are separate keys, so
            // 10.5f and 10.50001f are different entries.
            return Cache.ContainsKey(fontName) && Cache[fontName].ContainsKey(fontSize);
        }

        /// <summary>
        /// Get the cached height
        /// </summary>
        /// <param name="fontName">The explored font name with</param>
        /// <param name="fontSize">The explored font size</param>
        /// <returns>the cached height</returns>
        public static float Get(string fontName, float fontSize)
        {
            // Throws KeyNotFoundException when the pair was never added, so check IsCached first.
            return Cache[fontName][fontSize];
        }

        /// <summary>
        /// Cache the range font height with font name and font size.
        /// </summary>
        /// <param name="fontName">The explored font name with</param>
        /// <param name="fontSize">The explored font size</param>
        /// <param name="fontHeightInch">The height of the explored font in inch</param>
        public static void Add(string fontName, float fontSize, float fontHeightInch)
        {
            // The first height stored for a name and size wins; a later Add with the same pair is
            // ignored rather than throwing.
            if (!Cache.ContainsKey(fontName))
            {
                // The inner dictionary is created on the first size seen for a font name.
                Dictionary<float, float> set = new Dictionary<float, float>();
                set.Add(fontSize, fontHeightInch);
                Cache.Add(fontName, set);
            }
            else if (!Cache[fontName].ContainsKey(fontSize))
            {
                Cache[fontName].Add(fontSize, fontHeightInch);
            }
        }
    }
}
