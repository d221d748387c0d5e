/*
 * Keeps the camera at a fixed offset ahead of and above the vehicle trunk on each physics step,
 * and moves three decoration objects forward in 90-unit jumps as the trunk advances. On platforms
 * other than Android and iOS, the Z and X keys zoom the orthographic camera, with a lower limit of
 * size 10. Start must find the trunk named after the saved vehicle selection, because every
 * FixedUpdate reads its position.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    private int platform;// 0 = windows, 1 = android, 2 = ios
    private GameObject worldController;

    private string vehicleselection;
    private Camera mainCamera;
    private GameObject trunk;
    private Vector3 trunkPos;

    private float trunkPosX;
    private float cameraDistOffset = 10f;

    private float zoomSpeed;
    private bool moveCameraFromKeys;
    private float moveSpeed;
    private float yOffSet;
    private float xOffSet;

    public GameObject decorations1;
    public GameObject decorations2;
    public GameObject decorations3;
    private int kierrosG1;
    private int kierrosG2;
    private int kierrosG3;

    // Use this for initialization
    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            platform = 1;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            platform = 2;
        }
        else
        {
            platform = 0;
        }

        worldController = GameObject.Find("WorldController");
        LoadSettings();
        mainCamera = GetComponent<Camera>();
        trunk = GameObject.Find("trunk_" + vehicleselection);

        moveCameraFromKeys = false;
        mainCamera.orthographicSize = 16;
        yOffSet = 4;
        xOffSet = 15;// camera x + y offset
        trunkPos = trunk.transform.position;
    }
    void FixedUpdate()
    {
        trunkPos = trunk.transform.position;
        trunkPosX = trunk.transform.position.x;
        MoveCameraByKeys();
        if (!moveCameraFromKeys)
        {
            // The camera sits 15 units ahead in x, 3 above in y and 10 back in z, so a trunk at
            // (100, 5, 0) puts the camera at (115, 8, -10).
            transform.position = new Vector3(trunkPos.x + xOffSet, trunkPos.y + yOffSet - 1, trunkPos.z - cameraDistOffset);//set camera position      
        }
        MoveBackground();
    }
    private void MoveCameraByKeys()
    {
        if (platform == 0)
        {
            // The zoom step is proportional to the current size, so each held frame changes the
            // size by 2% (size/15 × 0.3), which is 0.32 at size 16.
            zoomSpeed = mainCamera.orthographicSize / 15f;
            if (Input.GetKey(KeyCode.Z))
            {
                mainCamera.orthographicSize += zoomSpeed * 0.3f;
            }
            else if (Input.GetKey(KeyCode.X) && mainCamera.orthographicSize > 10)
            {
                mainCamera.orthographicSize -= zoomSpeed * 0.3f;
            }
            if (mainCamera.orthographicSize < 10)
            {
                mainCamera.orthographicSize = 10;
            }
            moveSpeed = mainCamera.orthographicSize * 1;
            if (moveCameraFromKeys)
            {
                transform.Translate(new Vector3(Input.GetAxis("Horizontal") * moveSpeed * Time.deltaTime, Input.GetAxis("Vertical") * moveSpeed * Time.deltaTime, 0));
            }
        }
    }
    private void MoveBackground()
    {
        //move background 1
        if (trunkPosX > 30 + kierrosG1 * 90)
        {
            kierrosG1++;
        }
        if (trunkPosX > 60 + kierrosG2 * 90)
        {
            kierrosG2++;
        }
        if (trunkPosX > 90 + kierrosG3 * 90)
        {
            kierrosG3++;
        }
        // Decorations sit 30 units apart and each jumps 90 units, which keeps them staggered; at
        // trunk x 35 the first counter becomes 1 and decorations1 moves from 0 to 90.
        decorations1.transform.localPosition = new Vector3(kierrosG1 * 90, 20.22f, 0);
        decorations2.transform.localPosition = new Vector3(30 + kierrosG2 * 90, 20.22f, 0);
        decorations3.transform.localPosition = new Vector3(60 + kierrosG3 * 90, 20.22f, 0);
    }
    private void LoadSettings()
    {
        PlayerPrefsManager.instance.Load();
        vehicleselection = PlayerPrefsManager.instance.vehicleselection;

    }
}
