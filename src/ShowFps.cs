/*
 * Measures frame rate in both edit and play mode. Update counts frames, and once more than
 * updateInterval seconds of real time have passed it divides the count by the elapsed time. It
 * then writes the milliseconds and FPS to a hidden GUIText created on first use and restarts the
 * count.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class ShowFps : MonoBehaviour
{
  private GUIText gui;
  private float updateInterval;

  private double lastInterval;
  private int frames;

  public ShowFps()
  {
    this.updateInterval = 1.0f;
  }

  public virtual void Start()
  {
    this.lastInterval = Time.realtimeSinceStartup;
    this.frames = 0;
  }

  public virtual void OnDisable()
  {
    // The display object is flagged HideAndDontSave, so it is destroyed here explicitly.
    if (this.gui) DestroyImmediate(this.gui.gameObject);
  }

  public virtual void Update()
  {
    ++this.frames;

    float timeNow = Time.realtimeSinceStartup;

    if (timeNow > this.lastInterval + this.updateInterval)
    {
      if (!this.gui)
      {
        GameObject go = new GameObject("FPS Display", typeof(GUIText));
        go.hideFlags = HideFlags.HideAndDontSave;
        go.transform.position = new Vector3(0, 0, 0);
        this.gui = go.guiText;

        this.gui.pixelOffset = new Vector2(5, 55);
      }

      // 60 frames over 1.0 second gives 60 FPS and 16.7 ms; the Max prevents division by zero.
      float fps = (float)(this.frames / (timeNow - this.lastInterval));
      float ms  = 1000f / Mathf.Max(fps, 0.00001f);

      this.gui.text = ms.ToString("f1") + "ms " + fps.ToString("f2") + "FPS";

      this.frames = 0;
      this.lastInterval = timeNow;
    }
  }
}
