// Stand-in for the Realistic Car Controller's camera and car reset: no driving physics, no rendering.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
	public GameObject playerCar;

	public void SetPlayerCar(GameObject player)
	{
		playerCar = player;
	}
}

public class RCC_CarControllerV3 : MonoBehaviour
{
	/// <summary>Sets the car upright, keeping its heading.</summary>
	public void ResetCar()
	{
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}
}
