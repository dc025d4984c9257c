/*
 * Recolours the sky and the level for a chosen ColorState. Start makes sure a sky renderer is
 * available. SetTheme reads the matching sky scales, building scale and road colour from
 * ThemeColorConfig, writes the sky values into the sky material and forwards the rest to whichever
 * component owns the maps.
 */
using UnityEngine;
using Song.Unity;
using SdExtension.UnityExtension;

public class ColorThemeManager : SingletonScript<ColorThemeManager>
{
    public Renderer skyRenderer;

    TimeAcc duration = new TimeAcc(5);

    int idx = 0;

	// Use this for initialization
	void Start ()
    {
        // A renderer assigned in the inspector is kept; otherwise the scene object named skybox01
        // is looked up, and if that object is absent skyRenderer stays null.
        if (!skyRenderer)
        {
            GameObject skyObj = GameObject.Find("skybox01");
            if (skyObj)
                skyRenderer = skyObj.GetComponent<Renderer>();
        }
	}  

    public void SetTheme(ColorState color)
    {
         
        Vector3 skyLen = Vector3.zero;
        Vector3 building = Vector3.zero;
        Color roadColol = Color.white;
        Color buttonColor = Color.white;
        

        // Any ColorState other than RED, YELLOW or BLUE clears this flag, so SetTheme then changes
        // nothing.
        bool needSetMap = true;

        switch (color)
        {
            case ColorState.RED:
                skyLen = SingletonComponent<ThemeColorConfig>.Instance.skyRed;
                building = SingletonComponent<ThemeColorConfig>.Instance.buildingRed;
                roadColol = SingletonComponent<ThemeColorConfig>.Instance.roadRed;
                break;
            case ColorState.YELLOW:
                skyLen = SingletonComponent<ThemeColorConfig>.Instance.skyYellow;
                building = SingletonComponent<ThemeColorConfig>.Instance.buildingYellow;
                roadColol = SingletonComponent<ThemeColorConfig>.Instance.roadYellow;
                break;
            case ColorState.BLUE:
                skyLen = SingletonComponent<ThemeColorConfig>.Instance.skyBlue;
                building = SingletonComponent<ThemeColorConfig>.Instance.buildingBlue;
                roadColol = SingletonComponent<ThemeColorConfig>.Instance.roadBlue;
                break;

            default:
                needSetMap = false;
                break;
        }

        //设置map的颜色
        if (needSetMap)
        {
            // The three components of the sky vector drive three separate shader floats, so a
            // known colour requires skyRenderer to be set.
            skyRenderer.GetMaterial().SetFloat("_FirstScale", skyLen.x);
            skyRenderer.GetMaterial().SetFloat("_SecondScale", skyLen.y);
            skyRenderer.GetMaterial().SetFloat("_ThirdScale", skyLen.z);

			// After a launch the current game mode owns the maps; otherwise the maps loaded by
			// StageManager are recoloured.
			if (jalriNor.Cs.Singleton<Game.GlobalData>.Instance.isFromLaunch)
			{
				SingletonScript<Control.GameManager>.Instance.currentGameMode.SetMapColor(building, roadColol);
			}
			else
			{
				StageManager.Instance.SetMapColor(building, roadColol); 
			}
         
        }

    }

    void Update()
    {
    }
}
