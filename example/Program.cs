// Plays a race with scripted keys: accelerate, steer towards the wall and back, brake, nitro, brake into the AI car.
using UnityEngine;

RaceScene.Load();
const float dt = 0.02f;
for (int frame = 0; frame <= 1000; frame++)
{
    float t = frame * dt;
    Input.axes["Vertical"] = t < 8 ? 1 : t < 10.5f ? -1 : t < 12.5f ? 0 : -1;
    Input.axes["Horizontal"] = t >= 6 && t < 6.6f ? 1 : t >= 7 && t < 7.6f ? -1 : 0;
    Input.axes["Fire1"] = t >= 10.5f && t < 11 ? 1 : 0;
    RaceScene.Step(dt);
    var car = GameMgr.Instance.lineCarControl;
    if (frame == 0) Debug.Log($"{car.gameObject.name} spawned at the start point {RaceScene.gamePlay.transform.position}");
    if (frame % 25 == 0)
        Debug.Log($"t {t:F1}s  speed {car.CurrentSpeed:F0} km/h  gear {car.m_GearNum}  revs {car.Revs:F2}  position {car.transform.position}  body {car.Body.localPosition.z:F1}"
            + $"  speed pointer {car.speedPointer.localEulerAngles.z:F0}  gear pointer {car.gearPointer.localEulerAngles.z:F0}" + (GameMgr.Instance.over ? "  race over" : ""));
}
Object.Destroy(RaceScene.gamePlay);
