/*
 * Keeps a GUITexture label and its child GUITexture on screen over a world target. Start caches
 * the camera and transforms that Update relies on, so Update must not run before it. Start then
 * calls ScaleScreen to adjust both insets. Each frame, Update converts the target position plus
 * offset to viewport coordinates, optionally clamping it inside the screen edges, and recomputes
 * both vertical insets from the camera's field of view and the scale factors.
 */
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
    private float startInsetY;
    /// <summary>
    /// The defaults put the label one unit above the target, keep a 5% border when clamping and
    /// follow the main camera.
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
        if (this.useMainCamera) this.cam = Camera.main; else this.cam = this.cameraToUse;
        this.camTransform = this.cam.transform;
        this.startInsetY = this.GetComponent<GUITexture>().pixelInset.y;
        this.ScaleScreen();
    }
    public virtual void ScaleScreen()
    {
        // Each ratio is divided back into the screen size, so x, y and width come back unchanged.
        // A zero component gives an infinite ratio and stays zero.
        float xRatio = Screen.width / this.GetComponent<GUITexture>().pixelInset.x;
        float yRatio = Screen.height / this.GetComponent<GUITexture>().pixelInset.y;
        float widthRatio = Screen.width / this.GetComponent<GUITexture>().pixelInset.width;
        float heightRatio = Screen.height / this.GetComponent<GUITexture>().pixelInset.height;
        // Only y and height change: with a height of 600 and widthMul 0.05, a y of 100 becomes 160
        // and a height of 50 becomes 20.
        this.GetComponent<GUITexture>().pixelInset = new Rect(Screen.width / xRatio, Screen.height / yRatio + 2.0f * this.widthMul * Screen.height, Screen.width / widthRatio, Screen.height / heightRatio - this.widthMul * Screen.height);
        float childXRatio = Screen.width / this.Child.GetComponent<GUITexture>().pixelInset.x;
        float childYRatio = Screen.height / this.Child.GetComponent<GUITexture>().pixelInset.y;
        float childWidthRatio = Screen.width / this.Child.GetComponent<GUITexture>().pixelInset.width;
        float childHeightRatio = Screen.height / this.Child.GetComponent<GUITexture>().pixelInset.height;
        this.Child.GetComponent<GUITexture>().pixelInset = new Rect(Screen.width / childXRatio, Screen.height / childYRatio, Screen.width / childWidthRatio, Screen.height / childHeightRatio);
    }
    public virtual void Update()
    {
        if (this.clampToScreen)
        {
            Vector3 relativePosition = this.camTransform.InverseTransformPoint(this.target.position);
            // Forcing z to at least 1 projects a target behind the camera as if it were in front.
            relativePosition.z = Mathf.Max(relativePosition.z, 1.0f);
            this.thisTransform.position = this.cam.WorldToViewportPoint(this.camTransform.TransformPoint(relativePosition + this.offset));
            // With a border of 0.05, x and y stay within 0.05 to 0.95.
            this.thisTransform.position = new Vector3(Mathf.Clamp(this.thisTransform.position.x, this.clampBorderSize, 1.0f - this.clampBorderSize), Mathf.Clamp(this.thisTransform.position.y, this.clampBorderSize, 1.0f - this.clampBorderSize), this.thisTransform.position.z);
        }
        else
        {
            this.thisTransform.position = this.cam.WorldToViewportPoint(this.target.position + this.offset);
        }
        Rect labelInset = this.GetComponent<GUITexture>().pixelInset;
        // With fov 60, scaleFactor 0.1, scaleFactorY 0.02 and a height of 600, the label's y is
        // 428.5 - 48 = 380.5, and the child's is 428.5 - 60 = 368.5.
        labelInset.y = 400.0f + (75.0f - this.cam.fieldOfView) * 1.9f - (this.scaleFactor - this.scaleFactorY) * Screen.height;
        this.GetComponent<GUITexture>().pixelInset = labelInset;
        Rect childInset = this.Child.GetComponent<GUITexture>().pixelInset;
        childInset.y = 400.0f + (75.0f - this.cam.fieldOfView) * 1.9f - this.scaleFactor * Screen.height;
        this.Child.GetComponent<GUITexture>().pixelInset = childInset;
    }
    public virtual void OnBecameVisible()
    {
        Debug.Log("Visisble");
    }
    public virtual void OnBecameInvisible()
    {
        Debug.Log("InVisisble");
    }
}
