using UnityEngine;

public class SpawnParent : MonoBehaviour
{
    /// <summary>
    /// RaceScene.Step reads the player's car from here every frame.
    /// </summary>
    public GameObject play;
}
