// Stand-in for iTween: ValueTo eases a number from "from" to "to" over "time" seconds and sends each
// value (a boxed float) to the target's "onupdate" method by SendMessage; StopByName stops the tweens
// given that "name". Steps run in Update, driven by UnityEngine.EngineLoop.Frame.
using System.Collections;
using UnityEngine;

public partial class iTween : MonoBehaviour
{
    public enum EaseType { easeOutSine }

    private string mName, mOnUpdate;
    private float mFrom, mTo, mTime, mElapsed;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.mName = args["name"] as string;
        tween.mOnUpdate = args["onupdate"] as string;
        tween.mFrom = System.Convert.ToSingle(args["from"]);
        tween.mTo = System.Convert.ToSingle(args["to"]);
        tween.mTime = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
    }

    public static void StopByName(GameObject target, string name)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
            if (tween.mName == name) Destroy(tween);
    }

    protected virtual void Update()
    {
        mElapsed += Time.deltaTime;
        float t = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
        float eased = Mathf.Sin(t * Mathf.PI * 0.5f);
        if (mOnUpdate != null) gameObject.SendMessage(mOnUpdate, mFrom + (mTo - mFrom) * eased, SendMessageOptions.DontRequireReceiver);
        if (t >= 1f) Destroy(this);
    }
}
