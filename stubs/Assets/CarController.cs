// A stand-in for the vehicle standard asset's CarController, not the asset itself: while it is
// enabled, the host's "drive X Z" moves its car there in place of steering.
using UnityEngine;

public class CarController : MonoBehaviour
{
	public void Drive (float x, float z)
	{
		if (enabled)
			transform.position = new Vector3 (x, transform.position.y, z);
	}
}
