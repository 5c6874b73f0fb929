/*
 * Renders a prefab model into a 256×256 RenderTexture and shows it on a RawImage. Each instance
 * loads a camera prefab and a model prefab. It parents the model at the origin of the camera rig.
 * It then moves the rig back along -Z by a shared index that grows, so each rig gets its own
 * position. Kill tears down the rig and its texture.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 将Model转化成贴图Icon
/// </summary>
public class ModelToIcon
{
	/// <summary>
	/// Shared root for every rig. GetParent creates it on first access, and creates it again if it
	/// has been destroyed, because Unity's bool test on a destroyed object returns false.
	/// </summary>
	public static Transform parent;

	public static Transform GetParent
	{
		get
		{
			if (!parent)
			{
				parent = new GameObject("Model To ICON").transform;
			}
			return parent;
		}
	}

	public static int curIndex = 0;
	/// <summary>
	/// Increments before returning, so each read hands out a new value: the first read gives 1, the
	/// second gives 2. The constructor reads it once per instance.
	/// </summary>
	public static int GetCurIndex { get { curIndex++; return curIndex; } }
	/// <summary>
	/// Combined with the index, this sets rig positions: index 1 gives z = -1000, index 2 gives z =
	/// -2000.
	/// </summary>
	private const int positionInterval = 1000;

	private string iconPrefabName;
	private GameObject cameraObj;
	private const string cameraPrefabName = "IconCamera";
	/// <summary>
	/// Lazily instantiates the camera prefab under the shared root. If the prefab can't be loaded,
	/// it logs an error and returns null, so callers test the result before using it.
	/// </summary>
	private GameObject GetCameraObj
	{
		get
		{
			if (!cameraObj)
			{
				GameObject prefab = SingletonTemplate<LoadAssetManager>.inst.LoadPrefab(cameraPrefabName, LoadAssetManager.PrefabConfigDataType.UI);
				if (!prefab)
				{
					Debug.LogError("没有<IconCamera>此记录");
					return null;
				}
				cameraObj = GameObject.Instantiate(prefab, GetParent);
			}
			return cameraObj;
		}
	}

	private Camera camera;
	private const int iconWidth = 256;
	private const int iconHeight = 256;
	/// <summary>
	/// Finds a child named Camera on the rig. The first time it is found, it gets a fresh 256×256
	/// RenderTexture with a 16-bit depth buffer; Kill destroys that texture.
	/// </summary>
	private Camera GetCamera
	{
		get
		{
			if (!camera && GetCameraObj)
			{
				Transform cameraTransform = GetCameraObj.transform.Find("Camera");

				if (!cameraTransform)
				{
					Debug.LogError("<camera> 没有找到此物体！");
					return null;
				}

				camera = cameraTransform.GetComponent<Camera>();

				camera.targetTexture = new RenderTexture(iconWidth, iconHeight, 16);

			}

			return camera;
		}
	}

	private GameObject iconModel;

	/// <summary>
	/// Loads iconPrefabName from the Game prefab set. iconPrefabName must be assigned before the
	/// first access, and the constructor assigns it first.
	/// </summary>
	private GameObject GetIconModel
	{
		get
		{
			if (!iconModel)
			{
				GameObject prefab = SingletonTemplate<LoadAssetManager>.inst.LoadPrefab(iconPrefabName, LoadAssetManager.PrefabConfigDataType.Game);
                if (!prefab)
                {
					Debug.LogError("没有<IconCamera>此记录");
					return null;
                }

                iconModel = GameObject.Instantiate(prefab);
            }
			return iconModel;
		}
	}

	/// <summary>
	/// 将Model转化成贴图Icon
	/// </summary>
	/// <param name="modelID">model id</param>
	/// <param name="icon">image</param>
	public ModelToIcon(string modelID, RawImage icon)
    {
		iconPrefabName = modelID;

		if (GetCameraObj && GetIconModel)
		{
			GetCameraObj.transform.position = Vector3.back * GetCurIndex * positionInterval;
			GetCameraObj.name = modelID + "ModelToIcon";
			// Parenting makes the model move with the rig. It also means that destroying the rig
			// destroys the model with it.
			GetIconModel.transform.SetParent(GetCameraObj.transform);
            GetIconModel.transform.localPosition = Vector3.zero;
            GetIconModel.transform.localRotation = new Quaternion();
        }

        if (GetCamera)
        {
			// SetNativeSize sizes the image to the texture, 256×256. The centred anchors and zero
			// anchored position then place it in the middle of its parent.
			icon.texture = GetCamera.targetTexture;
			icon.SetNativeSize();
			icon.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
			icon.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
			icon.rectTransform.anchoredPosition = Vector2.zero;
		}

	}

    /// <summary>
    /// Destroys the render texture before the rig. The model, a child of the rig, is destroyed
    /// along with the rig.
    /// </summary>
    public void Kill()
    {
		if (GetCameraObj && GetCameraObj.activeSelf)
		{
			GetCameraObj.SetActive(false);
        }
		if (camera)
		{
			GameObject.Destroy(camera.targetTexture);
		}
		GameObject.Destroy(cameraObj);
    }

}
