// Small working replacement for the iTween tweening package (not the package itself): only Hash,
// ScaleTo and ShakeScale. A tween is a component on its object, run over the engine's frames.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutElastic
    }

    private static readonly System.Random random = new System.Random();

    private Vector3 from, to, shake;
    private float time, delay, elapsed;
    private bool elastic, running;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    // Scales to x, y and z (those not given stay) over time, after delay.
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        Vector3 scale = target.transform.localScale;
        tween.to = new Vector3(Get(args, "x", scale.x), Get(args, "y", scale.y), Get(args, "z", scale.z));
        tween.time = Get(args, "time", 1f);
        tween.delay = Get(args, "delay", 0f);
        tween.elastic = args["easetype"] is EaseType.easeOutElastic;
    }

    // Shakes the scale by up to amount, less as the time runs out, and ends at the scale it had.
    public static void ShakeScale(GameObject target, Vector3 amount, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.shake = amount;
        tween.time = time;
    }

    private static float Get(Hashtable args, string key, float value)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        if (!running)
        {
            running = true;
            from = transform.localScale;
            if (shake.x != 0 || shake.y != 0 || shake.z != 0)
            {
                to = from;
            }
        }
        float t = Mathf.Clamp01((elapsed - delay) / time);
        float ease = elastic && t < 1 ? MathF.Pow(2, -10 * t) * MathF.Sin((t - 0.075f) * 2 * MathF.PI / 0.3f) + 1 : t;
        Vector3 offset = new Vector3(Shake(shake.x), Shake(shake.y), Shake(shake.z)) * (1 - t);
        transform.localScale = from + (to - from) * ease + offset;
        if (t >= 1)
        {
            Destroy(this);
        }
    }

    private static float Shake(float amount)
    {
        return amount * (float)(random.NextDouble() * 2 - 1);
    }
}
