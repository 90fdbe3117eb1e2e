/*
 * Holds an immutable set of six bloom tuning values plus a name; each field is readonly and set
 * once by the constructor. A static table holds one preset: threshold 0, blur 3, bloom intensity
 * 5, base intensity 1, bloom saturation 2 and base saturation 1.
 */
namespace Epsilon
{
    public class BloomSettings
    {
        // Controls the appearance of the bloom postprocess.
        public readonly string Name;

        public readonly float BloomThreshold;
        public readonly float BlurAmount;
        public readonly float BloomIntensity;
        public readonly float BaseIntensity;
        public readonly float BloomSaturation;
        public readonly float BaseSaturation;


        /// <summary>
        /// The arguments are positional, so each preset entry must list its values in exactly this
        /// order.
        /// </summary>
        public BloomSettings(string name, float bloomThreshold, float blurAmount,
                             float bloomIntensity, float baseIntensity,
                             float bloomSaturation, float baseSaturation)
        {
            Name = name;
            BloomThreshold = bloomThreshold;
            BlurAmount = blurAmount;
            BloomIntensity = bloomIntensity;
            BaseIntensity = baseIntensity;
            BloomSaturation = bloomSaturation;
            BaseSaturation = baseSaturation;
        }


        // Table of preset bloom settings.
        public static BloomSettings[] PresetSettings =
        {
             new BloomSettings("VectorRumble", 0, 3, 5, 1, 2, 1),
        };
    }
}
