/*
 * Flips the main camera's image vertically by scaling this camera's projection by i on Y. It
 * reverses backface culling while rendering, because the flip also reverses triangle winding.
 */
using UnityEngine;
public class InvertCam : MonoBehaviour {
    public int i = -1;

    void OnPreCull(){
        Camera.main.GetComponent<Camera>().ResetWorldToCameraMatrix();
        Camera.main.GetComponent<Camera>().ResetProjectionMatrix();
        Camera.main.GetComponent<Camera>().projectionMatrix = GetComponent<Camera>().projectionMatrix * Matrix4x4.Scale(new Vector3(1, i, 1));
    }
    void OnPreRender(){
        GL.SetRevertBackfacing(true);
    }
    void OnPostRender(){
        GL.SetRevertBackfacing(false);
    }
}
