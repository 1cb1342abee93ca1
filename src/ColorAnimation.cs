using UnityEngine;

public class ColorAnimation : MonoBehaviour {
    // Make sure color goes from 0 - 1
    const float MAX_H = 1f;

    // Label that gets the color
    public UILabel label;

    // Color being lerped
    public HSVColor color;

    // Speed to lerp
    public float speed = 1f;
	
    // Start out with the current color
    void Start()
    {
        color = HSVColor.FromColor(label.color);
    }

	void Update ()
    {
        // For example, 0.95 plus a 0.1 step wraps to 0.05. Only one wrap is done, so each step
        // must stay between 0 and 1.
        float nextColor = color.h + speed * Time.deltaTime;
        // If color went over limit, start from begining but carry over the overshoot
        color.h = nextColor > MAX_H ? nextColor - MAX_H : nextColor;
        // Apply color to label
        label.color = color.ToColor();
	}
}
