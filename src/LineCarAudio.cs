using UnityEngine;

public class LineCarAudio : MonoBehaviour
{
    public AudioSource source;
    public float p;
    LineCarControl car;

    /// <summary>
    /// LineCarControl must already be on this object when Awake runs.
    /// </summary>
    void Awake()
    {
        car = GetComponent<LineCarControl>();
    }

    void Update()
    {
        source.pitch = 1 + car.Revs + p;
    }

    void OnDisable()
    {
        source.Stop();
    }
}
