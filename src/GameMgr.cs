using UnityEngine;

public class GameMgr
{
    public static readonly GameMgr Instance = new GameMgr();
    public bool over;
    public LineCarControl lineCarControl;

    /// <summary>
    /// lineCarControl must be set before this runs.
    /// </summary>
    public void InitPlayer()
    {
        var car = CarManager.Instance.currentCar;
        lineCarControl.MaxSpeed = car.maxSpeed;
        lineCarControl.Acc = car.acc;
        lineCarControl.Brake = car.brake;
        lineCarControl.Fuel = car.fuel;
        lineCarControl.OpenAudioSource(true);
    }

    public void GameUpdate()
    {
        float vertical = Input.GetAxis("Vertical");
        // Checking useFull keeps nitro and its sound from restarting every frame.
        if (Input.GetAxis("Fire1") > 0 && !lineCarControl.useFull && lineCarControl.Fuel > 0)
        {
            lineCarControl.useFull = true;
            lineCarControl.fullAudioSource.Play();
        }
        // Vertical is cut to full throttle or full brake.
        lineCarControl.Move(Input.GetAxis("Horizontal"), vertical > 0 ? 1 : 0, vertical < 0 ? 1 : 0);
    }

    public void CarCollision()
    {
        lineCarControl.OpenAudioSource(false);
    }
}
