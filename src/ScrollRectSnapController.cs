using System.Collections.Generic;
using UnityEngine;

// Snaps the world's scroll to its items: the levels and the native ad holder.
public class ScrollRectSnapController : MonoBehaviour
{
	public List<Transform> scrollItems = new List<Transform>();

	void Start()
	{
		SetScrollRect();
	}

	// Takes the items afresh, so that a destroyed one leaves no snap position behind.
	public void SetScrollRect()
	{
		scrollItems.Clear();
		for (int i = 0; i < transform.childCount; i++)
		{
			scrollItems.Add(transform.GetChild(i));
		}
	}
}
