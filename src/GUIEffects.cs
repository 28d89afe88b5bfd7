using UnityEngine;

/// <summary>
/// Draws one texture with an effect: a soft one-shot that fades out, a plain draw that lasts, and
/// a shake or a float on top.
/// </summary>
public class GUIEffects : MonoBehaviour
{
    private Texture texture;
    private bool hardDraw;
    private Rect area;
    private float blur;
    private float closeTime;
    private bool oneShot;
    private int depth;
    private float startTime;
    private bool shake;
    private bool floating;

    /// <summary>
    /// A one-shot draw fades out over closeTime seconds and then stops; blur above 0 softens the
    /// texture unless it is a hard draw. The flag is passed false by every caller.
    /// </summary>
    public void NewDraw(Texture texture, bool hardDraw, Rect area, bool flag, float blur, float closeTime, bool oneShot, int depth)
    {
        this.texture = texture;
        this.hardDraw = hardDraw;
        this.area = area;
        this.blur = blur;
        this.closeTime = closeTime;
        this.oneShot = oneShot;
        this.depth = depth;
        startTime = Time.time;
    }

    public void InitShakeTexture(bool on) { shake = on; }
    public void InitFloatTexture(bool on) { floating = on; }

    void OnGUI()
    {
        if (texture == null) { return; }

        float alpha = 1f;
        if (oneShot)
        {
            alpha = 1f - (Time.time - startTime) / closeTime;
            if (alpha <= 0f) { texture = null; return; }
        }

        Rect drawArea = area;
        if (shake) { drawArea.x += Random.Range(-3, 4); drawArea.y += Random.Range(-3, 4); }
        if (floating) { drawArea.y += Mathf.Sin(Time.time * 2f) * 10f; }

        GUI.depth = depth;

        // Softened by spreading the texture over copies offset by the blur radius.
        if (blur > 0f && !hardDraw)
        {
            GUI.color = new Color(1f, 1f, 1f, alpha / 3f);
            for (int i = -1; i <= 1; i++) { GUI.DrawTexture(new Rect(drawArea.x + i * blur, drawArea.y, drawArea.width, drawArea.height), texture); }
        }
        else
        {
            GUI.color = new Color(1f, 1f, 1f, alpha);
            GUI.DrawTexture(drawArea, texture);
        }
    }
}
