/*
 * Picks one WeatherType at random on Start, activates the container of each WeatherData entry of
 * that type and deactivates the rest; for rain it also spawns the prefab as a child of the main
 * camera. Update then keeps the chosen entry's followPart ahead of the player horizontally.
 */
using UnityEngine;

public class WeatherManager : MonoBehaviour 
{
	public enum WeatherType
	{
		None,
		Rain
	}

	[System.Serializable]
	public struct WeatherData
	{
		public WeatherType weatherType;
		public GameObject container;
		public GameObject prefabWeather;
		public Transform followPart;
		public float offsetFollowPart;
	}

	public WeatherData[] weathers;
	private int currentWeather;
	private Transform playerTransfrom;

	void Start () 
	{
		// -1 means no active weather; it stays -1 when None is drawn or no entry matches, and
		// Update then does nothing.
		currentWeather = -1;
		playerTransfrom = Singleton<GameplayManager>.Instance.CurrentLevel.fpsPlayer.transform;
		System.Array weatherValues = System.Enum.GetValues(typeof(WeatherType));
        // Every enum value, None included, is equally likely; with two values, each has a
        // one-in-two chance.
        WeatherType weatherRandom = (WeatherType)weatherValues.GetValue(new System.Random().Next(weatherValues.Length));

		for (int i = 0; i < weathers.Length; i++)
		{
			if (weatherRandom == WeatherType.None) {
				weathers[i].container.SetActive(false);
			}
			else if(weathers[i].weatherType == weatherRandom)
			{
				weathers[i].container.SetActive(true);

				if(weathers[i].weatherType == WeatherType.Rain)
				{
					GameObject weatherrObj = GameObject.Instantiate(weathers[i].prefabWeather, UnityEngine.Camera.main.transform, false);
					weatherrObj.transform.localPosition = new Vector3(0, 0, 4);
				}
				
				currentWeather = i;
			}
			else
			{
				weathers[i].container.SetActive(false);
			}
			
		}
	}

	void Update () 
	{
		if(currentWeather == -1)
			return;

		if(weathers[currentWeather].weatherType == WeatherType.Rain)
		{
            Vector2 transCam = new Vector2(playerTransfrom.forward.x, playerTransfrom.forward.z).normalized * weathers[currentWeather].offsetFollowPart;

            Vector3 camPos = playerTransfrom.position + new Vector3(transCam.x, 0, transCam.y);

            weathers[currentWeather].followPart.position = new Vector3(camPos.x, weathers[currentWeather].followPart.position.y, camPos.z);
		}
	}
}
