namespace AdamantAntsXBOX
{
    /// <summary>
    /// How strongly the bloom component brightens and blurs the scene. The game uses presets 1
    /// (the menus) and 5 (gameplay).
    /// </summary>
    public class BloomSettings
    {
        public string Name;

        /// <summary>
        /// Only pixels brighter than this (0 to 1) bloom.
        /// </summary>
        public float BloomThreshold;

        /// <summary>
        /// The spread of the Gaussian blur.
        /// </summary>
        public float BlurAmount;

        public float BloomIntensity;
        public float BaseIntensity;
        public float BloomSaturation;
        public float BaseSaturation;

        public BloomSettings(string name, float bloomThreshold, float blurAmount,
            float bloomIntensity, float baseIntensity, float bloomSaturation, float baseSaturation)
        {
            Name = name;
            BloomThreshold = bloomThreshold;
            BlurAmount = blurAmount;
            BloomIntensity = bloomIntensity;
            BaseIntensity = baseIntensity;
            BloomSaturation = bloomSaturation;
            BaseSaturation = baseSaturation;
        }

        public static BloomSettings[] PresetSettings =
        {
            new BloomSettings("Default", 0.25f, 4, 1.25f, 1, 1, 1),
            new BloomSettings("Soft", 0, 3, 1, 1, 1, 1),
            new BloomSettings("Desaturated", 0.5f, 8, 2, 1, 0, 1),
            new BloomSettings("Saturated", 0.25f, 4, 2, 1, 2, 0),
            new BloomSettings("Blurry", 0, 2, 1, 0.1f, 1, 1),
            new BloomSettings("Subtle", 0.5f, 2, 1, 1, 1, 1)
        };
    }
}
