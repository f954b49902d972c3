/*
 * Tells whether a screen point lies over a UI graphic, so that a touch there does not reach the
 * rooms behind the UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickIsOverUI {

	public static ClickIsOverUI Instance = new ClickIsOverUI();

	public bool IsPointerOverUIObject(Vector2 screenPosition)
	{
		PointerEventData eventData = new PointerEventData(EventSystem.current);
		eventData.position = screenPosition;
		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventData, results);
		return results.Count > 0;
	}
}
