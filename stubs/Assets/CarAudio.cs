// A stand-in for the vehicle standard asset's CarAudio, not the asset itself: there is no sound here.
using UnityEngine;

public class CarAudio : MonoBehaviour
{
}
