using System.Collections.Generic;
using UnityEngine;

public class StoryManager : MonoBehaviour
{
	public static StoryManager Instance;

	// The conditions that the player's choices in the current story level set.
	public List<string> listOfNewConditions = new List<string>();

	void Awake()
	{
		Instance = this;
	}
}
