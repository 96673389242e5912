using UnityEngine;

/// <summary>
/// Asks the shared ad settings to show ads once, when this object starts.
/// </summary>
public class ShowAdsMob : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        BearAds_Setting.Instance._ShowAds();
    }

    // Update is called once per frame
    void Update()
    {

    }

}
