/*
 * Builds and holds NGUI root hierarchies that persist across scenes. Instance and BgInstance each
 * create their root lazily on first access through InitRoot. InitRoot reuses any scene object of
 * the same name and adds a UIRoot and an orthographic UI camera. It also adds three child roots
 * under the camera, for fixed, normal and popup pages. Pages read these roots and uiCamera from
 * the instance.
 */
using UnityEngine;
using jalriNor.Unity.GameObjects;
using brinenor.ui;
using jalriNor.Unity;

namespace brinenor.ui
{
public class TTUIRoot : MonoBehaviour {
    static TTUIRoot mInstance = null;
    private static TTUIRoot mBgInstance;

    public static TTUIRoot BgInstance
    {
        get
        {
            if (mBgInstance == null)
            {
                // The background root gets camera depth 2 against 10 for the main root, so it
                // draws first and the main UI lies on top.
                mBgInstance = InitRoot("Bg", 2,new Vector3(100,100,0));
            }
            return mBgInstance;
        }
    }
    public static TTUIRoot Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = InitRoot("UI Root", 10,new Vector3(-10,0,0));
            }
            return mInstance;
        }
    }

    static TTUIRoot InitRoot(string rootName, int depth,Vector3 position,bool enableUICamera = true)
	{
		// An existing object with this name in the scene is reused and reconfigured, not
		// duplicated, with its layers and audio source.
		var rootObj = GameObject.Find(rootName);
		if(rootObj == null)
		{
			rootObj = new GameObject(rootName);
		}
        rootObj.transform.position = position;
		DontDestroyOnLoad(rootObj);
		rootObj.layer = LayerMask.NameToLayer("UI");
		// 添加root脚本
		var root = rootObj.GetComponent<TTUIRoot>();
		if(root == null)
		{
			root = rootObj.AddComponent<TTUIRoot>();
		}
		root.root = rootObj.transform;
	
		// 添加UIRoot组件
		var uiRoot = rootObj.GetComponent<UIRoot>();
		if(uiRoot == null)
		{
			uiRoot= rootObj.AddComponent<UIRoot>();
		}
		
		uiRoot.scalingStyle = UIRoot.Scaling.FixedSizeOnMobiles;
		uiRoot.manualHeight = 800;
		uiRoot.minimumHeight = 320;
		uiRoot.maximumHeight = 1600;
		 
		// 创建UI相机
		var uicameraTrans = rootObj.transform.FindChild("Camera");
		GameObject go = null;
		if(uicameraTrans == null)
		{
			go = new GameObject("Camera");
		}
		else
		{
			go = uicameraTrans.gameObject;
		}
		DontDestroyOnLoad(go);
		go.layer = LayerMask.NameToLayer("UI");
		go.transform.parent = rootObj.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.transform.rotation = Quaternion.identity;
		
		var camera= go.GetComponent<Camera>();
		if(camera == null)
		{
			camera = go.AddComponent<Camera>();
		}
		camera.orthographicSize = 1.0f;
		// Clearing only depth lets this camera draw over cameras of lower depth. It culls
		// everything but the UI layer, and the -10 to 10 clip range takes in objects on both sides
		// of the camera plane.
		camera.clearFlags = CameraClearFlags.Depth;
		camera.orthographic = true;
		camera.cullingMask = 1 << LayerMask.NameToLayer("UI");
		camera.nearClipPlane = -10.0f;
		camera.farClipPlane = 10.0f;
        camera.depth = depth;
        

		// Must be set before the child roots are made, because CreateSubPanelForRoot parents them
		// under root.uiCamera.
		root.uiCamera = camera;
		// 添加NGUI的UICamera
		var uiCamera = go.GetComponent<UICamera>();
		if(uiCamera == null)
		{
            // With enableUICamera false, no UICamera is added, so NGUI events do not come through
            // this camera. An existing UICamera is kept either way.
            if(enableUICamera)
			    go.AddComponent<UICamera>();
		}
		// 创建下级根结点
		GameObject fixedRootGo = root.fixedRoot != null ? root.fixedRoot.gameObject : CreateSubPanelForRoot(root);
		fixedRootGo.name = "FixedRoot";
        root.fixedRoot = fixedRootGo.transform;

		// 创建下级根结点
		GameObject normalRootGo = root.normalRoot != null ? root.normalRoot.gameObject : CreateSubPanelForRoot(root);
		normalRootGo.name = "NormalRoot";
        root.normalRoot = normalRootGo.transform;
		
		// 创建下级根结点
		 GameObject popupRootGo = root.popupRoot != null ? root.popupRoot.gameObject : CreateSubPanelForRoot(root);
		popupRootGo.name = "PopupRoot";
        root.popupRoot = popupRootGo.transform;

        if (root.GetComponent<AudioSource>() == null)
        {
            root.gameObject.AddComponent<AudioSource>();
        }

		return root;

	}

    /// <summary>
    /// Makes a second camera one depth above the UI camera, with the same projection and viewport,
    /// parented to it, so it renders after the UI.
    /// </summary>
    static void CreateEffectCamera(Camera uiCamera)
    {
        var effectCameraGo = new GameObject("EffectCamera");
		
		var effectCamera = effectCameraGo.AddComponent<Camera>();
        effectCamera.depth = uiCamera.depth + 1;
        effectCamera.orthographic = uiCamera.orthographic;
        effectCamera.orthographicSize = uiCamera.orthographicSize;
        effectCamera.rect = uiCamera.rect;
		effectCamera.farClipPlane = uiCamera.farClipPlane;
		effectCamera.nearClipPlane = uiCamera.nearClipPlane;
		effectCamera.clearFlags = CameraClearFlags.Depth;

		effectCamera.transform.parent = uiCamera.transform;
		effectCamera.transform.ZeroLocalPosRot();
    }

    /// <summary>
    /// 创建二级根节点,会设置scale为1
    /// </summary>
    /// <param name="root"></param>
    /// <returns></returns>
    static GameObject CreateSubPanelForRoot(TTUIRoot root)
    {
        GameObject rootGo = new GameObject("Root");
        DontDestroyOnLoad(rootGo);
        rootGo.layer = LayerMask.NameToLayer("UI");
        rootGo.transform.parent = root.uiCamera.transform;
        // Scale is reset after parenting so the child root keeps unit scale under the camera.
        rootGo.transform.localScale = Vector3.one;

        return rootGo;

    }
    public Transform root;
    public Transform fixedRoot;//持久性ui层
    public Transform normalRoot;//几乎每个界面都会用到的基础ui层
    public Transform popupRoot;//弹窗层

    public Camera uiCamera;

    void OnDestroy()
    {	
        // Only the main instance is reset, and only when it is the root destroyed. A destroyed
        // background root keeps its old reference.
        if (mInstance == this)
        {
            mInstance = null;
        }
    }
}
}
