using UnityEngine;

public class ResManager
{
    public static readonly ResManager Instance = new ResManager();

    /// <summary>
    /// Gives null when nothing is at path, as Resources.Load does.
    /// </summary>
    public Object LoadPrefab(string path)
    {
        return Resources.Load(path);
    }
}
