using UnityEngine;
using System;
[Serializable]
public partial class hovering_text : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    public bool clampToScreen;
    public float clampBorderSize;
    public bool useMainCamera;
    public Camera cameraToUse;
    public GameObject Child;
    public float widthMul;
    public float scaleFactor;
    public float scaleFactorY;
    private Camera cam;
    private Transform thisTransform;
    private Transform camTransform;
    private float temp;
    /// <summary>
    /// Defaults: one unit above the target, a 5% screen margin when clamping, and the main camera.
    /// </summary>
    public hovering_text()
    {
        this.offset = Vector3.up;
        this.clampBorderSize = 0.05f;
        this.useMainCamera = true;
    }
    public virtual void Start()
    {
        this.thisTransform = this.transform;
        // Camera.main is null when no camera is tagged MainCamera, and the next line then throws.
        if (this.useMainCamera) this.cam = Camera.main; else this.cam = this.cameraToUse;
        this.camTransform = this.cam.transform;
        this.temp = this.GetComponent<GUITexture>().pixelInset.y;
        this.ScaleScreen();
    }
    public virtual void ScaleScreen()
    {
        float num1 = (float)UnityEngine.Screen.width / this.GetComponent<GUITexture>().pixelInset.x;
        float num2 = (float)UnityEngine.Screen.height / this.GetComponent<GUITexture>().pixelInset.y;
        float num3 = (float)UnityEngine.Screen.width / this.GetComponent<GUITexture>().pixelInset.width;
        float num4 = (float)UnityEngine.Screen.height / this.GetComponent<GUITexture>().pixelInset.height;
        // Ratios divided back into the screen size give x, y, width and height again; only the
        // label's y and height move, e.g. height 1000, widthMul 0.02: y +40, height -20.
        this.GetComponent<GUITexture>().pixelInset = new UnityEngine.Rect((float)UnityEngine.Screen.width / num1, (float)UnityEngine.Screen.height / num2 + 2.0f * this.widthMul * (float)UnityEngine.Screen.height, (float)UnityEngine.Screen.width / num3, (float)UnityEngine.Screen.height / num4 - this.widthMul * (float)UnityEngine.Screen.height);
        float num5 = (float)UnityEngine.Screen.width / this.Child.GetComponent<GUITexture>().pixelInset.x;
        float num6 = (float)UnityEngine.Screen.height / this.Child.GetComponent<GUITexture>().pixelInset.y;
        float num7 = (float)UnityEngine.Screen.width / this.Child.GetComponent<GUITexture>().pixelInset.width;
        float num8 = (float)UnityEngine.Screen.height / this.Child.GetComponent<GUITexture>().pixelInset.height;
        this.Child.GetComponent<GUITexture>().pixelInset = new UnityEngine.Rect((float)UnityEngine.Screen.width / num5, (float)UnityEngine.Screen.height / num6, (float)UnityEngine.Screen.width / num7, (float)UnityEngine.Screen.height / num8);
    }
    public virtual void Update()
    {
        if (this.clampToScreen)
        {
            Vector3 vector1 = this.camTransform.InverseTransformPoint(this.target.position);
            // Forcing depth to at least 1 keeps targets behind the camera projecting in front, so
            // the clamp stays meaningful.
            vector1.z = UnityEngine.Mathf.Max(vector1.z, 1.0f);
            // Offset is applied in camera space here and in world space below.
            this.thisTransform.position = this.cam.WorldToViewportPoint(this.camTransform.TransformPoint(vector1 + this.offset));
            // With border 0.05 the label stays within viewport 0.05 to 0.95; z is left as is.
            this.thisTransform.position = new Vector3(UnityEngine.Mathf.Clamp(this.thisTransform.position.x, this.clampBorderSize, 1.0f - this.clampBorderSize), UnityEngine.Mathf.Clamp(this.thisTransform.position.y, this.clampBorderSize, 1.0f - this.clampBorderSize), this.thisTransform.position.z);
        }
        else
        {
            this.thisTransform.position = this.cam.WorldToViewportPoint(this.target.position + this.offset);
        }
        // Example fieldOfView 60, height 1080, scaleFactor 0.1, scaleFactorY 0.05: 400 + 28.5 - 54
        // = 374.5.
        float num1 = 400.0f + (75.0f - this.cam.fieldOfView) * 1.9f - (this.scaleFactor - this.scaleFactorY) * (float)UnityEngine.Screen.height;
        UnityEngine.Rect pixelInset1 = this.GetComponent<GUITexture>().pixelInset;
        pixelInset1.y = num1;
        this.GetComponent<GUITexture>().pixelInset = pixelInset1;
        // Same base but the full scaleFactor, so the child sits scaleFactorY*height lower.
        float num4 = 400.0f + (75.0f - this.cam.fieldOfView) * 1.9f - this.scaleFactor * (float)UnityEngine.Screen.height;
        UnityEngine.Rect pixelInset2 = this.Child.GetComponent<GUITexture>().pixelInset;
        pixelInset2.y = num4;
        this.Child.GetComponent<GUITexture>().pixelInset = pixelInset2;
    }
    public virtual void OnBecameVisible()
    {
        UnityEngine.Debug.Log((object)"Visisble");
    }
    public virtual void OnBecameInvisible()
    {
        UnityEngine.Debug.Log((object)"InVisisble");
    }
}
