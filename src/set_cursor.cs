/*
 * Shows cursorTexture while the pointer is over this object's collider, restores the default
 * cursor on exit, and mirrors that state in ruka.
 */
using UnityEngine;

public class set_cursor : MonoBehaviour
{
	public Texture2D cursorTexture;
	public CursorMode cursorMode = CursorMode.Auto;
	public Vector2 hotSpot = Vector2.zero;
	public bool ruka;

	public void OnMouseEnter()
	{
		Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
		ruka=true;
	}

	public void OnMouseExit()
	{
		// A null texture restores the system default cursor.
		Cursor.SetCursor(null, Vector2.zero, cursorMode);
		ruka=false;
	}
}
