using UnityEngine;

public class PlatformSpecificButton : MonoBehaviour
{
    [SerializeField] bool enableAndroid;
    [SerializeField] bool enableApple = true;

    void OnEnable()
    {
        // enableApple decides visibility on Apple devices, enableAndroid elsewhere.
        gameObject.SetActive(Application.platform == RuntimePlatform.IPhonePlayer ? enableApple : enableAndroid);
    }
}
