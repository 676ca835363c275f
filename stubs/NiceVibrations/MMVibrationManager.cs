// Stand-in for the Nice Vibrations haptics plug-in: the device is not rebuilt, a haptic is logged.
// Compiled into the game's assembly, since it takes the game's own HapticTypes.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type) => Debug.Log("Haptic " + type);
    }
}
