/*
 * Keeps a persistent object alive across scene loads that calls DoodlePlatform.hideBottomUIMenu at
 * start, whenever the TimeAcc reports true in Update, and each time the application regains focus.
 */
using UnityEngine;
using brinenor.unity.extension;

public class HideButtomMenu : BaseMonoBehaviour
{
    TimeAcc acc = new TimeAcc(3, false);



    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        DoodlePlatform.hideBottomUIMenu();
    }

    // Update is called once per frame
    void Update()
    {
        if (acc.Update())
        {
            Debug.Log("hide buttom");
            DoodlePlatform.hideBottomUIMenu();
        }
    }


    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
            DoodlePlatform.hideBottomUIMenu();
    }
}
