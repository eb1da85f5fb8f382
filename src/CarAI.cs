using UnityEngine;

public class CarAI : MonoBehaviour
{
    public float speed;

    /// <summary>
    /// Moves along its own forward axis at speed units a second.
    /// </summary>
    void Update()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
    }
}
