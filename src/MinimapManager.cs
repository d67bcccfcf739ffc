/*
 * Keeps a minimap of registered world transforms. RegisterMarker instantiates a marker and an
 * arrow under worldContainer and stores them in a MarkerModel; ToggleVisible and UnregisterMarker
 * find that model by its world transform. Each frame, Update places shown markers by their offset
 * from the player, and ArrowRotation swaps a marker for an edge arrow once it lies beyond
 * RadiusMap. Awake creates the model list, so registration must come after it.
 */
using UnityEngine;
using System.Collections.Generic;
using CyneVik.ActionShooter;

[System.Serializable]
public class MarkerViewData
{
	public TypeMinimapMarker typeMarker;
	public GameObject prefabMarker;
	public GameObject prefabArrow;
}

/// <summary>
/// Links a tracked world transform to its marker and arrow; isShowing decides whether Update draws
/// them.
/// </summary>
public class MarkerModel
{
	public Transform markerTrans;
	public Transform arrowTrans;
	public Transform worldTrans;
	public TypeMinimapMarker typeMarker;
	public bool isShowing;
}

public class MinimapManager : Singleton<MinimapManager> 
{
	public MarkerViewData[] markerViewDatas;
	public RectTransform worldContainer;
	List<MarkerModel> markerModels;

	#region Map Settings
	[Range(1, 100)]
	public float PixelsPerUnit = 10;

	/// <summary>
	/// For example, a 200-wide container gives 200/2 - 10 = 90 as the arrow threshold.
	/// </summary>
	public float RadiusMap
	{
		get 
		{
            return worldContainer.rect.width/2 - 10;
		}
	}

    [Header("Type map view")]
    public MapType UsedType;
	#endregion

	private Transform playerTransform;

	void Awake()
	{
        markerModels = new List<MarkerModel>();
        worldContainer.ClearTransform();
	}

	void Start()
	{        
        playerTransform = Singleton<GameplayManager>.Instance.CurrentLevel.fpsPlayer.transform;
	}

    /// <summary>
    /// Types without a markerViewDatas entry are ignored. Registering one transform twice adds two
    /// models, and each lookup touches only one of them.
    /// </summary>
    public void RegisterMarker(TypeMinimapMarker typeMarker, Transform objTransform, bool isShowing = true)
	{
		MarkerViewData markerViewData = GetViewData(typeMarker);
		if (markerViewData != null) {
			GameObject markerObj = GameObject.Instantiate(markerViewData.prefabMarker, worldContainer, false);
			markerObj.transform.localPosition = Vector3.zero;
			markerObj.transform.localScale = Vector3.one;
			GameObject arrowObj = GameObject.Instantiate(markerViewData.prefabArrow, worldContainer, false);
			arrowObj.transform.localPosition = Vector3.zero;
			arrowObj.transform.localScale = Vector3.one;
			arrowObj.SetActive(false);

			markerModels.Add(new MarkerModel() 
			{ 
				typeMarker = typeMarker, 
				markerTrans = markerObj.transform, 
				arrowTrans = arrowObj.transform, 
				worldTrans = objTransform, 
				isShowing = isShowing
			});
		}
	}

	/// <summary>
	/// Deactivates the objects rather than destroying them; a match is removed only while both its
	/// marker and its arrow still exist.
	/// </summary>
	public void UnregisterMarker(Transform objTransform)
	{
		if (markerModels != null && markerModels.Count > 0) {
			for (int i = markerModels.Count - 1; i >= 0; i--)
			{
				if (markerModels[i].worldTrans == objTransform && markerModels[i].arrowTrans && markerModels[i].markerTrans) {
					markerModels[i].arrowTrans.gameObject.SetActive(false);
					markerModels[i].markerTrans.gameObject.SetActive(false);
					markerModels.RemoveAt(i);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Only the flag changes here; the objects switch on or off during the next Update.
	/// </summary>
	public void ToggleVisible(Transform trans, bool isShowing)
	{
		if (markerModels != null && markerModels.Count > 0) {
			for (int i = 0; i < markerModels.Count; i++)
			{
				if (markerModels[i].worldTrans == trans) {
					markerModels[i].isShowing = isShowing;
					break;
				}
			}
		}
	}

	private MarkerViewData GetViewData(TypeMinimapMarker typeMarker)
	{
		for (int i = 0; i < markerViewDatas.Length; i++)
		{
			if(markerViewDatas[i].typeMarker == typeMarker)
				return markerViewDatas[i];
		}

		return null;
	}

	void Update()
	{
		if(playerTransform != null && UsedType == MapType.PlayerSpaceAndRotate)
		{
			for (int i = 0; i < markerModels.Count; i++)
			{
				if (markerModels[i].isShowing == false) {
					markerModels[i].markerTrans.gameObject.SetActive(false);
					markerModels[i].arrowTrans.gameObject.SetActive(false);
					continue;
				}
				// The player's own marker stays at its initial zero position, the minimap center.
				if (playerTransform == markerModels[i].worldTrans) {
					continue;
				}
				// Relative x maps to minimap x and relative z to minimap y; for example, (3, 0, 5)
				// at 10 pixels per unit gives (30, 50).
				Vector3 relativePos = playerTransform.InverseTransformPointUnscaled(markerModels[i].worldTrans.position);
				markerModels[i].markerTrans.localPosition = new Vector2(relativePos.x * PixelsPerUnit, relativePos.z * PixelsPerUnit);
				
				if(IsNeedRotateMarker(markerModels[i]))
				{
					markerModels[i].markerTrans.localRotation = Quaternion.AngleAxis(markerModels[i].worldTrans.rotation.eulerAngles.y - playerTransform.rotation.eulerAngles.y, -transform.forward);
				}

				ArrowRotation(markerModels[i]);
			}
		}
	}
	
	/// <summary>
	/// Squared lengths avoid a square root. Vector2.Angle is unsigned, so the angle is negated for
	/// offsets left of center; for example, (-50, 0) against an up of (0, 1) gives 90, which
	/// becomes -90.
	/// </summary>
	void ArrowRotation(MarkerModel markerModel)
	{
		float SQRLengMarker = markerModel.markerTrans.localPosition.sqrMagnitude;
		if (SQRLengMarker > RadiusMap * RadiusMap) {
			markerModel.markerTrans.gameObject.SetActive(false);
			markerModel.arrowTrans.gameObject.SetActive(true);
			float angle = Vector2.Angle(transform.up, markerModel.markerTrans.localPosition);
			if (markerModel.markerTrans.localPosition.x < 0) angle = -angle;
            markerModel.arrowTrans.localRotation = Quaternion.AngleAxis(angle, -transform.forward);
		}
		else
        {
            markerModel.markerTrans.gameObject.SetActive(true);
			markerModel.arrowTrans.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Marker types not listed here keep their prefab rotation.
	/// </summary>
	bool IsNeedRotateMarker(MarkerModel markerModel)
	{
		return markerModel.typeMarker == TypeMinimapMarker.Enemy
			|| markerModel.typeMarker == TypeMinimapMarker.Alias
			|| markerModel.typeMarker == TypeMinimapMarker.Player;
	}
}
