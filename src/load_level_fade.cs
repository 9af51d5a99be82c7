/*
 * Draws a full-screen texture whose alpha fades a step on each repaint, to cover scene changes.
 * Start makes the overlay opaque and fades it toward clear, or loads another scene at once if
 * instantLoadLevel is set. fadeOut turns the fade toward opaque and, after loadLevelInSeconds,
 * loads the static levelToLoad set by other scripts.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class load_level_fade : MonoBehaviour
{
    public Texture2D fadeOutTexture;
    public float fadeSpeed = 0.3f;
    [NonSerialized]
    public static int levelToLoad = 1;
    public bool instantLoadLevel;
    public int instantLoadLevelNumber;
    public bool delayFadeOut;
    public float delayFadeTime;
    public float loadLevelInSeconds;
    /// <summary>
    /// A low GUI depth draws this over other OnGUI output.
    /// </summary>
    private int drawDepth = -1000;
    private float alpha = 1f;
    private int fadeDir = -1;

    public void OnGUI()
    {
        // fadeDir -1 fades the overlay out, +1 fades it in; e.g. at 0.3 a full fade takes about
        // 3.3 s. OnGUI runs for layout and repaint each frame, so alpha steps on repaint only.
        if (Event.current.type == EventType.Repaint)
            this.alpha += this.fadeDir * this.fadeSpeed * Time.deltaTime;
        // Clamping stops the fade once it is fully clear or fully opaque.
        this.alpha = Mathf.Clamp01(this.alpha);
        Color color = GUI.color;
        color.a = this.alpha;
        GUI.color = color;
        GUI.depth = this.drawDepth;
        GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), this.fadeOutTexture);
    }

    public void fadeIn() => this.fadeDir = -1;

    public IEnumerator fadeOut()
    {
        if (!this.delayFadeOut)
        {
            this.fadeDir = 1;
            yield return new WaitForSeconds(this.loadLevelInSeconds);
            Application.LoadLevel(load_level_fade.levelToLoad);
        }
        if (this.delayFadeOut)
        {
            // With delayFadeTime 1 and loadLevelInSeconds 2, the overlay starts darkening at 1
            // second and the scene loads at 3 seconds.
            yield return new WaitForSeconds(this.delayFadeTime);
            this.fadeDir = 1;
            yield return new WaitForSeconds(this.loadLevelInSeconds);
            Application.LoadLevel(load_level_fade.levelToLoad);
        }
    }

    public void Start()
    {
        this.alpha = 1f;
        this.fadeIn();
        if (!this.instantLoadLevel)
            return;
        Application.LoadLevel(this.instantLoadLevelNumber);
    }
}
