/*
 * Spawns the prefab for the selected vehicle from "Prefabs/Vehicles/" at (-8, 20, 0) in Awake, so
 * the vehicle exists before Start methods that search for it.
 */
using UnityEngine;

public class SetVehicle : MonoBehaviour
{
    private string vehicleselection;
    private int vehiclesQty;
    private string[] vehicleNames;

    private GameObject vehiclePrefab;

    void Awake()
    {
        LoadSettings();
        // The prefab name is the saved vehicle selection string, used unchanged.
        vehiclePrefab = (GameObject)Resources.Load("Prefabs/Vehicles/" + vehicleselection);
        Instantiate(vehiclePrefab, new Vector3(-8, 20), Quaternion.identity);
    }

    private void LoadSettings()
    {
        PlayerPrefsManager.instance.Load();
        vehicleselection = PlayerPrefsManager.instance.vehicleselection;
        vehicleNames = PlayerPrefsManager.instance.vehicleNames;
        vehiclesQty = PlayerPrefsManager.instance.vehiclesQty;
    }
}
