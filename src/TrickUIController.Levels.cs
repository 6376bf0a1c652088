using UnityEngine;

public partial class TrickUIController
{
    // Fills the current level with its layout from Resources/Levels/<NumberLevel>.json.
    private void CreateNewLevel(int NumberLevel)
    {
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("Levels/" + NumberLevel).text, _currentLevel);
    }
}
