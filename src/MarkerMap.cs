/*
 * Registers its transform as a minimap marker with MinimapManager on Start and unregisters it on
 * destroy. The IsShowing setter pushes visibility to the manager and invokes OnMarkerEnemyShowed
 * whenever an Enemy marker is shown.
 */
using UnityEngine;
using UnityEngine.Events;

public class MarkerMap : MonoBehaviour {
	public TypeMinimapMarker typeMinimapMarker;
	public bool isShowOnStart = true;
	private bool isShowing;
	public UnityEvent OnMarkerEnemyShowed;

	private Transform cachedTransform;

	private Transform CachedTransform
	{
		get 
		{
			return cachedTransform ?? (cachedTransform = transform);
		}
	}

	public bool IsShowing 
	{
		get { return isShowing; }
		set { 
			isShowing = value;
			Singleton<MinimapManager>.Instance.ToggleVisible(CachedTransform, isShowing);
			if (isShowing && typeMinimapMarker == TypeMinimapMarker.Enemy && OnMarkerEnemyShowed != null) {
				OnMarkerEnemyShowed.Invoke();
			}
		}
	}

	void Start () 
	{
		// Registers with isShowing, which stays false unless IsShowing was set earlier, and then
		// applies isShowOnStart through the property so the enemy event can fire.
		Singleton<MinimapManager>.Instance.RegisterMarker(typeMinimapMarker, CachedTransform, isShowing);
		IsShowing = isShowOnStart;
	}

	public void ChangeMarkerMap(TypeMinimapMarker _type)
	{
		Singleton<MinimapManager>.Instance.UnregisterMarker(CachedTransform);
		typeMinimapMarker = _type;
		Singleton<MinimapManager>.Instance.RegisterMarker(typeMinimapMarker, CachedTransform, isShowing);
		IsShowing = isShowOnStart;
	}

	void OnDestroy()
	{
		if(Singleton<MinimapManager>.Instance != null)
		{
            Singleton<MinimapManager>.Instance.UnregisterMarker(CachedTransform);
		}
	}
}
