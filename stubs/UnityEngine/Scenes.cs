// Stand-in for UnityEngine.SceneManagement (which build scene is active, loads over frames),
// UnityEngine.Playables (a director that plays one playable asset) and UnityEngine.Tilemaps.
// There are no scene files here: loading a scene only changes which one is active.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex { get; internal set; } }

    public static class SceneManager
    {
        static int active;
        static List<AsyncOperation> loads = new List<AsyncOperation>();
        public static Scene GetActiveScene() { return new Scene { buildIndex = active }; }
        /// <summary>
        /// Only switches the active index, at once, and loads nothing, whereas Unity's LoadScene
        /// completes on the next frame and replaces the scene's objects.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { active = sceneBuildIndex; }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation { sceneIndex = sceneBuildIndex };
            loads.Add(op);
            return op;
        }
        /// <summary>Progress rises 0.1 a frame and holds at 0.9 until activation is allowed.</summary>
        internal static void Tick()
        {
            foreach (var op in loads.ToArray())
            {
                if (op.progress < 0.9f) op.progress = Mathf.Clamp(op.progress + 0.1f, 0, 0.9f);
                else if (op.allowSceneActivation)
                {
                    op.progress = 1;
                    op.isDone = true;
                    active = op.sceneIndex;
                    loads.Remove(op);
                }
            }
        }
        internal static void Reset() { active = 0; loads.Clear(); }
    }
}

namespace UnityEngine.Playables
{
    public interface IExposedPropertyTable { Object GetReferenceValue(string id, out bool idValid); }

    public struct ExposedReference<T> where T : Object
    {
        public string exposedName;
        public Object defaultValue;
        public T Resolve(IExposedPropertyTable resolver)
        {
            if (resolver != null && exposedName != null)
            {
                var o = resolver.GetReferenceValue(exposedName, out bool valid);
                if (valid) return o as T;
            }
            return defaultValue as T;
        }
    }

    public struct FrameData { }
    public interface IPlayableBehaviour { }
    public class PlayableBehaviour : IPlayableBehaviour
    {
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }
    }

    public struct PlayableGraph
    {
        internal IExposedPropertyTable resolver;
        public IExposedPropertyTable GetResolver() { return resolver; }
    }

    public struct Playable
    {
        internal PlayableGraph graph;
        internal PlayableBehaviour behaviour;
        public PlayableGraph GetGraph() { return graph; }
    }

    public struct ScriptPlayable<T> where T : class, IPlayableBehaviour, new()
    {
        Playable playable;
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            // Keeps the template instance itself as the behaviour, whereas Unity's Create clones
            // the template.
            return new ScriptPlayable<T> { playable = new Playable { graph = graph, behaviour = template as PlayableBehaviour } };
        }
        public static implicit operator Playable(ScriptPlayable<T> p) { return p.playable; }
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    public enum PlayState { Paused, Playing }

    public class PlayableDirector : Behaviour, IExposedPropertyTable
    {
        public PlayableAsset playableAsset;
        public PlayState state { get; private set; } = PlayState.Paused;
        Dictionary<string, Object> references = new Dictionary<string, Object>();
        public void SetReferenceValue(string id, Object value) { references[id] = value; }
        public Object GetReferenceValue(string id, out bool idValid) { idValid = references.TryGetValue(id, out var o); return o; }
        /// <summary>Creates the asset's playable and starts its behaviour.</summary>
        public void Play()
        {
            var playing = playableAsset.CreatePlayable(new PlayableGraph { resolver = this }, gameObject);
            state = PlayState.Playing;
            playing.behaviour?.OnBehaviourPlay(playing, new FrameData());
        }
        public void Pause() { state = PlayState.Paused; }
        public void Resume() { state = PlayState.Playing; }
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tilemap : Component { }
}
