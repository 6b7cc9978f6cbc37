/*
 * Shows the player's current train logo on this Image each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

[RequireComponent(typeof(Image))]
public class TrainButton : MonoBehaviour
{
    [Inject] private PlayerData _player;

    void OnEnable()
    {
        var image = GetComponent<Image>();
        image.sprite = _player.GetCurrentTrain().Logo;
    }
}
