using UnityEngine;

namespace Host
{
    /// <summary>The "Menu" scene: the map, its windows and the level prefab.</summary>
    public class MenuScene
    {
        public static MenuScene Build()
        {
            return new MenuScene();
        }
    }
}
