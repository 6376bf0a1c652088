using UnityEngine;

// Описывает шар.
public enum eBallKind
{
    /// <summary>
    /// None is -1, so Solid is 0 and is the default value.
    /// </summary>
    None = -1,
    // Сплошные.
    Solid,
    // Полосатые
    Striped,
    Black
}
