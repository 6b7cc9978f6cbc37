/*
 * Init places the station, draws its passengers and sets it active; the int Range excludes its
 * upper bound, so a maxPassengers of 40 gives 1 to 40. Update hides the station once its world z
 * drops below −HideBehind.
 */
using UnityEngine;

public class StationController : MonoBehaviour
{
    public float HideBehind = 100;
    public int Passengers;

    public void Init(Vector3 position, IStaticDataManager constData, int maxPassengers, bool active)
    {
        transform.localPosition = position;
        Passengers = Random.Range(1, maxPassengers + 1);
        gameObject.SetActive(active);
    }

    private void Update()
    {
        if (transform.position.z < -HideBehind)
        {
            gameObject.SetActive(false);
        }
    }
}
