using UnityEngine;

public class NodeInfo : MonoBehaviour {
	public bool isVehicleAdd;

	/// <summary>
	/// The flag clears itself 5 seconds after the latest call whatever value was passed.
	/// </summary>
	public void VehicleAdded(bool isadd)
	{
		
		isVehicleAdd = isadd;
		CancelInvoke ("Reset");
		Invoke ("Reset", 5f);
	}

	public bool IsVehicleAdded()
	{
		return isVehicleAdd;
	}

	void Reset()
	{
		isVehicleAdd = false;
	}
}
