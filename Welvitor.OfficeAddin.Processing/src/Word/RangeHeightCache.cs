/*
 * Process-wide cache of measured heights, keyed by font name and then font size, so each font and
 * size pair is measured once.
 */
using System.Collections.Generic;

namespace Welvitor.OfficeAddin.Processing.Word {
    static class RangeHeightCache {
        private static readonly Dictionary<string, Dictionary<float, float>> Cache = new Dictionary<string, Dictionary<float, float>>();

        public static bool IsCached(string fontName, float fontSize) {
            return Cache.ContainsKey(fontName) && Cache[fontName].ContainsKey(fontSize);
        }

        public static float Get(string fontName, float fontSize) {
            // Throws KeyNotFoundException when the pair is absent; check IsCached first.
            return Cache[fontName][fontSize];
        }

        public static void Add(string fontName, float fontSize, float fontHeightInch) {
            if (!Cache.ContainsKey(fontName)) {
                var newDictionary = new Dictionary<float, float> { { fontSize, fontHeightInch } };
                Cache.Add(fontName, newDictionary);
            } else {
                // A repeated pair is ignored, so the first stored height stays.
                if (!Cache[fontName].ContainsKey(fontSize)) {
                    Cache[fontName].Add(fontSize, fontHeightInch);
                }
            }
        }
    }
}
