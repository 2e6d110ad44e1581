/*
 * Follows the player at a fixed offset, easing toward it each physics step and leaning toward the
 * mouse only while the cursor is visible.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform player;
    public Vector3 cameraOffset;

    public float cameraSpeed = 0.1f;
    void Start()
    {
        transform.position = player.position + cameraOffset;
    }
    private void FixedUpdate()
    {
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The lean is a fifth of the mouse distance, capped at ±3, so a cursor 20 units to the
        // right gives 4, which is clamped to 3.
        float mouseX = Mathf.Clamp((mousePosition.x - player.position.x) / 5, -3, 3);
        float mouseY = Mathf.Clamp((mousePosition.y - player.position.y) / 5, -3, 3);
        Vector3 mouseOffset = new Vector3(mouseX, mouseY, 0);

        Vector3 destination = player.position + mouseOffset*(Cursor.visible ? 1 : 0) + cameraOffset;
        transform.position = Vector3.Lerp(transform.position, destination, cameraSpeed);
    }
}
