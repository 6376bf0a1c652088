using UnityEngine;

namespace Host
{
    /// <summary>The "TutorialScene" scene.</summary>
    public class TutorialScene
    {
        public static TutorialScene Build()
        {
            return new TutorialScene();
        }
    }
}
