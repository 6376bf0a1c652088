// Stand-in for Unity's Animator: it keeps the state it is told to play; nothing is animated.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>Stand-in only: the last state asked for by Play.</summary>
        public string playingState;

        public float speed = 1f;

        public void Play(string stateName) => playingState = stateName;
    }
}
