/*
 * Optionally renders a camera's image flipped vertically, inverting backface culling only for the
 * duration of that camera's render.
 */
using UnityEngine;

public class CameraIndividual : MonoBehaviour {

  public bool RevertBackfaces;
  public GameObject C_Target;
  public bool CanMove;

    void OnPreCull () {
        if (RevertBackfaces) {
            camera.ResetWorldToCameraMatrix ();
            camera.ResetProjectionMatrix ();
            // Scaling y by -1 mirrors the image and reverses triangle winding, which the
            // backfacing toggle around rendering compensates for.
            camera.projectionMatrix = camera.projectionMatrix * Matrix4x4.Scale (new Vector3 (1, -1, 1));
        }
    }

    void OnPreRender () {
        if (RevertBackfaces)
            GL.SetRevertBackfacing (true);
    }

    void OnPostRender () {
        if (RevertBackfaces)
            GL.SetRevertBackfacing (false);
    }

    void Update()
    {
        if (!CanMove) return;
    }
}
