// Stand-in for iTween (a tweening plug-in, which can't be had here): iTweenPath keeps named paths
// while enabled, and iTween.PutOnPath puts an object at a fraction of a path's length, straight
// between its nodes. UnityStandardAssets.Utility is only the namespace that betterrailscript imports.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    // A namespace from another assembly is seen only with a type in it; nothing uses this one.
    internal static class Namespace { }
}

public class iTweenPath : MonoBehaviour
{
    static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable() => paths[pathName] = this;

    void OnDisable()
    {
        if (paths.TryGetValue(pathName, out var p) && p == this) paths.Remove(pathName);
    }

    public static Vector3[] GetPath(string requestedName) => paths.TryGetValue(requestedName, out var p) ? p.nodes.ToArray() : null;
}

public static class iTween
{
    public static void PutOnPath(GameObject target, Vector3[] path, float percent)
    {
        float total = 0;
        for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
        float left = Mathf.Clamp01(percent) * total;
        for (int i = 1; i < path.Length; i++)
        {
            float segment = Vector3.Distance(path[i - 1], path[i]);
            if (left <= segment || i == path.Length - 1)
            {
                target.transform.position = path[i - 1] + (path[i] - path[i - 1]) * (segment > 0 ? Mathf.Clamp01(left / segment) : 0);
                return;
            }
            left -= segment;
        }
    }
}
