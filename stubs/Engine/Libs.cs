// Small working replacements of the outside libraries the game calls: tk2d, NGUI, LeanTween, HOTween
// and the spawn pool. Only the members the game's code calls, written from those calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>tk2d button: the host presses and releases it; while held it auto-fires once a frame after Update.</summary>
public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);
    public event ButtonHandlerDelegate ButtonDownEvent;
    public event ButtonHandlerDelegate ButtonUpEvent;
    public event ButtonHandlerDelegate ButtonAutoFireEvent;
    bool held;

    /// <summary>
    /// Real tk2d buttons read mouse and touch input themselves; here nothing presses the button
    /// unless the host calls Press.
    /// </summary>
    public void Press()
    {
        held = true;
        if (ButtonDownEvent != null) Loop.Guard(() => ButtonDownEvent(this));
        StartCoroutine(AutoFire());
    }

    public void Release()
    {
        held = false;
        if (ButtonUpEvent != null) Loop.Guard(() => ButtonUpEvent(this));
    }

    IEnumerator AutoFire()
    {
        while (held)
        {
            if (ButtonAutoFireEvent != null) Loop.Guard(() => ButtonAutoFireEvent(this));
            yield return null;
        }
    }
}

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;
    /// <summary>
    /// Only the name is stored, with no lookup in a sprite collection, whereas tk2d switches the
    /// displayed sprite.
    /// </summary>
    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string clip;
    public int frame;
    public bool playing;
    /// <summary>
    /// Play only sets flags; frame never advances over time as it would in tk2d.
    /// </summary>
    public void Play() { playing = true; }
    public void Play(string name) { clip = name; playing = true; }
    public void SetFrame(int frame) { this.frame = frame; playing = false; }
}

public class tk2dSpriteCollectionData { }

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

/// <summary>NGUI grid: lays its children out in rows on the frame after repositionNow is set.</summary>
public class UIGrid : MonoBehaviour
{
    public bool repositionNow;
    public int maxPerLine = 6;
    public float cellWidth = 1.5f, cellHeight = 1.5f;

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        // A maxPerLine of zero throws a division by zero here, whereas NGUI treats zero as no
        // limit per line.
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).localPosition = new Vector3(i % maxPerLine * cellWidth, -(i / maxPerLine) * cellHeight);
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = UnityEngine.Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        // Only position and layer are reset, whereas NGUI's AddChild also resets local rotation
        // and scale.
        go.transform.localPosition = Vector3.zero;
        go.layer = parent.layer;
        return go;
    }
}

public enum LeanTweenType { linear, easeSpring }

public class LTDescr
{
    internal GameObject target;
    internal Func<Vector3> get;
    internal Action<Vector3> set;
    internal Vector3 from, to;
    internal float time, delay, elapsed;
    internal bool begun, pingPong, spring;
    internal Action done;

    public LTDescr setEase(LeanTweenType ease) { spring = ease == LeanTweenType.easeSpring; return this; }
    public LTDescr setOnComplete(Action onComplete) { done = onComplete; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }

    /// <summary>Advances one frame; true when finished.</summary>
    internal bool Step()
    {
        if (!ReferenceEquals(target, null) && target == null) return true;
        elapsed += Time.deltaTime;
        if (elapsed < delay) return false;
        if (!begun && get != null) { begun = true; from = get(); }
        float t = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
        float e = spring ? 1 - (float)(Math.Cos(t * Math.PI * 2.5) * Math.Exp(-6 * t)) : t;
        if (set != null) set(from + (to - from) * e);
        if (t < 1) return false;
        if (pingPong) { var f = from; from = to; to = f; elapsed = delay; return false; }
        if (done != null) Loop.Guard(done);
        return true;
    }
}

public static class LeanTween
{
    internal static List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(LTDescr d) { tweens.Add(d); return d; }

    public static LTDescr delayedCall(float delay, Action callback)
    {
        return Add(new LTDescr { delay = delay, done = callback });
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        var tr = go.transform;
        return Add(new LTDescr { target = go, to = to, time = time, get = () => tr.localScale, set = v => tr.localScale = v });
    }

    public static LTDescr moveLocalY(GameObject go, float to, float time)
    {
        var tr = go.transform;
        return Add(new LTDescr
        {
            target = go, to = new Vector3(to, 0), time = time,
            get = () => new Vector3(tr.localPosition.y, 0),
            set = v => tr.localPosition = new Vector3(tr.localPosition.x, v.x, tr.localPosition.z)
        });
    }

    public static void cancel(GameObject go)
    {
        tweens.RemoveAll(d => ReferenceEquals(d.target, go));
    }

    internal static void Step()
    {
        foreach (var d in tweens.ToArray())
            if (tweens.Contains(d) && d.Step()) tweens.Remove(d);
    }
}

namespace Holoville.HOTween
{
    using Holoville.HOTween.Path;

    public enum LoopType { Yoyo }
    public enum EaseType { Linear, AnimationCurve }
    public class TweenEvent { }

    public class TweenParms
    {
        internal PlugVector3Path path;
        internal int loops = 1;
        internal EaseType ease;
        internal Action<TweenEvent> stepComplete;

        /// <summary>
        /// The property name is ignored, so the Tweener always drives the target's position
        /// whatever property the call names.
        /// </summary>
        public TweenParms Prop(string property, PlugVector3Path plug) { path = plug; return this; }
        public TweenParms Loops(int loops, LoopType type) { this.loops = loops; return this; }
        public TweenParms Ease(EaseType ease) { this.ease = ease; return this; }
        public TweenParms OnStepComplete(Action<TweenEvent> callback) { stepComplete = callback; return this; }
    }

    /// <summary>Moves a Transform's position along a path; each leg takes the whole duration, yoyo loops go back.</summary>
    public class Tweener
    {
        internal Transform target;
        internal float duration, elapsed;
        internal TweenParms parms;
        internal int leg;

        internal bool Step()
        {
            if (target == null) return true;
            elapsed += Time.deltaTime;
            float t = Math.Min(1, elapsed / duration);
            // AnimationCurve easing is a fixed smoothstep here rather than a curve supplied by the
            // caller.
            if (parms.ease == EaseType.AnimationCurve) t = t * t * (3 - 2 * t);
            target.position = parms.path.At(leg % 2 == 0 ? t : 1 - t);
            if (elapsed < duration) return false;
            if (parms.stepComplete != null) Loop.Guard(() => parms.stepComplete(new TweenEvent()));
            leg++;
            elapsed = 0;
            return parms.loops >= 0 && leg >= parms.loops;
        }
    }

    public static class HOTween
    {
        internal static List<Tweener> tweens = new List<Tweener>();

        public static Tweener To(Transform target, float duration, TweenParms parms)
        {
            var t = new Tweener { target = target, duration = duration, parms = parms };
            tweens.Add(t);
            return t;
        }

        internal static void Step()
        {
            foreach (var t in tweens.ToArray())
                if (t.Step()) tweens.Remove(t);
        }
    }
}

namespace Holoville.HOTween.Path
{
    /// <summary>The path's points, in world space.</summary>
    public class HOPath : MonoBehaviour
    {
        public List<Vector3> points = new List<Vector3>();
        public PlugVector3Path MakePlugVector3Path() { return new PlugVector3Path { points = points.ToArray() }; }
    }

    public class PlugVector3Path
    {
        internal Vector3[] points;
        public PlugVector3Path Is2D(bool is2D) { return this; }

        internal Vector3 At(float t)
        {
            float length = 0;
            for (int i = 1; i < points.Length; i++) length += Dist(points[i - 1], points[i]);
            float left = t * length;
            for (int i = 1; i < points.Length; i++)
            {
                float d = Dist(points[i - 1], points[i]);
                // Points are joined by straight segments measured in x and y only, whereas
                // HOTween's default path type curves through the points.
                if (left <= d && d > 0) return Vector3.Lerp(points[i - 1], points[i], left / d);
                left -= d;
            }
            return points[points.Length - 1];
        }

        static float Dist(Vector3 a, Vector3 b) { var d = b - a; return (float)Math.Sqrt(d.x * d.x + d.y * d.y); }
    }
}

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    /// <summary>Reuses a despawned instance of a prefab, or clones one; instances live under the pool.</summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "Particles";
        readonly List<Transform> spawned = new List<Transform>();
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

        void Awake() { PoolManager.Pools[poolName] = this; }

        public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            var inst = spawned.FirstOrDefault(t => t != null && !t.gameObject.activeSelf && prefabOf[t] == prefab);
            if (inst == null)
            {
                inst = Instantiate(prefab.gameObject).transform;
                inst.parent = transform;
                spawned.Add(inst);
                prefabOf[inst] = prefab;
            }
            inst.position = position;
            inst.localRotation = rotation;
            inst.gameObject.SetActive(true);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
        }
    }
}
