using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public string ResDir = "Sounds";
    public AudioSource bgm;

    /// <summary>
    /// Last to wake wins Instance.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    public void StopBGM()
    {
        bgm.Stop();
    }

    public void PlayAudio(string name, Vector3 position)
    {
        var source = new GameObject(name).AddComponent<AudioSource>();
        source.transform.position = position;
        // ResDir Sounds and name ZQ load Sounds/ZQ; each call adds an object.
        source.clip = ResManager.Instance.LoadPrefab(ResDir + "/" + name) as AudioClip;
        source.Play();
    }
}
