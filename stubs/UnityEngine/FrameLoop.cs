// Stand-in for the engine's player loop, Time and coroutines. FrameLoop is a stand-in-only class:
// the host's handle to step frames of a given length.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        private static float _timeScale = 1f;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get => _timeScale;
            set => _timeScale = Math.Max(0f, value);
        }
    }

    internal enum FramePhase
    {
        Immediate,
        Fixed,
        Update,
        EndOfFrame
    }

    /// <summary>The host's handle on the engine's loop (stand-in only).</summary>
    public static class FrameLoop
    {
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<(Object obj, float time)> _destroys = new List<(Object, float)>();
        private static float _fixedAccumulator;

        /// <summary>Called once a frame with the scaled and the unscaled frame time (tweens hook in here).</summary>
        public static event Action<float, float> TweenUpdate;

        /// <summary>Called at the end of a frame, after the destroys (scene loads hook in here).</summary>
        public static event Action EndOfFrame;

        internal static void Register(MonoBehaviour mb) => _behaviours.Add(mb);

        internal static void ScheduleDestroy(Object obj, float delay) => _destroys.Add((obj, Time.time + delay));

        /// <summary>Resets time and forgets every object (a new run of the program).</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.All())
            {
                if (go.transform.parent == null)
                {
                    go.DestroyNow();
                }
            }
            _behaviours.Clear();
            _destroys.Clear();
            _fixedAccumulator = 0f;
            Time.time = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
        }

        /// <summary>Runs frames of the given length for the given unscaled time.</summary>
        public static void Run(float seconds, float frame = 1f / 60f)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / frame));
            for (int i = 0; i < frames; i++)
            {
                Step(frame);
            }
        }

        /// <summary>Runs frames until the condition holds or the time limit passes; true when it held.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 30f, float frame = 1f / 60f)
        {
            for (float t = 0f; t < maxSeconds; t += frame)
            {
                if (condition())
                {
                    return true;
                }
                Step(frame);
            }
            return condition();
        }

        /// <summary>One frame of the given unscaled length.</summary>
        public static void Step(float frame = 1f / 60f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = frame;
            // No cap applies here, whereas Unity limits a frame's deltaTime by
            // Time.maximumDeltaTime. Here a long frame passes whole to Update and can run many
            // fixed steps below.
            Time.deltaTime = frame * Time.timeScale;
            Time.time += Time.deltaTime;

            _behaviours.RemoveAll(b => b._destroyed);
            ForEachLive(b =>
            {
                if (!b._started)
                {
                    b._started = true;
                    Messages.Send(b, "Start", null);
                }
            });

            _fixedAccumulator += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && _fixedAccumulator >= Time.fixedDeltaTime)
            {
                _fixedAccumulator -= Time.fixedDeltaTime;
                ForEachLive(b => Messages.Send(b, "FixedUpdate", null));
                RunCoroutines(FramePhase.Fixed);
            }

            ForEachLive(b =>
            {
                if (!b._started)
                {
                    b._started = true;
                    Messages.Send(b, "Start", null);
                }
                Messages.Send(b, "Update", null);
            });
            ForEachActive(b => b.RunInvokes());
            RunCoroutines(FramePhase.Update);
            TweenUpdate?.Invoke(Time.deltaTime, Time.unscaledDeltaTime);
            ForEachLive(b => Messages.Send(b, "LateUpdate", null));
            // Unity resumes end-of-frame waits after rendering. With nothing rendered, this stub
            // resumes them straight after LateUpdate and before the destroys that are due.
            RunCoroutines(FramePhase.EndOfFrame);

            foreach (var d in _destroys.Where(d => d.time <= Time.time).ToList())
            {
                _destroys.Remove(d);
                if (d.obj != null)
                {
                    d.obj.DestroyNow();
                }
            }
            EndOfFrame?.Invoke();
        }

        private static void ForEachLive(Action<MonoBehaviour> action)
        {
            foreach (MonoBehaviour b in _behaviours.ToList())
            {
                if (!b._destroyed && b.isActiveAndEnabled)
                {
                    action(b);
                }
            }
        }

        private static void ForEachActive(Action<MonoBehaviour> action)
        {
            foreach (MonoBehaviour b in _behaviours.ToList())
            {
                if (!b._destroyed && b.gameObject != null && b.gameObject.activeInHierarchy)
                {
                    action(b);
                }
            }
        }

        private static void RunCoroutines(FramePhase phase)
        {
            foreach (MonoBehaviour b in _behaviours.ToList())
            {
                if (b._destroyed || b._coroutines.Count == 0)
                {
                    continue;
                }
                foreach (Coroutine co in b._coroutines.ToList())
                {
                    if (!co.Done)
                    {
                        co.Step(phase);
                    }
                    if (co.Done)
                    {
                        b._coroutines.Remove(co);
                    }
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        /// <summary>
        /// This sets isDone and progress to 1 without looking at allowSceneActivation. In Unity,
        /// while that flag is false, a scene load holds at progress 0.9 with isDone false.
        /// </summary>
        internal void Complete()
        {
            isDone = true;
            progress = 1f;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour _owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private object _waitingOn;
        private float _resumeAt;
        private bool _started;
        private int _yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            Routine = routine;
            _stack.Push(routine);
        }

        internal IEnumerator Routine { get; }

        internal bool Done { get; private set; }

        internal void Stop() => Done = true;

        /// <summary>Resumes the routine if what it waits for is over in this phase of the frame.</summary>
        internal void Step(FramePhase phase)
        {
            if (Done)
            {
                return;
            }
            if (_started && !Ready(phase))
            {
                return;
            }
            _started = true;
            _waitingOn = null;
            while (!Done && _stack.Count > 0)
            {
                IEnumerator top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Done = true;
                    return;
                }
                if (Done)
                {
                    return;
                }
                if (!more)
                {
                    _stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                _waitingOn = current;
                _yieldFrame = Time.frameCount;
                if (current is WaitForSeconds w)
                {
                    _resumeAt = Time.time + w.Seconds;
                }
                return;
            }
            Done = true;
        }

        private bool Ready(FramePhase phase)
        {
            if (phase == FramePhase.Update && _yieldFrame == Time.frameCount)
            {
                return false;
            }
            switch (_waitingOn)
            {
                case WaitForFixedUpdate _:
                    return phase == FramePhase.Fixed;
                case WaitForEndOfFrame _:
                    return phase == FramePhase.EndOfFrame;
                case WaitForSeconds _:
                    return phase == FramePhase.Update && Time.time >= _resumeAt - 1e-5f;
                case Coroutine other:
                    return phase == FramePhase.Update && other.Done;
                case AsyncOperation op:
                    return phase == FramePhase.Update && op.isDone;
                default:
                    return phase == FramePhase.Update;
            }
        }
    }
}
