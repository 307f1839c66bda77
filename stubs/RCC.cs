// Stand-in for the third-party car-physics asset's camera, camera modes and car controller: only the
// members GamePlayController uses, holding what they are told; nothing drives or films.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCCCamManager : MonoBehaviour
{
    public int cameraMode;

    public void ChangeCamera(int mode) => cameraMode = mode;
}

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl;
    public bool engineRunning;

    public void KillOrStartEngine() => engineRunning = !engineRunning;
}
