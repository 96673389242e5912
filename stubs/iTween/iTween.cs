// Stand-in for the iTween tweening plug-in (not its source): only the calls the game's scripts make
// (Hash, MoveTo, ScaleTo, RotateTo, FadeTo, ValueTo), tweening linearly over frame time.
// Each call adds an iTween component to the target; it waits "delay", reads its start value, then
// steps with Time.deltaTime over "time", sends "onupdate" each frame and "oncomplete" at the end,
// and removes itself. Easing, "islocal" and "transition" are ignored (always local, linear).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private enum Kind { Move, Scale, Rotate, Fade, Value }

    private const double Eps = 1e-5;

    private Kind _kind;
    private Hashtable _args;
    private double _delay, _time, _elapsed;
    private bool _started, _done;
    private Vector3 _from, _to;
    private float _fromValue, _toValue;
    private SpriteRenderer[] _renderers;
    private float[] _fromAlpha;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

    private static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        if (target == null) return;
        Hashtable h = new Hashtable();
        foreach (DictionaryEntry e in args) h[e.Key.ToString().ToLowerInvariant()] = e.Value;
        iTween t = target.AddComponent<iTween>();
        t._kind = kind;
        t._args = h;
        t._delay = Num(h, "delay", 0);
        t._time = Num(h, "time", 1);
    }

    private static float Num(Hashtable h, string key, float def)
    {
        return h.ContainsKey(key) && h[key] != null ? Convert.ToSingle(h[key]) : def;
    }

    private void Update()
    {
        if (_done) return;
        if (!_started)
        {
            // The delay runs out in one frame and the tween starts on the next, as iTween's delay
            // coroutine resumes after that frame's updates: a tween chained behind another one
            // reads the value the first one finished with.
            if (_delay > Eps) { _delay -= Time.deltaTime; return; }
            Begin();
        }
        _elapsed += Time.deltaTime;
        bool bLast = _elapsed >= _time - Eps;
        float p = bLast ? 1f : (float)(_elapsed / _time);
        Apply(p);
        if (_kind == Kind.Value) Send("onupdate", true, _fromValue + (_toValue - _fromValue) * p);
        else Send("onupdate", false, null);
        if (!bLast) return;
        _done = true;
        Send("oncomplete", _args.ContainsKey("oncompleteparams"), _args["oncompleteparams"]);
        Destroy(this);
    }

    private void Begin()
    {
        _started = true;
        // As in iTween, a newer running tween of the same kind replaces an older one on the object.
        if (_kind != Kind.Value)
        {
            foreach (iTween o in gameObject.GetComponentsInChildren<iTween>())
            {
                if (o != this && o.gameObject == gameObject && o._kind == _kind && o._started && !o._done)
                {
                    o._done = true;
                    Destroy(o);
                }
            }
        }
        Transform tr = transform;
        switch (_kind)
        {
            case Kind.Move: _from = tr.localPosition; _to = Target(_from, "position"); break;
            case Kind.Scale: _from = tr.localScale; _to = Target(_from, "scale"); break;
            case Kind.Rotate: _from = tr.localEulerAngles; _to = Target(_from, "rotation"); break;
            case Kind.Value: _fromValue = Num(_args, "from", 0); _toValue = Num(_args, "to", 0); break;
            case Kind.Fade:
                _toValue = Num(_args, "alpha", 0);
                if (_args.ContainsKey("includechildren") && Convert.ToBoolean(_args["includechildren"]))
                    _renderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
                else
                {
                    SpriteRenderer r = GetComponent<SpriteRenderer>();
                    _renderers = r != null ? new SpriteRenderer[] { r } : new SpriteRenderer[0];
                }
                _fromAlpha = new float[_renderers.Length];
                for (int i = 0; i < _renderers.Length; i++) _fromAlpha[i] = _renderers[i].color.a;
                break;
        }
    }

    private Vector3 Target(Vector3 start, string vectorKey)
    {
        Vector3 v = _args.ContainsKey(vectorKey) ? (Vector3)_args[vectorKey] : start;
        return new Vector3(Num(_args, "x", v.x), Num(_args, "y", v.y), Num(_args, "z", v.z));
    }

    private void Apply(float p)
    {
        Vector3 v = new Vector3(_from.x + (_to.x - _from.x) * p, _from.y + (_to.y - _from.y) * p,
                                _from.z + (_to.z - _from.z) * p);
        switch (_kind)
        {
            case Kind.Move: transform.localPosition = v; break;
            case Kind.Scale: transform.localScale = v; break;
            case Kind.Rotate: transform.localEulerAngles = v; break;
            case Kind.Fade:
                for (int i = 0; i < _renderers.Length; i++)
                {
                    if (_renderers[i] == null) continue;
                    Color c = _renderers[i].color;
                    _renderers[i].color = new Color(c.r, c.g, c.b, _fromAlpha[i] + (_toValue - _fromAlpha[i]) * p);
                }
                break;
        }
    }

    // Sends the named callback to "<key>target" (a GameObject) or, when none is given, this object.
    private void Send(string key, bool bWithArg, object arg)
    {
        if (!_args.ContainsKey(key) || _args[key] == null) return;
        object t = _args[key + "target"];
        GameObject go = t == null ? gameObject : t as GameObject;
        if (go == null) return;
        if (bWithArg) go.SendMessage(_args[key].ToString(), arg);
        else go.SendMessage(_args[key].ToString());
    }
}
