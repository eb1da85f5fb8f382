/*
 * Sets up a driving scene. Start creates a looping music source, spawns the currently selected car
 * prefab at this object's position, and hands it to spawnParent and GameMgr. It registers both
 * audio sources with SetManager, swaps SoundManager's music for bgMusic and shows a banner, which
 * OnDestroy hides. Each frame, Update passes control to GameMgr.GameUpdate.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour
{
    public static GamePlay Instance;
    public SpawnParent spawnParent;
    public Sprite[] sprites;

    public AudioClip bgMusic;
    AudioSource backgroundMusic;

    void Start()
    {
        Instance = this;
        GameMgr.Instance.over = false;

        backgroundMusic = gameObject.AddComponent<AudioSource>();
        backgroundMusic.loop = true;
        backgroundMusic.playOnAwake = false;

        GameObject play = Instantiate(ResManager.Instance.LoadPrefab(CarManager.Instance.currentCar.name), transform.position
          , transform.rotation) as GameObject;
        spawnParent.play = play;
        GameMgr.Instance.lineCarControl = play.GetComponent<LineCarControl>();
        GameMgr.Instance.InitPlayer();

        // The car's Awake has already run inside Instantiate, so lineCarAudio is assigned by the
        // time it is read here.
        SetManager.Instance.audioList.Add(GameMgr.Instance.lineCarControl.lineCarAudio.source);
        SetManager.Instance.audioList.Add(backgroundMusic);

        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.StopBGM();
        }
        if (bgMusic != null)
        {
            backgroundMusic.clip = bgMusic;
            backgroundMusic.Play();
        }
        Mad.Instance.ShowBanner(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER);
    }

    void OnDestroy()
    {        
        Mad.Instance.HideBanner();
    }

    void Update()
    {
        GameMgr.Instance.GameUpdate();
       
    }

}
