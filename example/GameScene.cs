using UnityEngine;

namespace Host
{
    /// <summary>The "GameTrickShot" prefab: what a level runs.</summary>
    public static class GameScene
    {
        /// <summary>Builds the prefab (inactive, in the current scene) and returns its root.</summary>
        public static GameObject BuildPrefab()
        {
            return Wire.Make("GameTrickShot");
        }
    }
}
