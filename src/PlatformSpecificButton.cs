using UnityEngine;

public class PlatformSpecificButton : MonoBehaviour
{
    [SerializeField] bool enableAndroid;
    [SerializeField] bool enableApple = true;

    void OnEnable()
    {
        // Only enableAndroid decides visibility; enableApple is not read here.
        gameObject.SetActive(enableAndroid);
    }
}
