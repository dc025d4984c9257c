using UnityEngine;
using brinenor.ui;

public class Test : MonoBehaviour
{
     

    // Use this for initialization
    void Start()
    {
        

        // Reads the UI root instance once at start; the value is not kept.
        TTUIRoot uiroot = TTUIRoot.Instance;


    }

    // Update is called once per frame
    void Update()
    {

    }
}
