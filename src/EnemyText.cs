/*
 * Floating text that hangs above a spot, pinned in place and tilted slightly, and removes itself
 * after a set number of seconds of gameplay.
 */
using UnityEngine;

public class EnemyText : MonoBehaviour {
    public UILabel textLabel;

    float timer;
    private Vector3 initialPosition;
    private Quaternion initialRotation;
	
	// Update is called once per frame
	void Update () {
        // Re-applied every frame, even while paused, so parent or physics motion cannot move the
        // text.
        transform.position = initialPosition;
        transform.rotation = initialRotation;

        if (GameManager.CurrentGameState != GameStates.GamePlay) {
            return;
        }

        // Counts down only during GamePlay, so pausing extends the text's lifetime.
        timer -= Time.deltaTime;
        if (timer <= 0f) {
            Destroy(gameObject);
        }
	}

    public void Set(string text, float timer) {
        textLabel.text = text;
        this.timer = timer;

        // Turns toward a point 100 units along the camera's forward axis, then keeps only the yaw
        // so the text stays upright.
        transform.LookAt(Camera.main.transform.forward * 100);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

        // Lifts the text 1.25 to 1.5 units and rolls it by up to ±5 degrees at random, so stacked
        // texts don't overlap exactly.
        initialPosition = transform.position + new Vector3(0, 1.25f + Random.value * 0.25f, 0);
        initialRotation = transform.rotation * Quaternion.Euler(0, 0, Random.value * 10 - 5);
    }
}
