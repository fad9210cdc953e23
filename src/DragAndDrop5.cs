/*
 * Drags the tool object under the mouse and sends it back on release. A press saves the tool's
 * position in oldPosition before moving it, drags keep it under the cursor at z 0, and release
 * restores the saved position.
 */
using UnityEngine;

public class DragAndDrop5 : MonoBehaviour {
    public GameObject tool;
    public Vector3 oldPosition;
	
    void OnMouseDown()
    {
		oldPosition = tool.transform.position;
        Vector3 screenToWorldPointPosition =  Camera. main.ScreenToWorldPoint(
            Input.mousePosition);
			tool.transform. position = new Vector3(screenToWorldPointPosition. x,
			 screenToWorldPointPosition. y, 0.0f);
       
    }

    void OnMouseDrag()
    {
        Vector3 screenToWorldPointPosition =  Camera. main.ScreenToWorldPoint(
            Input.mousePosition);
			tool.transform. position = new Vector3(screenToWorldPointPosition. x,
			 screenToWorldPointPosition. y, 0.0f);
    }
	
	public void OnMouseUp() {         // Действие, которое выполняется при отпускании кнопки мыши
		tool.transform.position = oldPosition;
    }
}
