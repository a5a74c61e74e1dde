// Stand-in for the HUD text asset: texts shown over objects are kept with their target while it lives, for the host's
// show command (nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public class HUDTextInfo
{
    public Transform CacheTransform;
    public string Text;
    public Color Color = Color.white;
    public int Size;
    public float FadeSpeed;
    public float Speed;

    public HUDTextInfo(Transform transform, string text) { CacheTransform = transform; Text = text; }
}

public class bl_HUDText
{
    readonly List<HUDTextInfo> texts = new List<HUDTextInfo>();

    public void NewText(HUDTextInfo info) => texts.Add(info);

    /// <summary>The texts whose objects are still in the scene.</summary>
    public IEnumerable<string> Shown()
    {
        texts.RemoveAll(i => !i.CacheTransform);
        foreach (HUDTextInfo i in texts) yield return i.Text;
    }
}

public static class bl_UHTUtils
{
    static bl_HUDText hud;

    static bl_UHTUtils() { Engine.Resetting += () => hud = null; }

    public static bl_HUDText GetHUDText => hud ?? (hud = new bl_HUDText());
}
