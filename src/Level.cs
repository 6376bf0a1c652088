/*
 * Holds per-level setup data. LevelProfile is a serializable record of a level's goal, limits and
 * ball layout, and Level attaches one profile to a scene object, while a static dictionary keyed
 * by int is shared by every Level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelProfile {
    public int NumberLevel;
    public string InformationAboutLevel;
    public eTarget _eTargetType;
    public int CountStrike;
    public int CountTime;
    public int CountBall;
    public int CountCoins;
    public List<Vector3> _ballsPosition;
    public List<int> _numberBallsTexture;
    public Vector3 _positionWhiteBall;
    public List<Quaternion> _ballsRotation;
    public static LevelProfile Instance;
    public List<int> _numberBlockPots;
}
public class Level : MonoBehaviour {
    public LevelProfile profile;
    public static Dictionary<int, LevelProfile> all = new Dictionary<int, LevelProfile>();
}
