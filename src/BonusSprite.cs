using UnityEngine;

public class BonusSprite : MonoBehaviour
{
    // Main sprite renderer
    UISprite sprite;

    // Where this sprite should be
    Vector3 targetPosition;

    // Reference to panel this sprite is on
    BonusPanel panel;

    // Scale
    public Vector3 scale;

    // The bonus that this sprite represents
    public Bonus bonus { get; internal set; }

    private void Start()
    {
        sprite = GetComponent<UISprite>();
    }

    private void Update()
    {

    }

    public void SetTargetPosition(Vector3 targetPosition)
    {
        // sprite is only fetched in Start, so this must not be called before Start has run.
        sprite.gameObject.transform.localPosition = targetPosition;
    }

    public void Initialize()
    {
        transform.localEulerAngles = Vector3.zero;
        // scale must be set before calling, since a zero vector would shrink the sprite to
        // nothing.
        transform.localScale = scale;
    }

    public void SetBonusPanel(BonusPanel panel)
    {
        this.panel = panel;
    }

    public void SetBonus(Bonus bonus)
    {
        this.bonus = bonus;
    }

    /// <summary>
    /// Removes the associated bonus
    /// </summary>
    public void OnClick()
    {
        BonusManager.RemoveBonus(bonus);
    }
}
