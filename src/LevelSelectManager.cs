using UnityEngine;

public class LevelSelectManager : MonoBehaviour
{
	public static LevelSelectManager levelSelectManager;

	// The strip of the view in which the level select's native ads load.
	public Transform nativeAdLeftBorder;
	public Transform nativeAdRightBorder;
	public bool isInternetAvailable = true;

	void Awake()
	{
		levelSelectManager = this;
	}
}
